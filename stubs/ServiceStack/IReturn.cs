// Stand-in for ServiceStack.Interfaces: IReturn<T> marks a request DTO with the type its service answers.
namespace ServiceStack
{
    /// <summary>
    /// Unlike ServiceStack's IReturn&lt;T&gt;, which derives from a non-generic IReturn, this one
    /// derives from nothing.
    /// </summary>
    public interface IReturn<T> { }
}

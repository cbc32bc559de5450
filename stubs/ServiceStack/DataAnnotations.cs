// Stand-in for ServiceStack.DataAnnotations of ServiceStack.Interfaces, which the DTO files of Core.App.Domain import
// and take nothing from. A namespace of a referenced assembly exists only through a type in it, hence one marker.
namespace ServiceStack.DataAnnotations
{
    internal class Namespace { }
}

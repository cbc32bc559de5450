/*
 * Request carrying one lowercase name string; IReturn<object> leaves its response type untyped.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public class PageRequest : IReturn<object>
    {
        public string name { get; set; }
    }
}

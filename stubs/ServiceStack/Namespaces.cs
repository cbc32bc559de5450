// Stand-in for namespaces of ServiceStack.Interfaces that files import and take nothing from:
// ServiceStack.DataAnnotations (the DTO files of Core.App.Domain) and ServiceStack.Configuration (the app's RENSAVIAService).
// A namespace of a referenced assembly exists only through a type in it, hence one internal marker each.
namespace ServiceStack.DataAnnotations
{
    internal class Namespace { }
}

namespace ServiceStack.Configuration
{
    internal class Namespace { }
}

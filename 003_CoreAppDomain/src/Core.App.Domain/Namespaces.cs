// Namespaces that DTO files import and take nothing from.
namespace Core.App.Domain.Helpers { }
namespace Core.App.Common { }

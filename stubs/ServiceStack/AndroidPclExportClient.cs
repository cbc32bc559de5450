// Stand-in for ServiceStack.Pcl.Android (ServiceStack.Client's Android part): the platform set-up, which plain .NET
// does not need, and the resource ids that the app's Resource.UpdateIdValues sets.
namespace ServiceStack
{
    public class AndroidPclExportClient
    {
        public static void Configure() { }
    }
}

namespace ServiceStack.Pcl.Android
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}

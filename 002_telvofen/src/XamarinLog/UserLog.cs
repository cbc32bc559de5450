/*
 * Plain holder of the user name, OS type and app name that Logger.IdentifyAsync sends to Insights.
 */
namespace XamarinLog
{
    public class UserLog
    {
        public string UserName { get; set; }

        public string OSType { get; set; }

        public string AppName { get; set; }
    }
}

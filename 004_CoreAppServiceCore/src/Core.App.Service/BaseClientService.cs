namespace Core.App.Service
{
    public class BaseClientService
    {
        public BaseClientService()
        {

        }

        /// <summary>
        /// Base address of the course API; being public static, any code can reassign it.
        /// </summary>
        public static string APIURL = "http://portal.example/courseapi/";

    }
}

/*
 * Small request and response shapes for menu activation, status messages and SMS sending. They
 * carry values only and have no behaviour.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public class ActiveMenuAppResquest
    {
        public string MenuName { get; set; }
    }

    public class MessageResponse 
    {
        public StatusResponse StatusType { get; set; }

        public string Content { get; set; }        
    }

    //SMS
    public class ListingResponseSMS
    {
        public string AgentName { get; set; }

        public string AgentMobile { get; set; }

        public string District { get; set; }

        public string PropType { get; set; }

        public string CompanyName { get; set; }
    }

    /// <summary>
    /// All four fields are strings that stay null until set, and nothing in the class requires any
    /// of them.
    /// </summary>
    public class SMSRequest
    {
        public string district { get; set; }

        public string proptype { get; set; }

        public string companyLicense { get; set; }

        public string messagetext { get; set; }
    }
}

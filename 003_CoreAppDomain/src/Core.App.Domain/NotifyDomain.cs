/*
 * Push-notification request and result shapes. The request declares an object response through
 * IReturn, so a typed client gets an untyped result.
 */
using System;
using ServiceStack;

namespace Core.App.Domain
{
    public class PushNotifyRequest : IReturn<object>
    {
        public int? Status { get; set; }
        public int? idMsg { get; set; }
        public string DateMessage { get; set; }
        public bool isChecked { get; set; }

        public string UserNameSend { get; set; }

        public string userNameReceive { get; set; }

        public string MessageText { get; set; }

        public string NRICNo { get; set; }

        public string CEARegNo { get; set; }

        public string DeviceID { get; set; }

        public string AgencyName { get; set; }

        public string DisplayNameSend { get; set; }

        public string DisplayNameReceived { get; set; }

        public string Title { get; set; }

        public int? Page { get; set; }

        public int? Size { get; set; }

        /// <summary>
        /// A non-nullable enum, so when it is omitted it takes the enum's zero value rather than
        /// null.
        /// </summary>
        public NotifyRequestEnum eStatus { get; set; }

        /// <summary>
        /// C# names are case-sensitive, so agencyName is a separate property from AgencyName, and
        /// UserNameReceived is separate from userNameReceive. Setting one leaves the other null.
        /// </summary>
        public string agencyName { get; set; }

        public string UserNameReceived { get; set; }
    }
    public class PushNotifySelectResponse
    {
        public decimal Id { get; set; }

        public string MessageText { get; set; }

        public DateTime? RequestTime { get; set; }

        public string DisplayNameReceived { get; set; }

        public bool IsSend { get; set; }
    }
}

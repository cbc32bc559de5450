/*
 * Plain property bags for chat messages, message lookups and group membership; none of the classes
 * holds any logic.
 */
using System;

namespace RENSAVIA.ChatProject.Core
{
    public class MessageTextModel
    {
        public decimal Id { get; set; }
        /// <summary>
        /// In the example program the sender sets Code to a fresh GUID, and the receiver passes it
        /// back through UpdatedMessageAsync to confirm that message.
        /// </summary>
        public string Code { get; set; }
        public string UserNameFrom { get; set; }
        public string UserNameTo { get; set; }
        public string Message { get; set; }
        public DateTime DateCreate { get; set; }
        public bool IsSend { get; set; }
    }

    public class MessageRecentModel
    {
        public int Id { get; set; }
        public string UserNameFrom { get; set; }
        public string UserNameTo { get; set; }
        public string Message { get; set; }
        public DateTime DateCreate { get; set; }
    }

    public class MessageModelRequest
    {
        public string UserName { get; set; }
        public decimal MessageId { get; set; }
    }

    public class GroupModel
    {
        public string GroupName { get; set; }
        public string UserName { get; set; }
    }
}

/*
 * Event listing request and response: a caller sends the current date as a string and receives a
 * count plus a list of event records.
 */
using System;
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.DataAnnotations;
namespace Core.App.Domain
{
    /// <summary>
    /// Extends BaseDTO, so any members declared there travel with this request as well.
    /// </summary>
    [Api("Event Service Description")]
    public class EventRequest : BaseDTO, IReturn<EventsResponse>
    {
        /// <summary>
        /// CurrentDate is a string, so this type does not check its format.
        /// </summary>
        [ApiMember(Name = "CurrentDate", Description = "Get list event of Date Now if have", ParameterType = "string", DataType = "string", IsRequired = true)]
        public string CurrentDate { get; set; }
    }

    /// <summary>
    /// Total is stored separately from Events and is not computed from the list.
    /// </summary>
    public class EventsResponse
    {
        [ApiMember(Description = "Total records found")]
        public int Total { get; set; }
        [ApiMember(Description = "List object EventResponse")]
        public List<EventResponse> Events { get; set; }
    }
    public class EventResponse
    {

        public decimal RecNo { get; set; }
        public int AgencyFID { get; set; }
        public string Type { get; set; }
        public DateTime? Date { get; set; }
        public string Duration { get; set; }
        /// <summary>
        /// Duration is free text, while DurationFrom and DurationTo are nullable dates.
        /// </summary>
        public DateTime? DurationFrom { get; set; }
        public DateTime? DurationTo { get; set; }
        public string Description { get; set; }
        public string Venue { get; set; }
        public string Hyperlinks { get; set; }
        public string Contact { get; set; }
    }
}

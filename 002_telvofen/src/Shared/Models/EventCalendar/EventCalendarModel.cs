/*
 * Maps an EventResponse onto the fields a calendar row shows. The constructor precomputes the day,
 * month, start time and venue strings, and NameOfEvent and EventName both take the event's Type.
 * DateString alone is computed on each read, from StartDate through the en-US formatter in
 * Commons.
 */
using System;
using System.Linq;
using Shared.Helper;

namespace Shared.Models.EventCalendar
{
    public class EventCalendarModel
    {
        public EventCalendarModel() { }

        public EventCalendarModel(Core.App.Domain.EventResponse item)
        {
            NameOfEvent = item.Type;
            Description = item.Description;
            Contact = item.Contact;
            Duration = item.Duration;
            StartDate = item.DurationFrom;
            EndDate = item.DurationTo;
            Venue = item.Venue;
            // Day and month come from DurationFrom with the current culture. Both are empty when
            // it is null.
            DayString = item.DurationFrom.HasValue ? item.DurationFrom.Value.ToString("dd") : "";
            MothString = item.DurationFrom.HasValue ? item.DurationFrom.Value.ToString("MMM") : "";
            // Takes the text before the first '-' in Duration, untrimmed, e.g. "9:00 - 17:00" →
            // "9:00 ". A Duration without '-' is returned whole.
            TimeString = string.IsNullOrEmpty(item.Duration) ? "" : item.Duration.Split('-').FirstOrDefault();
            EventName = item.Type;
            Place = string.IsNullOrEmpty(item.Venue) ? "": string.Format("( {0} )", item.Venue);

        }

        public string NameOfEvent { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Description { get; set; }

        public string Duration { get; set; }

        public string Venue { get; set; }

        public string Contact { get; set; }

        public string DateString
        {
            get
            {
                if (StartDate.HasValue)
                {
                    // Year-month-day in en-US from StartDate, or empty when StartDate is unset.
                    return StartDate.Value.ToStringFormatStandard("yyyy-MM-dd");
                }
                return "";
            }
        }

        public string DayString { get; set; }

        public string MothString { get; set; }

        public string TimeString { get; set; }

        public string EventName { get; set; }

        public string Place { get; set; }

    }
}

// Stand-in for the vendor's client API, event calendar (job 7): EventSearch, as PropertySearchService.EventSearch sends it
// (a GET of the DTO to json/reply/EventRequest, CurrentDate "dd-MMM-yyyy" naming the month). The events are the data.json
// section "events".
using System;
using System.Globalization;
using System.Linq;
using Core.App.Domain;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static Server.ClientApi;

namespace Server
{
    public static class ClientApiEvent
    {
        public static void MapEvent(this RouteGroupBuilder api)
        {
            // the events that take place in the month of CurrentDate (any day of it), earliest first
            api.MapGet("json/reply/EventRequest", (string CurrentDate, ServerData data) =>
            {
                DateTime date;
                if (!DateTime.TryParseExact(CurrentDate ?? "", new[] { "dd-MMM-yyyy", "d-MMM-yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return Results.BadRequest();
                }
                var first = new DateTime(date.Year, date.Month, 1);
                var next = first.AddMonths(1);
                var found = data.Rows<EventResponse>("events", e => (e.DurationFrom ?? e.Date) < next && (e.DurationTo ?? e.DurationFrom ?? e.Date) >= first)
                    .OrderBy(e => e.DurationFrom ?? e.Date).ToList();
                return Json(new EventsResponse { Total = found.Count, Events = found });
            });
        }
    }
}

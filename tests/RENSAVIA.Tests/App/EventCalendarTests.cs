/*
 * Drives the app on a fresh phone through the event calendar and checks its screens against the
 * server's events table. Calendar puts the commands that open the calendar tile and close the
 * detail of today's event in front of the caller's commands. It then cuts the printed output into
 * the screens that were asked for. EventsOf reads the same table, filtered to one month and sorted
 * by start. AssertMonth uses it to check each event's list row and day marker against what a
 * screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.App.Domain;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class EventCalendarTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public EventCalendarTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>The screens that the commands print after the calendar is opened from its tile and the detail of today's event, which it opens, is closed.</summary>
        string[] Calendar(params string[] commands)
        {
            // The four opening commands run first, so the caller's commands act on the calendar
            // itself and not on the detail dialog.
            var output = app.Run(app.NewPhone(), new[] { "tap gridView 4", "wait", "back", "wait" }.Concat(commands).ToArray());
            Assert.DoesNotContain("app error", output);
            var screens = output.Split("== HomePage ==");
            // Each "screen" command prints one block that begins with the home page header.
            // Splitting on that header and keeping the last N pieces, where N is how many "screen"
            // commands were passed, drops the output that came before. For example, three screens
            // give at least four pieces, and the last three come back in order.
            return screens.Skip(screens.Length - commands.Count(c => c == "screen")).ToArray();
        }

        List<EventResponse> EventsOf(DateTime month)
        {
            return app.Server.Services.GetRequiredService<global::Server.ServerData>().Table<EventResponse>("events")
                .Where(e => e.DurationFrom.Value.Year == month.Year && e.DurationFrom.Value.Month == month.Month).OrderBy(e => e.DurationFrom).ToList();
        }

        /// <summary>The month's title, its events listed and their days marked, and no other month's event.</summary>
        void AssertMonth(string screen, DateTime month)
        {
            Assert.Contains("title: \"" + month.ToString("MMMM yyyy", CultureInfo.InvariantCulture) + "\"", screen);
            var events = EventsOf(month);
            foreach (var item in app.Server.Services.GetRequiredService<global::Server.ServerData>().Table<EventResponse>("events"))
            {
                var day = item.DurationFrom.Value;
                var row = "txtDay: \"" + day.ToString("dd") + "\" | txtMonth: \"" + day.ToString("MMM", CultureInfo.InvariantCulture) + "\"";
                // Every event in the table is checked both ways: its row must appear exactly when
                // it falls in the shown month. A missing row fails, and so does a row leaked from
                // another month.
                Assert.Equal(events.Contains(item), screen.Contains(row));
            }
            foreach (var item in events)
            {
                Assert.Contains("dateBackground: [cal_box_event_day] | txtDate: \"" + item.DurationFrom.Value.Day + "\"", screen);
            }
        }

        [Fact]
        public void ThisMonthListsItsEventsARowOpensOneAndNextMonthListsItsOwn()
        {
            var screens = Calendar("screen", "tap myEvent 0", "wait", "screen", "back", "wait", "tap next", "wait", "screen");

            AssertMonth(screens[0], DateTime.Today);
            Assert.Contains("== dialog ==\n  txtEventName: \"" + EventsOf(DateTime.Today)[0].Type + "\"", screens[1]);
            Assert.Contains("txtDescription: \"" + EventsOf(DateTime.Today)[0].Description + "\"", screens[1]);
            AssertMonth(screens[2], DateTime.Today.AddMonths(1));
        }
    }
}

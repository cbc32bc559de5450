/*
 * Runs property searches from tile 0 and checks the listing counts, rows, detail screen and paging
 * that the app prints for the server's sample listings.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class PropertySearchTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public PropertySearchTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void SearchShowsTheListingsThatMeetTheCriteriaAndARowOpensItsDetail()
        {
            // for sale, Condominium, district 15
            var screen = app.Run(app.NewPhone(), "tap gridView 0", "wait", "pick spPropertyCat 1", "wait", "pick spDistrictZone 15",
                "tap btnSearchNow", "wait", "screen", "tap listview_result 0", "wait", "screen", "tap btnCallAgent", "wait", "screen");

            // Only three listings are Condominiums for sale in district 15. Each row checked as
            // absent below differs from these criteria in one field.
            Assert.Contains("\"3 listings found\"", screen);
            Assert.Contains("\"SEASIDE RESIDENCES (D15)\"", screen);
            Assert.Contains("\"850 sqft\"", screen);
            Assert.DoesNotContain("\"650 sqft\"", screen);       // the one for rent
            Assert.DoesNotContain("Terrace House", screen);      // landed
            Assert.DoesNotContain("TIMAH VIEW", screen);         // district 10
            Assert.Contains("txtCost: \"$1,650,000\"", screen);
            Assert.Contains("txtSizePS: \"$1,503\"", screen);
            Assert.Contains("txtAgentName: \"TAN WEI MING\"", screen);
            Assert.Contains("btnSendSMSAgent", screen);
            // Tapping Call Agent prints a dial link with the agent's phone number.
            Assert.Contains("tel:91234567", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void ScrollingTheResultLoadsTheNextPage()
        {
            var screen = app.Run(app.NewPhone(), "tap gridView 0", "wait", "tap btnSearchNow", "wait", "screen",
                "scroll listview_result", "wait", "screen");

            Assert.Contains("\"12 listings found\"", screen);
            // With no criteria, all 12 listings match. Row 9 appears on both screens but row 11
            // only on the second, so the first page holds row 9 but not row 11, and scrolling adds
            // the next page to the same list.
            Assert.Equal(2, Regex.Matches(screen, @"\[9\] textview_projectname").Count);
            Assert.Equal(1, Regex.Matches(screen, @"\[11\] textview_projectname").Count);
        }

        [Fact]
        public void AnUnknownListingIdShowsTheNoResultMessage()
        {
            // An id that no listing has leaves the result list empty and shows the no-record text
            // instead.
            var screen = app.Run(app.NewPhone(), "tap gridView 0", "wait", "tap btnListingId", "wait", "type txtId 9999", "tap btnOk", "wait", "screen");

            Assert.Contains("txtNoRecord: \"No listing has this ID.\"", screen);
            Assert.Contains("listview_result: (no rows)", screen);
        }
    }
}

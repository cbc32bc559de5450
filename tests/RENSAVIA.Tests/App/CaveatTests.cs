/*
 * Runs the app on a new, empty phone against the stub server and opens the caveat search from the
 * home grid (tile 1), then checks the text the "screen" command prints. IClassFixture gives both
 * tests one AppFixture, so they share one server and its in-memory data. Each test cuts the
 * printout at "== dialog ==" or "== HomePage ==" markers to check one screen at a time.
 */
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class CaveatTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public CaveatTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void SearchShowsTheDistrictsCaveatsOfTheLastYearPageByPage()
        {
            var screen = app.Run(app.NewPhone(), "tap gridView 1", "wait", "pick spDistrict 15", "wait", "tap btnSearchNow", "wait", "screen",
                "scroll listview_result", "wait", "screen");

            // Everything before the last dialog dump is the first screen, shown before scrolling:
            // it ends at row [9], and row [11] appears only after the scroll.
            var firstPage = screen.Substring(0, screen.LastIndexOf("== dialog =="));
            Assert.Contains("\"12 Caveat(s)\"", firstPage);
            Assert.Contains("[9] txtCol1", firstPage);
            Assert.DoesNotContain("[10] txtCol1", firstPage);
            Assert.Contains("[11] txtCol1: \"Apartment\" | txtCol2: \"KATONG REGENCY (D15)\"", screen);
            Assert.Contains("AMBER SKYE (D15)", screen);
            Assert.DoesNotContain("TIMAH VIEW", screen);
            Assert.DoesNotContain("TAMPINES GREENVIEW", screen);
            Assert.DoesNotContain("#20-02", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void SqmSearchesAndShowsAreasAndRatesInSqmAndResetClearsTheForm()
        {
            var screen = app.Run(app.NewPhone(), "tap gridView 1", "wait", "pick spDistrict 15", "tap btnAreaUnitSqm",
                "type txtAreaMin 100", "type txtAreaMax 125", "tap btnSearchNow", "wait", "screen", "back", "wait", "tap btnReset", "wait", "screen");

            var result = screen.Substring(screen.IndexOf("== dialog =="));
            Assert.Contains("\"5 Caveat(s)\"", result);
            Assert.Contains("txtColType: \"Sqm\"", result);
            // The rate is per square metre: 1,625,000 / 102 = 15,931.37, shown as 15,931. The same
            // area in square feet (102 × 10.7639 ≈ 1,098) must not appear.
            Assert.Contains("txtCol8: \"F 102 \" | txtCol4: \"15,931 \" | txtCol5: \"$1,625,000\"", result);
            Assert.DoesNotContain("F 1,098", result);
            // The last home page dump is the form after Reset, whose district and area fields must
            // be back to empty.
            var form = screen.Substring(screen.LastIndexOf("== HomePage =="));
            Assert.Contains("spDistrict: All", form);
            Assert.Contains("txtAreaMin: \"\" (hint: Min)", form);
            Assert.Contains("txtAreaMax: \"\" (hint: Max)", form);
        }
    }
}

/*
 * Drives the HDB resale transaction screen (tile 2) by picking combo box indexes, then checks the
 * printed result against the server's sample sales. A wait follows the estate pick because that
 * pick loads the street list. The tests cover a matching search, a search without a flat type, and
 * a repeated search that asks for a captcha.
 */
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class HDBTransactionTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public HDBTransactionTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void SearchShowsTheTransactionsThatMeetTheCriteria()
        {
            // 4 Room, TAMPINES, its street TAMPINES ST 21, last 12 months
            var screen = app.Run(app.NewPhone(), "tap gridView 2", "wait", "pick cboFlatType 4", "pick cboHDBEstate 3", "wait",
                "pick cboStreetName 2", "pick cboResaleDate 2", "tap btnSearch", "wait", "screen");

            // The street list holds only the chosen estate's streets, with index 0 as the
            // placeholder, so index 2 picks TAMPINES ST 21.
            Assert.Contains("{0: Select one / 1: TAMPINES AVE 5 / 2: TAMPINES ST 21}", screen);
            Assert.Contains("\"2 Transaction(s)\"", screen);
            // Only the two matching sales may be listed; each price checked as absent below
            // belongs to a row that differs from the criteria in one field.
            Assert.Contains("$545,000.00", screen);
            Assert.Contains("$568,000.00", screen);
            Assert.DoesNotContain("$655,000.00", screen); // 5 Room on the same street
            Assert.DoesNotContain("$498,000.00", screen); // 4 Room in ANG MO KIO
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void SearchWithoutAFlatTypeAsksForTheRequiredFields()
        {
            // No flat type is picked, so validation stops the search before any result count is
            // printed.
            var screen = app.Run(app.NewPhone(), "tap gridView 2", "wait", "pick cboHDBEstate 1", "wait",
                "pick cboStreetName 1", "pick cboResaleDate 3", "tap btnSearch", "wait", "screen");

            Assert.Contains("Please choose at least the flat type, HDB estate, street name and resale date.", screen);
            Assert.DoesNotContain("Transaction(s)", screen);
        }

        [Fact]
        public void TheSameSearchAgainAsksForACaptchaAndAWrongOneShowsNoTransactions()
        {
            // 3 Room, ANG MO KIO AVE 3, last 24 months, searched twice
            var screen = app.Run(app.NewPhone(), "tap gridView 2", "wait", "pick cboFlatType 3", "pick cboHDBEstate 1", "wait",
                "pick cboStreetName 2", "pick cboResaleDate 3", "tap btnSearch", "wait", "back", "tap btnSearch", "wait",
                "type txtConfirmCaptcha wrong", "tap btnSubmit", "wait", "screen");

            // The first search succeeds. Going back and searching again with the same criteria
            // brings up the captcha prompt, and a wrong answer keeps that dialog with its message
            // and an error, so no transaction is shown.
            Assert.Contains("The captcha you typed is not correct. Please try again.", screen);
            Assert.Contains("txtMessage: \"The same searching criteria, please confirm by give captcha\"", screen);
            Assert.DoesNotContain("$372,000.00", screen);
            Assert.DoesNotContain("Transaction(s)", screen);
        }
    }
}

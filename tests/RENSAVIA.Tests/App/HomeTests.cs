/*
 * Opens the app on a fresh phone and checks the first home screen: the tile captions, the version
 * text, and the drawer showing the logged-out name with a Login button.
 */
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class HomeTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public HomeTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void OpenShowsTheHomeTilesAndTheDrawerWithNobodyLoggedIn()
        {
            var screen = app.Run(app.NewPhone(), "screen");

            Assert.Contains("Property Search", screen);
            Assert.Contains("Event Calendar", screen);
            Assert.Contains("Version 1.0", screen);
            Assert.Contains("\"Unknown\"", screen);
            Assert.Contains("\"Login\"", screen);
            Assert.DoesNotContain("app error", screen);
        }
    }
}

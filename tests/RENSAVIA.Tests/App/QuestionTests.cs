using Xunit;

namespace RENSAVIA.Tests.App
{
    public class QuestionTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public QuestionTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void HelpShowsTheHelpPageOfTheAgentsCeaNo()
        {
            var screen = app.Run(app.NewPhone(), app.LogIn("agent2", "tap btnEmail", "wait", "screen"));

            Assert.Contains("textViewTitle: \"Help\"", screen);
            Assert.Contains("web: web page https://ws.helpdesk-portal.example/api/page/chat-R054321B", screen);
        }

        [Fact]
        public void HelpAsksForLoginFirstWhenLoggedOut()
        {
            var screen = app.Run(app.NewPhone(), "tap btnEmail", "wait", "screen");

            Assert.Contains("== dialog ==", screen);
            Assert.Contains("btnLogin: \"Login\"", screen);
            Assert.DoesNotContain("web page", screen);
        }
    }
}

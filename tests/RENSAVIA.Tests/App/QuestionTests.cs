using System.Linq;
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
        public void HelpAsksForLoginFirstThenShowsTheHelpPageOfTheAgentsCeaNo()
        {
            // the login dialog that Help opens, filled in as LogIn fills the drawer's (its first two commands open that one)
            var screen = app.Run(app.NewPhone(), new[] { "tap btnEmail", "wait", "screen" }.Concat(app.LogIn("agent2", "screen").Skip(2)).ToArray());

            // Everything before the last HomePage print is from before login. Help must ask for
            // login there and show no web page yet.
            var asked = screen.Substring(0, screen.LastIndexOf("== HomePage =="));
            Assert.Contains("== dialog ==", asked);
            Assert.Contains("btnLogin: \"Login\"", asked);
            Assert.DoesNotContain("web page", asked);
            Assert.Contains("textViewTitle: \"Help\"", screen);
            // The page's address ends with agent2's CEA number.
            Assert.Contains("web: web page https://ws.helpdesk-portal.example/api/page/chat-R054321B", screen);
        }
    }
}

/*
 * Registers agents for courses from tile 5 and compares a course's list row before and after. Row
 * reads the line naming a course from the last screen in the text it gets. Passing the part before
 * the last screen therefore lets a test look at an earlier screen.
 */
using System.Linq;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class TrainingTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public TrainingTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>The list's row of the course on the last screen printed.</summary>
        static string Row(string screen, string topic)
        {
            // First throws when no line of that screen names the topic, which fails the test.
            return screen.Substring(screen.LastIndexOf("== HomePage ==")).Split('\n').First(l => l.Contains(topic));
        }

        [Fact]
        public void RegisteringForAFreeCourseShowsItRegisteredInTheList()
        {
            var screen = app.Run(app.NewPhone(), app.LogIn("agent1", "tap gridView 5", "wait", "screen",
                "tap Training_btnRegister 0", "wait", "tap TrainingRegister_btnRegister", "wait", "screen"));

            var before = screen.Substring(0, screen.LastIndexOf("== HomePage =="));
            Assert.Contains("Training_btnRegister", Row(before, "Ethics and professional conduct"));
            Assert.Contains("Registered Successfully!", screen);
            var row = Row(screen, "Ethics and professional conduct");
            Assert.DoesNotContain("Training_btnRegister", row);
            // Registering takes one more place, so the row's count reads 11 of 40 and its register
            // button is gone.
            Assert.Contains("\"11/40\"", row);
        }

        [Fact]
        public void AFullCourseShowsTheAnswersMessageAndTheListStaysAsItWas()
        {
            // Index 2 is the full course. After the toast, back returns to the list, which must
            // look as it did before.
            var screen = app.Run(app.NewPhone(), app.LogIn("agent2", "tap gridView 5", "wait",
                "tap Training_btnRegister 2", "wait", "tap TrainingRegister_btnRegister", "wait", "back", "wait", "screen"));

            Assert.Contains("toast: This course is full.", screen);
            Assert.DoesNotContain("Registered Successfully", screen);
            Assert.Contains("Training_btnRegister", Row(screen, "Property tax basics"));
            Assert.Contains("\"0/25\"", Row(screen, "Property tax basics"));
        }
    }
}

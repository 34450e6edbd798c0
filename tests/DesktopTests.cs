/*
 * Checks that the desktop draws its three demo entries and that either a key selection or a touch
 * opens a demo window.
 */
using Xunit;

namespace FenmeZo.Tests
{
    public class DesktopTests : BoardTest
    {
        [Fact]
        public void ShowsTheThreeDemosAndOpensTheSelectedOne()
        {
            string desktop = Screen();
            Assert.Contains("rect 0,0 100x80 Blue", desktop);
            Assert.Contains("text \"Clock\"", desktop);
            Assert.Contains("text \"Display Settings\"", desktop);
            Assert.Contains("text \"Keyboard\"", desktop);

            // One right moves the selection from Clock to Display Settings.
            Run("right", "select");
            string window = Screen();
            Assert.Contains("text \"Display Settings\" 10,8", window);
            Assert.Contains("text \"320 x 240\"", window);
            Assert.Contains("text \"480 x 272\"", window);
        }

        [Fact]
        public void ATouchOpensTheDemoUnderIt()
        {
            // The touch is expected to land on the Display Settings entry.
            Run("touch 150 40");
            Assert.Contains("text \"Display Settings\" 10,8", Screen());
        }
    }
}

/*
 * Plugs in a keyboard, opens the typing game and plays it by typing words read off the screen.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FenmeZo.Tests
{
    public class KeyboardTests : BoardTest
    {
        private static void Open()
        {
            // Waits 10100 ms, just past the ten-second start countdown that the last test checks.
            Run("plug keyboard", "right", "right", "select", "wait 10100");
        }

        private static string Word()
        {
            // The word to type is the white text drawn at 5,165.
            return Regex.Match(Screen(), "text \"(.+)\" 5,165 White").Groups[1].Value;
        }

        private static int Hp()
        {
            return int.Parse(Regex.Match(Screen(), "text \"HP: (\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void TypingTheWordIsAHit()
        {
            Open();
            Assert.Contains("text \"Time Left: ", Screen());
            Run("type " + Word(), "wait 100");
            Assert.Contains("text \"Hits: 1\"", Screen());
        }

        [Fact]
        public void AWrongCharacterCostsHpAndEndsTheRound()
        {
            Open();
            Run("type #", "wait 200");
            // A range is used because the HP loss is not fixed.
            Assert.InRange(Hp(), 76, 95);
            Assert.Contains("text \"Next word in 2\"", Screen());
        }

        [Fact]
        public void TimeoutsCostHpUntilTheGameIsLost()
        {
            Open();
            Run("wait 6000");
            Assert.InRange(Hp(), 76, 95);
            // This wait far outlasts any round, so repeated timeouts are expected to use up the
            // HP.
            Run("wait 150000");
            Assert.Contains("text \"GAME OVER\"", Screen());
        }

        [Fact]
        public void TwentyHitsWin()
        {
            Open();
            // Word() is read again for each round, after the wait has let the next word appear.
            for (int i = 0; i < 20; i++) Run("type " + Word(), "wait 1100");
            Assert.Contains("text \"YOU WON\"", Screen());
        }

        [Fact]
        public void NoGameStartsWithoutAKeyboard()
        {
            // Without a keyboard plugged in, the desktop entry stays on screen.
            Run("right", "right", "select");
            Assert.Contains("text \"Keyboard\" 205,60", Screen());
        }

        [Fact]
        public void ATouchExitsToTheDesktop()
        {
            Open();
            // After the touch, the typed text must not reopen the game, and reselecting it starts
            // a fresh countdown.
            Run("touch 10 100", "type abc");
            Assert.Contains("text \"Keyboard\" 205,60", Screen());
            Run("select");
            Assert.Contains("text \"Game starts in 10\"", Screen());
        }
    }
}

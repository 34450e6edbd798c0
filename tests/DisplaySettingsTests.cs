/*
 * The constructor opens Display Settings before each test; the tests then check the single LCD
 * line printed when a resolution is applied.
 */
using Microsoft.SPOT.Hardware;
using Xunit;

namespace FenmeZo.Tests
{
    public class DisplaySettingsTests : BoardTest
    {
        public DisplaySettingsTests()
        {
            Run("right", "select");
        }

        private void AssertApplied(string size, int divider)
        {
            // Assert.Single also fails when select applied more than once.
            string applied = Assert.Single(Printed("LCD"));
            Assert.Contains(size, applied);
            Assert.EndsWith("PixelClockDivider " + divider, applied);
        }

        [Fact]
        public void SelectAppliesThePickedResolution()
        {
            Run("down", "down", "select");
            AssertApplied("Width 480, Height 272,", 8);
        }

        [Fact]
        public void NothingIsAppliedUntilSelectWithAnItemPicked()
        {
            // The first select, with nothing picked, must print nothing.
            Run("select", "touch 50 40");
            Assert.Empty(Printed("LCD"));
            Run("select");
            AssertApplied("Width 320, Height 240,", 4);
        }

        [Fact]
        public void OtherBoardModelsTakeTheOtherDivider()
        {
            // The next select reopens the window, so the model number is read when the setting is
            // applied.
            Run("touch 310 5");
            SystemInfo.SystemID.Model = 5;
            Run("select", "down", "select");
            AssertApplied("Width 320, Height 240,", 8);
        }
    }
}

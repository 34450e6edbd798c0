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

        [Fact]
        public void SelectAppliesThePickedResolution()
        {
            Run("down", "down", "select");
            string applied = Assert.Single(Printed("LCD"));
            Assert.Contains("Width 480, Height 272,", applied);
            Assert.EndsWith("PixelClockDivider 8", applied);
        }

        [Fact]
        public void NothingIsAppliedUntilSelectWithAnItemPicked()
        {
            Run("select", "touch 50 40");
            Assert.Empty(Printed("LCD"));
            Run("select");
            string applied = Assert.Single(Printed("LCD"));
            Assert.Contains("Width 320, Height 240,", applied);
            Assert.EndsWith("PixelClockDivider 4", applied);
        }

        [Fact]
        public void OtherBoardModelsTakeTheOtherDivider()
        {
            Run("touch 310 5");
            SystemInfo.SystemID.Model = 5;
            Run("select", "down", "select");
            string applied = Assert.Single(Printed("LCD"));
            Assert.Contains("Width 320, Height 240,", applied);
            Assert.EndsWith("PixelClockDivider 8", applied);
        }
    }
}

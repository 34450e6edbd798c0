/*
 * Checks that storage plugged in and out is reported as mounted and unmounted, and that the
 * starfield moves its stars down and wraps them at the bottom.
 */
using System.Linq;
using FenmeZo.Starship;
using Microsoft.SPOT;
using Microsoft.SPOT.Presentation.Media;
using Xunit;

namespace FenmeZo.Tests
{
    public class StorageAndStarfieldTests : BoardTest
    {
        [Fact]
        public void PluggedStorageIsMountedUntilUnplugged()
        {
            Run("plug storage /tmp/stick");
            Assert.Equal(new[] { "storage mounted: /tmp/stick" }, Printed("storage"));
            Run("unplug storage");
            Assert.Equal(new[] { "storage mounted: /tmp/stick", "storage unmounted: /tmp/stick" }, Printed("storage"));
        }

        private static int[] RowsLit(Bitmap screen)
        {
            // A row counts as lit if any pixel in it is white.
            return Enumerable.Range(0, screen.Height)
                .Where(y => Enumerable.Range(0, screen.Width).Any(x => screen.GetPixel(x, y) == Colors.White)).ToArray();
        }

        [Fact]
        public void StarsFallBySpeedAndStartAgainAtTheTop()
        {
            Starfield stars = new Starfield();
            Bitmap screen = new Bitmap(320, 240);
            stars.ToScreen(screen);
            Assert.Equal(new[] { 3, 51, 99, 147, 195 }, RowsLit(screen));

            stars.Speed = 45;
            // Clearing first keeps the old stars out of the second count.
            screen.Clear();
            stars.ToScreen(screen);
            // Each star moves down 45 rows: 3 + 45 = 48, and 195 + 45 = 240 reaches the height, so
            // that star appears again at row 0.
            Assert.Equal(new[] { 0, 48, 96, 144, 192 }, RowsLit(screen));
        }
    }
}

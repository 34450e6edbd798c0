/*
 * Drives the clock demo with board commands and reads its time back from the screen text drawn at
 * row 50, then checks that the edited time reaches RealTimeClock and that closing the window hands
 * control back to the desktop. The twelve-hour display is converted to an hour of the day before
 * it is compared.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GHIElectronics.NETMF.Hardware;
using Stubs;
using Xunit;

namespace FenmeZo.Tests
{
    public class ClockTests : BoardTest
    {
        /// <summary>
        /// The six runs of the time: hours, ":", minutes, ":", seconds and AM/PM.
        /// </summary>
        private static string[] Runs()
        {
            // Takes every text item drawn at y 50, in listing order; the tests rely on index 5
            // being the AM/PM run, which is compared with " PM".
            return Regex.Matches(Screen(), "text \"([^\"]*)\" \\d+,50 ").Select(match => match.Groups[1].Value).ToArray();
        }

        [Fact]
        public void TheEditedTimeGoesToTheRealTimeClock()
        {
            Run("select");
            string before = Runs()[5];
            // The final up is pressed three fields to the right of the first one, and the
            // assertion on index 5 expects it to flip the half of the day.
            Run("up", "right", "right", "right", "up", "select");
            string[] time = Runs();
            Assert.NotEqual(before, time[5]);
            // For example, "03" with " PM" gives 3 % 12 + 12 = 15, and "12" without PM gives 0.
            int hour = int.Parse(time[0]) % 12 + (time[5] == " PM" ? 12 : 0);
            Assert.Equal(new TimeSpan(hour, int.Parse(time[2]), int.Parse(time[4])), RealTimeClock.GetTime().TimeOfDay);
        }

        [Fact]
        public void TwelveHourTimesBecomeHoursOfTheDay()
        {
            Run("select");
            foreach (var (hour, pm, expected) in new[] { ("12", false, 0), ("12", true, 12), ("03", true, 15), ("11", false, 11) })
            {
                // Presses up at least once and loops until the hour field shows the target, so it
                // cannot end if that hour never appears.
                do Run("up"); while (Runs()[0] != hour);
                Run("right", "right", "right");
                // Toggles only when the shown half differs from the wanted one.
                if ((Runs()[5] == " PM") != pm) Run("up");
                Run("right", "select");
                Assert.Equal(expected, RealTimeClock.GetTime().Hour);
            }
        }

        [Fact]
        public void OnlyTheCloseButtonClosesAndTheDesktopGetsTheFocusBack()
        {
            // A touch at x 200 on the title row must leave the window open.
            Run("select", "touch 200 10");
            Assert.Contains("text \"Clock\" 10,8", Screen());
            Run("touch 300 10");
            Assert.Contains("rect 0,0 100x80 Blue", Screen());
            // Closing must also stop every timer the clock started.
            Assert.Empty(Board.Timers);
            Run("select");
            Assert.Contains("text \"Clock\" 10,8", Screen());
        }
    }
}

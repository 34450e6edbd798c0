/*
 * Shows a live 12-hour clock and lets the hardware buttons set it. A 250 ms timer reads
 * DateTime.Now into the shared time array and redraws the TextFlow runs, but only while editing is
 * false. Left and right move the index that picks one of four groups (hour, minute, second,
 * meridian) and colours it yellow. Up and down change that group and set editing, which freezes
 * the timer refresh so the edit is not overwritten. Select converts the 12-hour value plus
 * meridian back to 24-hour form, writes it to the real-time clock and copies it to the system time
 * before refresh resumes.
 */
using System;
using Microsoft.SPOT;
using Microsoft.SPOT.Hardware;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Touch;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Controls;
using Microsoft.SPOT.Presentation.Media;
using Microsoft.SPOT.Presentation.Shapes;

using GHIElectronics.NETMF.USBHost;
using GHIElectronics.NETMF.System;
using GHIElectronics.NETMF.IO;
using GHIElectronics.NETMF.Hardware;

using FenmeZo.Utilities;

namespace FenmeZo.Presentation
{
    public class ClockWindow : BaseWindow
    {
        /// <summary>
        /// The desktop that opened this window; it supplies the title text and gets focus back on
        /// exit.
        /// </summary>
        private Desktop _window;

        private DispatcherTimer timer;

        private TextFlow textFlow;
        private Font courierNewFont = Resources.GetFont(Resources.FontResources.CourierNew32Bold);

        /// <summary>
        /// True from the first up or down press until select saves; while true the timer leaves
        /// time and the display untouched.
        /// </summary>
        private bool editing = false;

        /// <summary>
        /// Selected group, kept within 0-3 by the wrap-around in OnButtonDown.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Hour (0-23 from the clock, 1-12 once up or down has changed it), minute, second and
        /// meridian (0 AM, 1 PM), in the order index walks through.
        /// </summary>
        private int[] time = new int[4];
        /// <summary>
        /// Display colour per group, same order as time; the selected group is yellow and the rest
        /// white.
        /// </summary>
        private Color[] color = new Color[] { Colors.White, Colors.White, Colors.White, Colors.White };

        public ClockWindow(Desktop window)
        {
            _window = window;
            
            // Seeds an invalid real-time clock with a fixed time so the system clock below gets a
            // usable value.
            if(!RealTimeClock.IsTimeValid)
                RealTimeClock.SetTime(new DateTime(2010, 1, 1, 12, 0, 0));        

            // UpdateTime reads DateTime.Now, so the system clock must match the real-time clock
            // before the first read.
            Utility.SetLocalTime(RealTimeClock.GetTime());
            
            StackPanel outerPanel = new StackPanel(Orientation.Vertical);
            TitleBar titleBar = new TitleBar(_window.demoGrid.SelectedTitle);
            titleBar.HorizontalAlignment = Microsoft.SPOT.Presentation.HorizontalAlignment.Left;
            titleBar.TouchDown += new TouchEventHandler(TitleBarTouchDown);

            Text instructions = new Text("Use the left and right buttons to rotate through each group (hours, minutes, seconds, and meridian). Up and down buttons loop through each group's options. Once you have the time right, press select to save the new time.");
            instructions.TextWrap = true;
            instructions.SetMargin(10);
            instructions.Font = Resources.GetFont(Resources.FontResources.small);
            instructions.ForeColor = Colors.Yellow;
            instructions.TextAlignment = Microsoft.SPOT.Presentation.Media.TextAlignment.Center;

            textFlow = new TextFlow();
            textFlow.SetMargin(0, 20, 0, 10);
            textFlow.TextAlignment = Microsoft.SPOT.Presentation.Media.TextAlignment.Center;
            
            timer = new DispatcherTimer();
            // Four refreshes a second, so a change of second shows within a quarter second.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            timer.Tick += new EventHandler(Update);
            
            // Filling time and the text runs before the timer starts means all six runs exist
            // before any tick or button press, which the index-based replacement in UpdateText
            // relies on.
            UpdateTime();
            UpdateText();
            timer.Start();

            Child = outerPanel;
            outerPanel.Children.Add(titleBar);
            outerPanel.Children.Add(textFlow);
            outerPanel.Children.Add(instructions);
        }

        private void Update(object sender, EventArgs e)
        {
            if (!editing)
            {
                UpdateTime();
                UpdateText();
            }
        }

        private void UpdateTime()
        {
            DateTime now = DateTime.Now;
            time[0] = now.Hour;
            time[1] = now.Minute;
            time[2] = now.Second;
            // AM: time[3] = 0
            // PM: time[3] = 1
            time[3] = (time[0] < 12) ? 0 : 1;
        }

        private void UpdateText()
        {
            //time[0] is hours.  0 and 12 are 12:00AM and 12:00PM.
            //we need the display to be 1 - 12, so subtract 12 from the hours
            int tempHour = time[0];
            // For example, hour 0 shows as 12, 13 shows as 1, and 12 stays 12.
            if (tempHour == 0)
                tempHour = 12;
            else if (tempHour > 12)
                tempHour -= 12;

            // The first call builds six runs: hour, colon, minute, colon, second, meridian. Later
            // calls replace only runs 0, 2, 4 and 5, so the grey colons stay, and take their
            // colours from color so the selected group shows highlighted.
            if(textFlow.TextRuns.Count == 0)
            {
                textFlow.TextRuns.Add((tempHour < 10) ? "0" + tempHour : tempHour.ToString(), courierNewFont, Colors.White);
                textFlow.TextRuns.Add(":", courierNewFont, Colors.LightGray);
                textFlow.TextRuns.Add((time[1] < 10) ? "0" + time[1] : time[1].ToString(), courierNewFont, Colors.White);
                textFlow.TextRuns.Add(":", courierNewFont, Colors.LightGray);
                textFlow.TextRuns.Add((time[2] < 10) ? "0" + time[2] : time[2].ToString(), courierNewFont, Colors.White);
                textFlow.TextRuns.Add((time[3] == 0) ? " AM" : " PM", courierNewFont, Colors.White);
            }
            else
            {
                textFlow.TextRuns[0] = new TextRun((tempHour < 10) ? "0" + tempHour : tempHour.ToString(), courierNewFont, color[0]);
                textFlow.TextRuns[2] = new TextRun((time[1] < 10) ? "0" + time[1] : time[1].ToString(), courierNewFont, color[1]);
                textFlow.TextRuns[4] = new TextRun((time[2] < 10) ? "0" + time[2] : time[2].ToString(), courierNewFont, color[2]);
                textFlow.TextRuns[5] = new TextRun((time[3] == 0) ? " AM" : " PM", courierNewFont, color[3]);
            }
        }

        //turns an afternoon hour (13 - 23) into its 12-hour value
        private void HourTo12()
        {
            // Hour 0 is left at 0; the up and down cases then step it to 1 or 12 because it is
            // below 12 and not above 1.
            if (time[0] > 12)
                time[0] -= 12;
        }

        protected override void OnButtonDown(ButtonEventArgs e)
        {
            switch (e.Button)
            {
                //right
                case Button.VK_RIGHT:
                    // Unhighlight the current group, then advance with a wrap from meridian (3)
                    // back to hour (0). Moving between groups does not set editing, so the clock
                    // keeps ticking until a value changes.
                    color[index] = Colors.White;

                    if (index < time.Length - 1)
                        index++;
                    else
                        index = 0;

                    color[index] = Colors.Yellow;
                    NoiseMaker.MakeNoise("click");
                    break;

                //left
                case Button.VK_LEFT:
                    // Same as right but stepping backwards, wrapping from hour (0) to meridian
                    // (3).
                    color[index] = Colors.White;

                    if (index > 0)
                        index--;
                    else
                        index = time.Length - 1;

                    color[index] = Colors.Yellow;
                    NoiseMaker.MakeNoise("click");
                    break;

                //up
                case Button.VK_UP:
                    color[index] = Colors.Yellow;
                    // Any change sets editing so the timer refresh stops overwriting the value
                    // being set.
                    editing = true;

                    switch (index)
                    {
                        case 0:
                            // The hour is first brought into 1-12 form so it wraps at 12; for
                            // example 15 becomes 3 and steps to 4, while 12 steps to 1.
                            HourTo12();
                            if (time[index] < 12)
                                time[index] += 1;
                            else
                                time[index] = 1;
                            break;

                        case 1:
                            if (time[index] < 59)
                                time[index] += 1;
                            else
                                time[index] = 0;
                            break;

                        case 2:
                            if (time[index] < 59)
                                time[index] += 1;
                            else
                                time[index] = 0;
                            break;

                        case 3:
                            // Meridian has only the values 0 and 1, so up toggles it.
                            if (time[index] < 1)
                                time[index] += 1;
                            else
                                time[index] = 0;
                            break;
                    }
                    NoiseMaker.MakeNoise("click");
                    break;

                //down
                case Button.VK_DOWN:
                    color[index] = Colors.Yellow;
                    editing = true;

                    switch (index)
                    {
                        case 0:
                            // For example 13 becomes 1, which wraps to 12.
                            HourTo12();
                            if (time[index] > 1)
                                time[index] -= 1;
                            else
                                time[index] = 12;
                            break;

                        case 1:
                            if (time[index] > 0)
                                time[index] -= 1;
                            else
                                time[index] = 59;
                            break;

                        case 2:
                            if (time[index] > 0)
                                time[index] -= 1;
                            else
                                time[index] = 59;
                            break;

                        case 3:
                            // As with up, this toggles between 0 and 1.
                            if (time[index] > 0)
                                time[index] -= 1;
                            else
                                time[index] = 1;
                            break;
                    }
                    NoiseMaker.MakeNoise("click");
                    break;

                //select
                case Button.VK_SELECT:
                    // Select always clears the highlight, even when nothing was edited.
                    color[index] = Colors.White;

                    if(editing)
                    {
                        // Turns the 1-12 hour and meridian back into 0-23. AM: 12 becomes 0, and
                        // an unedited afternoon hour such as 14 becomes 2. PM: 3 becomes 15, while
                        // 12 and an unedited 24-hour value such as 15 stay as they are.
                        int setHour = time[0];

                        if (time[3] == 0)
                        {
                            if (setHour == 12)
                                setHour = 0;
                            else if(setHour > 12)
                                setHour -= 12;
                        }    
                        else if(time[3] == 1)
                        {
                            if (setHour < 12)
                                setHour += 12;
                        }
                        

                        // Only the time of day comes from the edit; the calendar date written is a
                        // fixed constant. Copying the clock into system time keeps DateTime.Now,
                        // read by UpdateTime, in step with it.
                        RealTimeClock.SetTime(new DateTime(2010, 1, 1, setHour, time[1], time[2]));
                        Utility.SetLocalTime(RealTimeClock.GetTime());

                        // Lets the timer resume refreshing from the newly set time.
                        editing = false;
                    }
                    break;
            }

            // Redraws at once so a colour or value change shows without waiting for a tick, which
            // skips redrawing while editing.
            UpdateText();
        }

        private void TitleBarTouchDown(object sender, TouchEventArgs e)
        {
            // Only a touch on the title bar's close area closes the window.
            if(TitleBar.TouchedClose(sender, e))
                Exit();
        }

        public override void Exit()
        {
            // Stopping the timer first keeps Update from firing after the window closes; focus
            // then returns to the desktop that opened it.
            timer.Stop();
            base.Close();
            _window.SetFocus();
        }
    }
}

/*
 * Shows a full-screen list of two LCD resolutions under a title bar, and applies the matching
 * timing set to the LCD when the select button is pressed on the chosen entry. Touching an entry
 * only selects it. The label array and the configuration array are matched by position, so
 * settings[i] names configs[i]. Touching the bar's close area closes the window and hands focus
 * back to the desktop.
 */
using Microsoft.SPOT;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Hardware;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;
using Microsoft.SPOT.Presentation.Controls;
using FenmeZo.Presentation.Controls;
using FenmeZo.Utilities;

using GHIElectronics.NETMF.Hardware;

namespace FenmeZo.Presentation
{
    public class DisplaySettingsWindow : BaseWindow
    {        
        private Desktop _window;
        private ListBox listBox;

        private string[] settings = new string[]
        {
            "320 x 240",
            "480 x 272"
        };

        /// <summary>
        /// Filled by SetupConfigs in the same order as settings; the select handler indexes it with
        /// the list's selected index.
        /// </summary>
        private Configuration.LCD.Configurations[] configs = new Configuration.LCD.Configurations[2];

        public DisplaySettingsWindow(Desktop window)
        {
            // SETUP
            _window = window;
            
            StackPanel panel = new StackPanel(Orientation.Vertical);

            // INIT
            TitleBar titleBar = new TitleBar(_window.demoGrid.SelectedTitle);
            titleBar.HorizontalAlignment = HorizontalAlignment.Left;
            titleBar.TouchDown += new TouchEventHandler(TitleBarTouchDown);
                        
            listBox = new ListBox();
            listBox.Width = SystemMetrics.ScreenWidth;
            // The list fills the space under the 30-pixel title bar, for example 240 - 30 = 210
            // pixels on a 320 x 240 screen.
            listBox.Height = SystemMetrics.ScreenHeight - titleBar.Height;
            listBox.Background = new SolidColorBrush(0);
            // Registered through AddHandler so that button presses reach ListBoxButtonDown on the
            // list itself; selecting by touch does not apply anything.
            listBox.AddHandler(Buttons.ButtonDownEvent, new RoutedEventHandler(ListBoxButtonDown), false);

            SuperListBoxItem item;
            for (int i = 0; i < settings.Length; i++)
            {
                item = new SuperListBoxItem(settings[i]);
                item.FileType = "unknown";
                item.TouchDown += new TouchEventHandler(ItemTouchDown);
                listBox.Items.Add(item);
            }

            // APPLY
            this.Child = panel;

            panel.Children.Add(titleBar);
            panel.Children.Add(listBox);

            // start ListBox with focus
            Buttons.Focus(listBox);

            // setup configs
            SetupConfigs();
        }

        /// <summary>
        /// Builds the two timing sets. Both use the same enable and sync polarity flags; they
        /// differ in pixel polarity, porch widths and clock divider.
        /// </summary>
        private void SetupConfigs()
        {
            // 320x240
            Configuration.LCD.Configurations c = new Configuration.LCD.Configurations();
            c.Width = 320;
            c.Height = 240;

            c.PriorityEnable = false;
            c.OutputEnableIsFixed = true;
            c.OutputEnablePolarity = true;
            c.HorizontalSyncPolarity = false;
            c.VerticalSyncPolarity = false;

            c.PixelPolarity = true;

            c.HorizontalSyncPulseWidth = 41;
            c.HorizontalBackPorch = 27;
            c.HorizontalFrontPorch = 51;

            c.VerticalSyncPulseWidth = 10;
            c.VerticalBackPorch = 8;
            c.VerticalFrontPorch = 16;

            // The pixel clock divider is chosen by the board's model number. The two entries swap
            // the values, giving 4 or 8 depending on the model.
            if (SystemInfo.SystemID.Model == 6)
                c.PixelClockDivider = 4;
            else
                c.PixelClockDivider = 8;

            configs[0] = c;

            // 480x272
            c = new Configuration.LCD.Configurations();
            c.Width = 480;
            c.Height = 272;

            c.PriorityEnable = false;
            c.OutputEnableIsFixed = true;
            c.OutputEnablePolarity = true;
            c.HorizontalSyncPolarity = false;       
            c.VerticalSyncPolarity = false;

            c.PixelPolarity = false;

            c.HorizontalSyncPulseWidth = 41;
            c.HorizontalBackPorch = 2;
            c.HorizontalFrontPorch = 2;

            c.VerticalSyncPulseWidth = 10;
            c.VerticalBackPorch = 2;
            c.VerticalFrontPorch = 2;

            if (SystemInfo.SystemID.Model == 6)
                c.PixelClockDivider = 8;
            else
                c.PixelClockDivider = 4;

            configs[1] = c;
        }

        private void ListBoxButtonDown(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the guard keeps the array lookup in
            // range; only the select button applies a configuration.
            if (((ButtonEventArgs)e).Button == Button.VK_SELECT && listBox.SelectedIndex >= 0)
                Configuration.LCD.Set(configs[listBox.SelectedIndex]);
        }

        private void ItemTouchDown(object sender, TouchEventArgs e)
        {
            // A touch selects the item only if it is not already selected, so touching the current
            // entry changes nothing.
            if (listBox.SelectedItem != (SuperListBoxItem)sender)
            {
                listBox.SelectedItem = (SuperListBoxItem)sender;
            }
        }

        private void TitleBarTouchDown(object sender, TouchEventArgs e)
        {
            if (TitleBar.TouchedClose(sender, e))
                Exit();
        }

        /// <summary>
        /// Closes this window first, then returns focus to the desktop that opened it.
        /// </summary>
        public override void Exit()
        {
            Close();
            _window.SetFocus();
        }
    }
}

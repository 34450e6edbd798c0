/*
 * Builds the start screen and routes input to it. Select, or a touch on a grid cell, opens the
 * chosen demo's window and hands that window this desktop; other buttons move the grid's
 * selection. USB host events are subscribed once in the constructor and keep the keyboard and
 * storage fields current. Open reads the keyboard field at the moment a demo is chosen.
 */
using Microsoft.SPOT;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;

using GHIElectronics.NETMF.USBHost;
using FenmeZo.Presentation.Controls;
using FenmeZo.USBHost;

namespace FenmeZo.Presentation
{
    /// <summary>
    /// The main window: a grid of the demos, opened by Select or a touch. It keeps the USB keyboard
    /// that is plugged in for the keyboard demo, and mounts a USB storage device while it is plugged in.
    /// </summary>
    public class Desktop : Window
    {
        /// <summary>
        /// Titles and icons pair by index, and their order must match the cases in Open.
        /// </summary>
        public DemoGrid demoGrid = new DemoGrid(new string[] { "Clock", "Display Settings", "Keyboard" },
            new Bitmap[] { Resources.GetBitmap(Resources.BitmapResources.icon_clock),
                Resources.GetBitmap(Resources.BitmapResources.icon_display),
                Resources.GetBitmap(Resources.BitmapResources.icon_usb_keyboard) });

        private USBH_Keyboard _keyboard;
        private USBH_MassStorage _storage;

        public Desktop()
        {
            Width = SystemMetrics.ScreenWidth;
            Height = SystemMetrics.ScreenHeight;
            Child = demoGrid;
            demoGrid.TouchDown += new TouchEventHandler(GridTouchDown);

            USBHostController.DeviceConnectedEvent += new USBH_DeviceConnectionEventHandler(DeviceConnected);
            USBHostController.DeviceDisconnectedEvent += new USBH_DeviceConnectionEventHandler(DeviceDisconnected);

            SetFocus();
        }

        public void SetFocus()
        {
            Buttons.Focus(this);
        }

        /// <summary>
        /// Any button other than Select goes to Move, which treats it as down unless it is left,
        /// right or up.
        /// </summary>
        protected override void OnButtonDown(ButtonEventArgs e)
        {
            if (e.Button == Button.VK_SELECT)
                Open();
            else
                demoGrid.Move(e.Button);
        }

        /// <summary>
        /// With 100-by-80 cells, a touch at 150,30 picks index 1; a point past the last demo opens
        /// nothing.
        /// </summary>
        private void GridTouchDown(object sender, TouchEventArgs e)
        {
            int x, y;
            e.GetPosition(demoGrid, 0, out x, out y);
            if (demoGrid.Select(x, y))
                Open();
        }

        /// <summary>
        /// The keyboard demo opens only while a keyboard is plugged in.
        /// </summary>
        private void Open()
        {
            switch (demoGrid.SelectedIndex)
            {
                case 0:
                    new ClockWindow(this);
                    break;
                case 1:
                    new DisplaySettingsWindow(this);
                    break;
                case 2:
                    if (_keyboard != null)
                        new KeyboardWindow(this, _keyboard);
                    break;
            }
        }

        /// <summary>
        /// A second device of the same type replaces the stored one, and other types are ignored.
        /// </summary>
        private void DeviceConnected(USBH_Device device)
        {
            if (device.TYPE == USBH_DeviceType.Keyboard)
                _keyboard = new USBH_Keyboard(device);
            else if (device.TYPE == USBH_DeviceType.MassStorage)
                _storage = new USBH_MassStorage(device);
        }

        private void DeviceDisconnected(USBH_Device device)
        {
            if (device.TYPE == USBH_DeviceType.Keyboard)
            {
                _keyboard = null;
            }
            else if (device.TYPE == USBH_DeviceType.MassStorage && _storage != null)
            {
                // This is skipped when no storage object was made for the device.
                _storage.Unmount();
                _storage = null;
            }
        }
    }
}

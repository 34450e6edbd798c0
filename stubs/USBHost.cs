// Stand-in for the board maker's USB host library: devices plugged in by the console commands, and a
// keyboard that reports what is typed.
using System;

namespace GHIElectronics.NETMF.USBHost
{
    public enum USBH_DeviceType { Keyboard, MassStorage }

    public delegate void USBH_DeviceConnectionEventHandler(USBH_Device device);

    /// <summary>
    /// A device on the USB host port; the files of a storage device are a folder of this machine.
    /// </summary>
    public class USBH_Device
    {
        internal readonly string Folder;
        internal USBH_Keyboard Keyboard;

        internal USBH_Device(USBH_DeviceType type, string folder)
        {
            TYPE = type;
            Folder = folder;
        }

        public USBH_Device(USBH_Device device) : this(device.TYPE, device.Folder)
        {
        }

        public USBH_DeviceType TYPE { get; private set; }
    }

    public static class USBHostController
    {
        public static event USBH_DeviceConnectionEventHandler DeviceConnectedEvent;
        public static event USBH_DeviceConnectionEventHandler DeviceDisconnectedEvent;

        internal static void Reset()
        {
            DeviceConnectedEvent = null;
            DeviceDisconnectedEvent = null;
        }

        internal static void Connect(USBH_Device device)
        {
            if (DeviceConnectedEvent != null) DeviceConnectedEvent(device);
        }

        internal static void Disconnect(USBH_Device device)
        {
            if (DeviceDisconnectedEvent != null) DeviceDisconnectedEvent(device);
        }
    }

    public enum USBH_Key { Space = 44 }

    public class USBH_KeyboardEventArgs : EventArgs
    {
        internal USBH_KeyboardEventArgs(char c)
        {
            KeyAscii = c;
            Key = c == ' ' ? USBH_Key.Space : 0;
        }

        public USBH_Key Key { get; private set; }
        public char KeyAscii { get; private set; }
    }

    public delegate void USBH_KeyboardEventHandler(USBH_Keyboard sender, USBH_KeyboardEventArgs args);

    /// <summary>
    /// Reports each character typed on its device as KeyDown, CharDown and KeyUp.
    /// </summary>
    public class USBH_Keyboard : USBH_Device
    {
        public USBH_Keyboard(USBH_Device device) : base(device)
        {
            device.Keyboard = this;
        }

        public event USBH_KeyboardEventHandler KeyDown, CharDown, KeyUp;

        internal void Type(string text)
        {
            foreach (char c in text)
            {
                USBH_KeyboardEventArgs e = new USBH_KeyboardEventArgs(c);
                if (KeyDown != null) KeyDown(this, e);
                if (CharDown != null) CharDown(this, e);
                if (KeyUp != null) KeyUp(this, e);
            }
        }
    }
}

// Stand-in for the board itself: its windows, clock, buttons, touch screen, USB host port and LCD,
// driven by the console commands that Application.Run reads, or by tests; and the MP3 decoder chip
// at the other end of its SPI bus.
using System;
using System.Collections.Generic;
using System.Linq;
using GHIElectronics.NETMF.USBHost;
using Microsoft.SPOT;
using Microsoft.SPOT.Hardware;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;

namespace Stubs
{
    public static class Board
    {
        internal static readonly List<Window> Windows = new List<Window>();
        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        private static USBH_Device _keyboard, _storage;

        /// <summary>
        /// Milliseconds of board time.
        /// </summary>
        internal static long Now { get; private set; }

        /// <summary>
        /// Empties the board for the next test: no windows, timers, devices or USB listeners.
        /// </summary>
        public static void Reset()
        {
            Windows.Clear();
            Timers.Clear();
            Buttons.Focus(null);
            USBHostController.Reset();
            _keyboard = _storage = null;
            SystemInfo.SystemID.Model = 6;
            Decoder.DataRequest = true;
        }

        /// <summary>
        /// Runs one console command; false at quit.
        /// </summary>
        public static bool Command(string line)
        {
            string[] words = line.Trim().Split(' ');
            switch (words[0])
            {
                case "left": case "right": case "up": case "down": case "select":
                    ButtonEventArgs press = new ButtonEventArgs((Button)Enum.Parse(typeof(Button), "VK_" + words[0].ToUpperInvariant()));
                    for (UIElement element = Buttons.Focused; element != null; element = element.Parent)
                        element.RaiseButtonDown(press);
                    break;
                case "touch":
                    int x = int.Parse(words[1]), y = int.Parse(words[2]);
                    TouchEventArgs touch = new TouchEventArgs(x, y);
                    for (UIElement element = Top().HitTest(x, y); element != null; element = element.Parent)
                        element.RaiseTouchDown(touch);
                    break;
                case "plug":
                    if (words[1] == "keyboard")
                        USBHostController.Connect(_keyboard = new USBH_Device(USBH_DeviceType.Keyboard, null));
                    else
                        USBHostController.Connect(_storage = new USBH_Device(USBH_DeviceType.MassStorage, words[2]));
                    break;
                case "unplug":
                    if (words[1] == "keyboard")
                        _keyboard = Unplug(_keyboard);
                    else
                        _storage = Unplug(_storage);
                    break;
                case "type":
                    if (_keyboard == null || _keyboard.Keyboard == null) throw new InvalidOperationException("no keyboard is plugged in");
                    _keyboard.Keyboard.Type(line.Substring(line.IndexOf(' ') + 1));
                    break;
                case "wait":
                    Wait(long.Parse(words[1]));
                    break;
                case "screen":
                    foreach (string item in Screen()) Console.WriteLine(item);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Lets board time pass, with each timer ticking when it is due.
        /// </summary>
        internal static void Wait(long ms)
        {
            long end = Now + ms;
            while (true)
            {
                DispatcherTimer next = null;
                foreach (DispatcherTimer timer in Timers)
                    if (timer.Due <= end && (next == null || timer.Due < next.Due)) next = timer;
                if (next == null) break;
                Now = next.Due;
                next.Due += next.Period;
                next.OnTick();
            }
            Now = end;
        }

        /// <summary>
        /// What the LCD shows, the top window: a line a drawn text, image or rectangle.
        /// </summary>
        public static string[] Screen()
        {
            Bitmap lcd = new Bitmap(SystemMetrics.ScreenWidth, SystemMetrics.ScreenHeight);
            Top().Render(lcd);
            return lcd.Drawn.Select(item => item.What + " " + item.X + "," + item.Y + " " + item.How).ToArray();
        }

        private static Window Top()
        {
            Window top = Windows[Windows.Count - 1];
            top.Arrange(0, 0, SystemMetrics.ScreenWidth);
            return top;
        }

        private static USBH_Device Unplug(USBH_Device device)
        {
            if (device != null) USBHostController.Disconnect(device);
            return null;
        }
    }

    /// <summary>
    /// The MP3 decoder chip: commands on its SCI chip select, MP3 data on its SDI chip select, DREQ high
    /// while it takes data. It keeps the data that reached it since its last soft reset.
    /// </summary>
    public static class Decoder
    {
        internal const Cpu.Pin CommandSelect = Cpu.Pin.GPIO_Pin1, DataSelect = Cpu.Pin.GPIO_Pin2, DataRequestPin = Cpu.Pin.GPIO_Pin3;
        private static readonly List<byte> _received = new List<byte>();
        private static int _unreported;

        /// <summary>
        /// DREQ; a test may hold it low to keep the sender waiting.
        /// </summary>
        public static volatile bool DataRequest = true;

        public static byte[] Received
        {
            get { lock (_received) return _received.ToArray(); }
        }

        internal static void Write(Cpu.Pin chipSelect, byte[] data, int offset, int count)
        {
            lock (_received)
            {
                if (chipSelect == DataSelect)
                {
                    _received.AddRange(new ArraySegment<byte>(data, offset, count));
                    _unreported += count;
                    // The end of the sender's buffer ends a piece of data.
                    if (offset + count == data.Length)
                    {
                        Console.WriteLine("decoder: received " + _unreported + " bytes");
                        _unreported = 0;
                    }
                }
                // An SCI write (2) to the mode register (0) with its soft reset bit (4).
                else if (chipSelect == CommandSelect && data[offset] == 2 && data[offset + 1] == 0 && (data[offset + 3] & 4) != 0)
                {
                    _received.Clear();
                    _unreported = 0;
                }
            }
        }
    }
}

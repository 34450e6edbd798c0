// Stand-in for the board's runtime and the board maker's libraries: the system clock, the board's
// model, SPI and pins, the real-time clock, the LCD configuration and storage. The namespaces at the
// end are ones the program only names.
using System;
using System.Linq;
using GHIElectronics.NETMF.USBHost;
using Stubs;

namespace Microsoft.SPOT.Hardware
{
    public static class Utility
    {
        /// <summary>
        /// Cannot move this machine's clock, so DateTime.Now stays this machine's time.
        /// </summary>
        public static void SetLocalTime(DateTime dt)
        {
        }

        public static byte[] ExtractRangeFromArray(byte[] data, int offset, int count)
        {
            byte[] range = new byte[count];
            Array.Copy(data, offset, range, 0, count);
            return range;
        }
    }

    public static class SystemInfo
    {
        public static class SystemID
        {
            /// <summary>
            /// The board's model: a setting of the stand-in.
            /// </summary>
            public static byte Model = 6;
        }
    }

    public static class Cpu
    {
        public enum Pin { GPIO_Pin1 = 1, GPIO_Pin2 = 2, GPIO_Pin3 = 3 }
    }

    public class Port
    {
        public enum ResistorMode { Disabled }
    }

    /// <summary>
    /// Reads the decoder's DREQ line on its pin; the other pins read low.
    /// </summary>
    public class InputPort : Port, IDisposable
    {
        private readonly Cpu.Pin _pin;

        public InputPort(Cpu.Pin portId, bool glitchFilter, Port.ResistorMode resistor)
        {
            _pin = portId;
        }

        public bool Read()
        {
            return _pin == Decoder.DataRequestPin && Decoder.DataRequest;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The SPI bus, with the decoder at its other end behind the chip select of the configuration.
    /// </summary>
    public class SPI : IDisposable
    {
        private bool _disposed;

        public SPI(Configuration config)
        {
            Config = config;
        }

        public Configuration Config { get; set; }

        public void Write(byte[] writeBuffer)
        {
            WriteRead(writeBuffer, 0, writeBuffer.Length, null, 0, 0, 0);
        }

        public void WriteRead(byte[] writeBuffer, int writeOffset, int writeCount, byte[] readBuffer, int readOffset, int readCount, int startReadOffset)
        {
            if (_disposed) throw new ObjectDisposedException("SPI");
            Decoder.Write(Config.ChipSelect_Port, writeBuffer, writeOffset, writeCount);
        }

        public void Dispose()
        {
            _disposed = true;
        }

        public enum SPI_module { SPI1 }

        public class Configuration
        {
            public readonly Cpu.Pin ChipSelect_Port;

            public Configuration(Cpu.Pin ChipSelect_Port, bool ChipSelect_ActiveState, uint ChipSelect_SetupTime,
                uint ChipSelect_HoldTime, bool Clock_IdleState, bool Clock_Edge, uint Clock_RateKHz, SPI_module SPI_mod)
            {
                this.ChipSelect_Port = ChipSelect_Port;
            }
        }
    }
}

namespace GHIElectronics.NETMF.Hardware
{
    /// <summary>
    /// Invalid until it is first set; then runs on from the value set, on the board's clock.
    /// </summary>
    public static class RealTimeClock
    {
        private static DateTime _time;
        private static long _setAt = -1;

        public static bool IsTimeValid { get { return _setAt >= 0; } }

        public static void SetTime(DateTime time)
        {
            _time = time;
            _setAt = Board.Now;
            Console.WriteLine("real-time clock set to " + time.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public static DateTime GetTime()
        {
            return _time.AddMilliseconds(Board.Now - _setAt);
        }
    }

    public static class Configuration
    {
        public static class LCD
        {
            public class Configurations
            {
                public uint Width, Height;
                public bool PriorityEnable, OutputEnableIsFixed, OutputEnablePolarity, HorizontalSyncPolarity,
                    VerticalSyncPolarity, PixelPolarity;
                public byte HorizontalSyncPulseWidth, HorizontalBackPorch, HorizontalFrontPorch,
                    VerticalSyncPulseWidth, VerticalBackPorch, VerticalFrontPorch, PixelClockDivider;
            }

            public static void Set(Configurations config)
            {
                Console.WriteLine("LCD configuration set: " + string.Join(", ",
                    typeof(Configurations).GetFields().Select(field => field.Name + " " + field.GetValue(config))));
            }
        }
    }
}

namespace GHIElectronics.NETMF.IO
{
    /// <summary>
    /// The file system of a storage device: the folder that stands for it.
    /// </summary>
    public class PersistentStorage
    {
        private readonly USBH_Device _device;

        public PersistentStorage(USBH_Device device)
        {
            _device = device;
        }

        public void MountFileSystem()
        {
            Console.WriteLine("storage mounted: " + _device.Folder);
        }

        public void UnmountFileSystem()
        {
            Console.WriteLine("storage unmounted: " + _device.Folder);
        }
    }
}

namespace GHIElectronics.NETMF.System
{
    internal class Named
    {
    }
}

namespace Microsoft.SPOT.IO
{
    internal class Named
    {
    }
}

namespace Microsoft.SPOT.Touch
{
    internal class Named
    {
    }
}

namespace Microsoft.SPOT.Presentation.Shapes
{
    internal class Named
    {
    }
}

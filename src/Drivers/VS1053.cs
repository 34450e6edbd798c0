using System.Threading;
using Microsoft.SPOT.Hardware;

namespace FenmeZo.Drivers
{
    /// <summary>
    /// Driver for the VS1053 MP3 decoder on SPI: commands go to its SCI registers, MP3 data goes to
    /// SDI in 32-byte blocks, each once DREQ tells that the chip takes it.
    /// </summary>
    public static class VS1053
    {
        // SCI registers
        private const byte SCI_MODE = 0x00;
        private const byte SCI_CLOCKF = 0x03;
        private const byte SCI_VOL = 0x0B;

        private static SPI.Configuration _commandConfig = new SPI.Configuration(Cpu.Pin.GPIO_Pin1, false, 0, 0, false, true, 1000, SPI.SPI_module.SPI1);
        private static SPI.Configuration _dataConfig = new SPI.Configuration(Cpu.Pin.GPIO_Pin2, false, 0, 0, false, true, 4000, SPI.SPI_module.SPI1);
        private static object _lock = new object();
        private static SPI _spi;
        private static InputPort _dreq;

        public static void Initialize()
        {
            lock (_lock)
            {
                _dreq = new InputPort(Cpu.Pin.GPIO_Pin3, false, Port.ResistorMode.Disabled);
                _spi = new SPI(_commandConfig);
                // SM_SDINEW and SM_RESET: native SPI mode and a soft reset
                WriteRegister(SCI_MODE, 0x0804);
                // clock multiplier 3.5x
                WriteRegister(SCI_CLOCKF, 0x8800);
                // volume of both channels
                WriteRegister(SCI_VOL, 0x2020);
            }
        }

        /// <summary>
        /// Returns early, without an error, once a Shutdown or the next Initialize ends the session it
        /// started in, since it runs on the playing thread.
        /// </summary>
        public static void SendData(byte[] data)
        {
            SPI spi = _spi;
            for (int i = 0; i < data.Length; )
            {
                lock (_lock)
                {
                    if (spi == null || spi != _spi) return;
                    if (_dreq.Read())
                    {
                        int count = System.Math.Min(32, data.Length - i);
                        _spi.Config = _dataConfig;
                        _spi.WriteRead(data, i, count, null, 0, 0, 0);
                        i += count;
                        continue;
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Does nothing when the driver is not initialized.
        /// </summary>
        public static void Shutdown()
        {
            lock (_lock)
            {
                if (_spi == null) return;
                _spi.Dispose();
                _dreq.Dispose();
                _spi = null;
                _dreq = null;
            }
        }

        private static void WriteRegister(byte address, ushort value)
        {
            _spi.Config = _commandConfig;
            _spi.Write(new byte[] { 0x02, address, (byte)(value >> 8), (byte)value });
        }
    }
}

using System.IO;
using System.Threading;
using Microsoft.SPOT.Hardware;

using FenmeZo.Drivers;

namespace FenmeZo.Utilities
{
    /// <summary>
    /// Plays MP3 data through VS1053 on a background thread. It holds one source at a time, either
    /// a file path string or a BinaryResources id.
    /// </summary>
    public static class MP3Control
    {
        private static Thread _thread = null;
        private static bool _done;
        private static byte[] _buffer = new byte[2048];
        private static FileStream _file;
        private static object _source;

        public static void SetSource(object source)
        {
            _source = source;
        }

        /// <summary>
        /// Stops any current playback first, so only one loop feeds the decoder at a time.
        /// </summary>
        public static void Play()
        {
            Stop();
            VS1053.Initialize();
            _done = false;
            
            // loop (for non-blocking)
            _thread = new Thread(Loop);
            _thread.Start();
        }

        /// <summary>
        /// Ends the loop and waits for it, so nothing more reaches the decoder.
        /// </summary>
        public static void Stop()
        {
            _done = true;
            VS1053.Shutdown();
            if (_thread != null) _thread.Join();
        }

        private static void Loop()
        {
            // send the file in 2048-byte chunks
            if (_source is string)
            {
                _file = File.Open((string)_source, FileMode.Open, FileAccess.Read);

                int size = _file.Read(_buffer, 0, _buffer.Length);
                // Only the bytes read are sent, so the last chunk stops at size.
                while (size > 0 && !_done)
                {
                    VS1053.SendData(size < _buffer.Length ? Utility.ExtractRangeFromArray(_buffer, 0, size) : _buffer);
                    size = _file.Read(_buffer, 0, _buffer.Length);
                }
                _file.Close();
            }
            else if(_source is Resources.BinaryResources)
            {
                VS1053.SendData(Resources.GetBytes((Resources.BinaryResources)_source));
            }
        }

        public static bool InUse()
        {
            if (_thread == null) return false;

            return _thread.IsAlive;
        }
    }
}

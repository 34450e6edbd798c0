// Stand-in for the board's runtime (.NET Micro Framework, Microsoft.SPOT): the application that plays
// the board from the console, bitmaps and fonts that record what is drawn, resources and timers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Threading;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;
using Stubs;

namespace Microsoft.SPOT
{
    public class Application
    {
        /// <summary>
        /// The board: reads one command a line from standard input and runs the timers on the real
        /// clock, until quit or the end of input.
        /// </summary>
        public void Run(Window window)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            long seen = 0;
            while (!lines.IsCompleted)
            {
                string line;
                bool got = lines.TryTake(out line, 10);
                long now = clock.ElapsedMilliseconds;
                Board.Wait(now - seen);
                seen = now;
                try
                {
                    if (got && !Board.Command(line)) return;
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// Keeps its pixels and a list of what was drawn on it, which the screen prints.
    /// </summary>
    public class Bitmap
    {
        internal readonly string Name;
        internal readonly List<(string What, int X, int Y, string How)> Drawn = new List<(string, int, int, string)>();
        private Color[] _pixels;

        public Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            _pixels = new Color[width * height];
        }

        /// <summary>
        /// A resource bitmap: a BMP file, whose header gives its size.
        /// </summary>
        internal Bitmap(byte[] bmp, string name) : this(BitConverter.ToInt32(bmp, 18), Math.Abs(BitConverter.ToInt32(bmp, 22)))
        {
            Name = name;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void Clear()
        {
            Array.Clear(_pixels);
            Drawn.Clear();
        }

        /// <summary>
        /// A pixel outside the bitmap is ignored, as the LCD driver does.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < Width && y < Height) _pixels[y * Width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return _pixels[y * Width + x];
        }

        /// <summary>
        /// The screen shows what the windows draw, so there is nothing to send here.
        /// </summary>
        public void Flush()
        {
        }

        public void DrawText(string text, Font font, Color color, int x, int y)
        {
            Drawn.Add(("text \"" + text + "\"", x, y, ColorUtility.Name(color)));
        }

        /// <summary>
        /// A resource bitmap is drawn by name and source frame; an off-screen bitmap by what was drawn
        /// on it.
        /// </summary>
        public void DrawImage(int xDst, int yDst, Bitmap bitmap, int xSrc, int ySrc, int width, int height)
        {
            if (bitmap.Name != null)
                Drawn.Add(("image " + bitmap.Name, xDst, yDst, width + "x" + height + " from " + xSrc + "," + ySrc));
            else
                foreach (var item in bitmap.Drawn) Drawn.Add((item.What, item.X + xDst, item.Y + yDst, item.How));
        }

        public void DrawRectangle(Color colorOutline, int thicknessOutline, int x, int y, int width, int height,
            int xCornerRadius, int yCornerRadius, Color colorGradientStart, int xGradientStart, int yGradientStart,
            Color colorGradientEnd, int xGradientEnd, int yGradientEnd, ushort opacity)
        {
            Drawn.Add(("rect", x, y, width + "x" + height + " " + ColorUtility.Name(colorGradientStart)
                + (opacity < 256 ? " opacity " + opacity : "")));
        }
    }

    public class Font
    {
        public int Height { get { return 16; } }
    }

    public static class ResourceUtility
    {
        /// <summary>
        /// Loads the resource named like the id: bitmaps and fonts by the type of the id, the rest as
        /// bytes.
        /// </summary>
        public static object GetObject(ResourceManager rm, Enum id)
        {
            object data = rm.GetObject(id.ToString());
            switch (id.GetType().Name)
            {
                case "BitmapResources": return new Bitmap((byte[])data, id.ToString());
                case "FontResources": return new Font();
                default: return data;
            }
        }
    }

    /// <summary>
    /// Ticks on the board's clock, which the console loop and the wait command move on.
    /// </summary>
    public class DispatcherTimer
    {
        internal long Due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Due = Board.Now + Period;
            if (!Board.Timers.Contains(this)) Board.Timers.Add(this);
        }

        public void Stop()
        {
            Board.Timers.Remove(this);
        }

        internal long Period { get { return Math.Max(1, (long)Interval.TotalMilliseconds); } }

        internal void OnTick()
        {
            if (Tick != null) Tick(this, EventArgs.Empty);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEvent
    {
    }
}

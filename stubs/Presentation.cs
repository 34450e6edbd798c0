// Stand-in for the board's runtime (Microsoft.SPOT.Presentation): elements with a plain layout,
// windows, the controls the program uses and a drawing context that records what is drawn.
using System;
using System.Collections.Generic;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation.Media;
using Stubs;

namespace Microsoft.SPOT.Presentation
{
    public enum Visibility { Visible }

    public enum HorizontalAlignment { Left }

    public static class SystemMetrics
    {
        /// <summary>
        /// The screen is fixed at 320 by 240 here, unlike the runtime, which reports the actual
        /// display.
        /// </summary>
        public static int ScreenWidth { get { return 320; } }
        public static int ScreenHeight { get { return 240; } }
    }

    /// <summary>
    /// Plain layout: an element is as wide as its Width when set, else as its parent, and as high as
    /// its Height when set, else as its content; its children stand one below the other.
    /// </summary>
    public class UIElement
    {
        internal readonly List<UIElement> Kids = new List<UIElement>();
        internal UIElement Parent;
        internal int X, Y;
        private int _left, _top, _right, _bottom;
        private readonly List<(RoutedEventHandler Handler, bool HandledEventsToo)> _buttonHandlers = new List<(RoutedEventHandler, bool)>();

        public Visibility Visibility { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public int Width { get; set; } = -1;
        public int Height { get; set; } = -1;
        public int ActualWidth { get; private set; }
        public int ActualHeight { get; private set; }

        public event TouchEventHandler TouchDown;

        public void SetMargin(int length)
        {
            SetMargin(length, length, length, length);
        }

        public void SetMargin(int left, int top, int right, int bottom)
        {
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
        }

        /// <summary>
        /// Only the button down event is routed.
        /// </summary>
        public void AddHandler(RoutedEvent routedEvent, RoutedEventHandler handler, bool handledEventsToo)
        {
            // The event argument is ignored, so every handler added here runs on button presses,
            // unlike the runtime, which calls a handler only for its own event.
            _buttonHandlers.Add((handler, handledEventsToo));
        }

        public virtual void OnRender(DrawingContext dc)
        {
        }

        protected virtual void OnButtonDown(ButtonEventArgs e)
        {
        }

        internal virtual int ContentHeight { get { return 0; } }

        internal void Add(UIElement kid)
        {
            Kids.Add(kid);
            kid.Parent = this;
        }

        internal void Arrange(int x, int y, int width)
        {
            X = x + _left;
            Y = y + _top;
            ActualWidth = Width >= 0 ? Width : width - _left - _right;
            int bottom = Y;
            foreach (UIElement kid in Kids)
            {
                kid.Arrange(X, bottom, ActualWidth);
                bottom = kid.Y + kid.ActualHeight + kid._bottom;
            }
            ActualHeight = Height >= 0 ? Height : Math.Max(bottom - Y, ContentHeight);
        }

        internal void Render(Bitmap lcd)
        {
            OnRender(new DrawingContext(lcd, X, Y));
            foreach (UIElement kid in Kids) kid.Render(lcd);
        }

        /// <summary>
        /// The deepest element under the point, or null.
        /// </summary>
        internal UIElement HitTest(int x, int y)
        {
            if (x < X || y < Y || x >= X + ActualWidth || y >= Y + ActualHeight) return null;
            for (int i = Kids.Count - 1; i >= 0; i--)
            {
                UIElement hit = Kids[i].HitTest(x, y);
                if (hit != null) return hit;
            }
            return this;
        }

        internal void RaiseButtonDown(ButtonEventArgs e)
        {
            if (!e.Handled) OnButtonDown(e);
            foreach (var item in _buttonHandlers)
                if (!e.Handled || item.HandledEventsToo) item.Handler(this, e);
        }

        internal void RaiseTouchDown(TouchEventArgs e)
        {
            if (TouchDown != null) TouchDown(this, e);
        }
    }

    /// <summary>
    /// Shows when it is built, on top of the others, until it is closed.
    /// </summary>
    public class Window : UIElement
    {
        public Window()
        {
            // The window is listed as shown from construction, whatever its Visibility; in the
            // runtime a window appears only once its Visibility is Visible.
            Board.Windows.Add(this);
        }

        public UIElement Child
        {
            set
            {
                Kids.Clear();
                Add(value);
            }
        }

        public void Close()
        {
            Board.Windows.Remove(this);
        }
    }
}

namespace Microsoft.SPOT.Presentation.Controls
{
    public enum Orientation { Vertical }

    public class UIElementCollection
    {
        private readonly UIElement _owner;

        internal UIElementCollection(UIElement owner)
        {
            _owner = owner;
        }

        public void Add(UIElement element)
        {
            _owner.Add(element);
        }
    }

    public class StackPanel : UIElement
    {
        public StackPanel(Orientation orientation)
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }
    }

    public class Canvas : UIElement
    {
    }

    public class Text : UIElement
    {
        private readonly string _text;

        public Text(string text)
        {
            _text = text;
        }

        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>
        /// TextWrap and TextAlignment are kept but never used in drawing, unlike the runtime, which
        /// wraps and aligns the text.
        /// </summary>
        public bool TextWrap { get; set; }
        public TextAlignment TextAlignment { get; set; }

        internal override int ContentHeight { get { return Font.Height; } }

        public override void OnRender(DrawingContext dc)
        {
            dc.DrawText(_text, Font, ForeColor, 0, 0);
        }
    }

    public class TextRun
    {
        internal readonly string Text;
        internal readonly Font Font;
        internal readonly Color ForeColor;

        public TextRun(string text, Font font, Color foreColor)
        {
            Text = text;
            Font = font;
            ForeColor = foreColor;
        }
    }

    public class TextRunCollection : List<TextRun>
    {
        public void Add(string text, Font font, Color foreColor)
        {
            Add(new TextRun(text, font, foreColor));
        }
    }

    /// <summary>
    /// Draws its runs one after the other on one line.
    /// </summary>
    public class TextFlow : UIElement
    {
        public TextFlow()
        {
            TextRuns = new TextRunCollection();
        }

        public TextRunCollection TextRuns { get; private set; }
        public TextAlignment TextAlignment { get; set; }

        internal override int ContentHeight { get { return TextRuns.Count > 0 ? TextRuns[0].Font.Height : 0; } }

        public override void OnRender(DrawingContext dc)
        {
            int x = 0;
            foreach (TextRun run in TextRuns)
            {
                dc.DrawText(run.Text, run.Font, run.ForeColor, x, 0);
                // The run's width is estimated as half the font height per character, not measured
                // from the font as in the runtime.
                x += run.Text.Length * run.Font.Height / 2;
            }
        }
    }

    /// <summary>
    /// Its items stand one below the other; up and down move the selection, and nothing is selected
    /// at first.
    /// </summary>
    public class ListBox : UIElement
    {
        public ListBox()
        {
            Items = new UIElementCollection(this);
            SelectedIndex = -1;
        }

        public UIElementCollection Items { get; private set; }
        public Brush Background { get; set; }
        public int SelectedIndex { get; set; }

        public ListBoxItem SelectedItem
        {
            get { return SelectedIndex < 0 ? null : (ListBoxItem)Kids[SelectedIndex]; }
            set { SelectedIndex = Kids.IndexOf(value); }
        }

        protected override void OnButtonDown(ButtonEventArgs e)
        {
            int step = e.Button == Button.VK_DOWN ? 1 : e.Button == Button.VK_UP ? -1 : 0;
            if (step == 0) return;
            SelectedIndex = Math.Max(0, Math.Min(Kids.Count - 1, SelectedIndex + step));
            e.Handled = true;
        }
    }

    public class ListBoxItem : UIElement
    {
        public bool IsSelected { get { return ((ListBox)Parent).SelectedItem == this; } }
    }
}

namespace Microsoft.SPOT.Presentation.Media
{
    /// <summary>
    /// 0x00BBGGRR, as on the board.
    /// </summary>
    public enum Color : uint
    {
        White = 0xFFFFFF, Red = 0x0000FF, Blue = 0xFF0000, Yellow = 0x00FFFF, Orange = 0x00A5FF, LightGray = 0xD3D3D3
    }

    public static class Colors
    {
        public const Color White = Color.White, Red = Color.Red, Blue = Color.Blue, Yellow = Color.Yellow,
            Orange = Color.Orange, LightGray = Color.LightGray;
    }

    public static class ColorUtility
    {
        public static Color ColorFromRGB(byte r, byte g, byte b)
        {
            return (Color)(r | g << 8 | b << 16);
        }

        /// <summary>
        /// The color's name, else #RRGGBB.
        /// </summary>
        internal static string Name(Color color)
        {
            uint c = (uint)color;
            return Enum.IsDefined(color) ? color.ToString() : "#" + ((c & 0xFF) << 16 | c & 0xFF00 | c >> 16).ToString("X6");
        }
    }

    public enum TextAlignment { Center }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public class Pen
    {
    }

    /// <summary>
    /// Draws on the LCD at the place of the element being rendered.
    /// </summary>
    public class DrawingContext
    {
        private readonly Bitmap _lcd;
        private readonly int _x, _y;

        internal DrawingContext(Bitmap lcd, int x, int y)
        {
            _lcd = lcd;
            _x = x;
            _y = y;
        }

        public void DrawRectangle(Brush brush, Pen pen, int x, int y, int width, int height)
        {
            // The pen is ignored, only a SolidColorBrush works here, and a null brush throws; the
            // runtime also draws outlines and takes other brushes or no fill.
            Color color = ((SolidColorBrush)brush).Color;
            _lcd.DrawRectangle(color, 0, _x + x, _y + y, width, height, 0, 0, color, 0, 0, color, 0, 0, 256);
        }

        public void DrawImage(Bitmap source, int x, int y)
        {
            _lcd.DrawImage(_x + x, _y + y, source, 0, 0, source.Width, source.Height);
        }

        public void DrawText(string text, Font font, Color color, int x, int y)
        {
            _lcd.DrawText(text, font, color, _x + x, _y + y);
        }
    }
}

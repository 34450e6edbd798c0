using System;
using Microsoft.SPOT;
using Microsoft.SPOT.Presentation.Controls;
using Microsoft.SPOT.Presentation.Media;

namespace FenmeZo.Presentation.Controls
{
    /// <summary>
    /// A list box item that shows the icon of its file type, then its text; the selected one stands on
    /// a blue bar.
    /// </summary>
    public class SuperListBoxItem : ListBoxItem
    {
        private string _text;
        private Bitmap _icon;
        private Font _font = Resources.GetFont(Resources.FontResources.NinaB);
        private Brush _brush = new SolidColorBrush(Colors.Blue);

        public SuperListBoxItem(string text)
        {
            _text = text;
            Height = 24;
        }

        /// <summary>
        /// Names the bitmap resource of the icon, e.g. "unknown".
        /// </summary>
        public string FileType
        {
            set { _icon = Resources.GetBitmap((Resources.BitmapResources)Enum.Parse(typeof(Resources.BitmapResources), value, false)); }
        }

        public override void OnRender(DrawingContext dc)
        {
            if (IsSelected) dc.DrawRectangle(_brush, null, 0, 0, ActualWidth, ActualHeight);
            dc.DrawImage(_icon, 4, 4);
            dc.DrawText(_text, _font, Colors.White, 24, 4);
        }
    }
}

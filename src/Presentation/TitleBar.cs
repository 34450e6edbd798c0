/*
 * Draws a full-width, 30-pixel bar with a title on the left and a close bitmap at the right edge.
 * A static hit test lets other windows' touch handlers tell whether a touch landed on that close
 * bitmap.
 */
using Microsoft.SPOT;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;
using Microsoft.SPOT.Presentation.Controls;

using FenmeZo.Utilities;

namespace FenmeZo.Presentation
{
    public class TitleBar : UIElement
    {
        /// <summary>
        /// Static and loaded by each constructor, so TouchedClose depends on at least one TitleBar
        /// having been created.
        /// </summary>
        private static Bitmap closeBitmap;
        private Font _font;
        private string _title;
        private Brush _brush;

        public TitleBar(string title)
        {
            Visibility = Visibility.Visible;
            Width = SystemMetrics.ScreenWidth;
            Height = 30;

            closeBitmap = Resources.GetBitmap(Resources.BitmapResources.btn_close);
            _font = Resources.GetFont(Resources.FontResources.NinaB);

            _brush = new SolidColorBrush(ColorUtility.ColorFromRGB(0, 81, 123));

            Title = title;
        }

        public override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(_brush, null, 0, 0, Width, Height);
            dc.DrawImage(closeBitmap, Width - closeBitmap.Width, 0);
            dc.DrawText(_title, _font, Colors.White, 10, 8);
        }

        public static bool TouchedClose(object sender, TouchEventArgs e)
        {
            int x, y;
                        
            // Gets the touch position relative to the element that raised the event.
            e.GetPosition((UIElement)sender, 0, out x, out y);

            // Counts as a close touch when x falls within the bitmap's width from the right screen
            // edge and y is no lower than the bitmap's height; the close sound plays only on a
            // hit.
            bool result = (x >= SystemMetrics.ScreenWidth - closeBitmap.Width)
                && (y <= closeBitmap.Height);

            if (result) NoiseMaker.MakeNoise("close");

            return result;
        }

        public string Title { get { return _title; } set { _title = value; } }
    }
}

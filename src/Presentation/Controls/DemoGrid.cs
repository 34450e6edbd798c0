using Microsoft.SPOT;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;

namespace FenmeZo.Presentation.Controls
{
    /// <summary>
    /// The demos as a grid of icons with their titles; the selected one stands on a blue cell.
    /// </summary>
    public class DemoGrid : UIElement
    {
        private const int CellWidth = 100;
        private const int CellHeight = 80;

        private string[] _titles;
        private Bitmap[] _icons;
        private Font _font = Resources.GetFont(Resources.FontResources.NinaB);
        private Brush _brush = new SolidColorBrush(Colors.Blue);
        private int _selected = 0;

        public DemoGrid(string[] titles, Bitmap[] icons)
        {
            _titles = titles;
            _icons = icons;
            Width = SystemMetrics.ScreenWidth;
            Height = SystemMetrics.ScreenHeight;
        }

        public int SelectedIndex { get { return _selected; } }

        public string SelectedTitle { get { return _titles[_selected]; } }

        private int Columns { get { return SystemMetrics.ScreenWidth / CellWidth; } }

        /// <summary>
        /// Left and right step through the demos, up and down go a row; the selection stops at the
        /// ends.
        /// </summary>
        public void Move(Button button)
        {
            int step = (button == Button.VK_LEFT) ? -1 : (button == Button.VK_RIGHT) ? 1 : (button == Button.VK_UP) ? -Columns : Columns;
            if (_selected + step >= 0 && _selected + step < _titles.Length)
                _selected += step;
        }

        /// <summary>
        /// Selects the demo at the point; false when no demo is there.
        /// </summary>
        public bool Select(int x, int y)
        {
            int i = y / CellHeight * Columns + x / CellWidth;
            if (x >= Columns * CellWidth || i >= _titles.Length) return false;
            _selected = i;
            return true;
        }

        public override void OnRender(DrawingContext dc)
        {
            for (int i = 0; i < _titles.Length; i++)
            {
                int x = i % Columns * CellWidth;
                int y = i / Columns * CellHeight;
                if (i == _selected) dc.DrawRectangle(_brush, null, x, y, CellWidth, CellHeight);
                dc.DrawImage(_icons[i], x + (CellWidth - _icons[i].Width) / 2, y + 10);
                dc.DrawText(_titles[i], _font, Colors.White, x + 5, y + CellHeight - 20);
            }
        }
    }
}

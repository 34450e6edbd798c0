using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;

namespace FenmeZo.Presentation
{
    /// <summary>
    /// A full-screen window that shows itself and takes the button focus when it is built.
    /// </summary>
    public abstract class BaseWindow : Window
    {
        protected BaseWindow()
        {
            Width = SystemMetrics.ScreenWidth;
            Height = SystemMetrics.ScreenHeight;
            Visibility = Visibility.Visible;
            Buttons.Focus(this);
        }

        /// <summary>
        /// Closes the window and gives the focus back to the window that opened it.
        /// </summary>
        public abstract void Exit();
    }
}

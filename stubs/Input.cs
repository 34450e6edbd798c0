// Stand-in for the board's runtime (Microsoft.SPOT.Input): the five buttons and the touch screen.
using Microsoft.SPOT.Presentation;

namespace Microsoft.SPOT.Input
{
    public enum Button { VK_LEFT, VK_RIGHT, VK_UP, VK_DOWN, VK_SELECT }

    public class ButtonEventArgs : RoutedEventArgs
    {
        internal ButtonEventArgs(Button button)
        {
            Button = button;
        }

        public Button Button { get; private set; }
    }

    /// <summary>
    /// A button goes to the focused element, then bubbles to its parents.
    /// </summary>
    public static class Buttons
    {
        public static readonly RoutedEvent ButtonDownEvent = new RoutedEvent();

        internal static UIElement Focused;

        public static void Focus(UIElement element)
        {
            Focused = element;
        }
    }

    public class TouchEventArgs : RoutedEventArgs
    {
        private readonly int _x, _y;

        internal TouchEventArgs(int x, int y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// The touched point, relative to the element.
        /// </summary>
        public void GetPosition(UIElement relativeTo, int touchIndex, out int x, out int y)
        {
            x = _x - relativeTo.X;
            y = _y - relativeTo.Y;
        }
    }

    public delegate void TouchEventHandler(object sender, TouchEventArgs e);
}

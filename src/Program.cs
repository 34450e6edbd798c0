/*
 * Starts the UI loop with the desktop as its main window.
 */
using Microsoft.SPOT;

using FenmeZo.Presentation;

namespace FenmeZo
{
    public class Program
    {
        public static void Main()
        {
            Application app = new Application();
            app.Run(new Desktop());
        }
    }
}

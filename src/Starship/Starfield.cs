/*
 * Keeps 15 white star pixels that move down by Speed pixels on each ToScreen call. A star that
 * would reach the bottom edge wraps to the top at a new random column.
 */
using System;
using Microsoft.SPOT;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;

namespace FenmeZo.Starship
{
    public class Starfield
    {
        private int[] starX = new int[15];
        private int[] starY = new int[15];
        private Random random = new Random();
        private int speed = 3;

        public Starfield()
        {
            for (int i = 0; i < starY.Length; i++)
            {
                // Integer division puts three stars on each of five rows: stars 0 to 2 start at y
                // 0, stars 3 to 5 at 48, and stars 12 to 14 at 192.
                int level = i / 3 * 48;
                for (int j = 0; j < 3; j++)
                {
                    starX[i] = random.Next() % SystemMetrics.ScreenWidth;
                    starY[i] = level;
                }
            }
        }

        public void ToScreen(Bitmap screen)
        {
            for (int i = 0; i < starY.Length; i++)
            {
                // if the star is on the bottom of the screen, move it up top
                //    and set a new random X axis
                if (starY[i] + speed >= screen.Height)
                {
                    starY[i] = 0;
                    starX[i] = random.Next() % screen.Width;
                }
                else
                {
                    starY[i] += speed;
                }
                screen.SetPixel(starX[i], starY[i], Colors.White);
            }
        }

        public int Speed { get { return speed; } set { speed = value; } }
    }
}

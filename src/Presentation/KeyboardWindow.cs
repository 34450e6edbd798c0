/*
 * Runs a typing game driven by USB keyboard input. A one-second timer runs the start countdown,
 * picks a random word with its time limit and deals damage when that time runs out. An 83 ms timer
 * redraws the whole scene into an off-screen bitmap and checks the typed characters. The keyboard
 * handlers only record characters and sprite state in shared fields (charList, shooting,
 * iconFrame); the scoring happens in UpdateScreen, which ends a word on the first wrong character
 * or on a full match. The game ends at 20 hits or at zero HP, and Exit stops both timers and
 * unsubscribes from the keyboard.
 */
using System;
using System.Collections;
using Microsoft.SPOT;
using Microsoft.SPOT.Hardware;
using Microsoft.SPOT.Input;
using Microsoft.SPOT.Presentation;
using Microsoft.SPOT.Presentation.Media;
using Microsoft.SPOT.Presentation.Controls;

using GHIElectronics.NETMF.USBHost;
using FenmeZo.Utilities;

namespace FenmeZo.Presentation
{
    public class KeyboardWindow : BaseWindow
    {
        private USBH_Keyboard keyboard = null;

        private Desktop _window;

        private string word;
        /// <summary>
        /// Whole seconds left for the current word; OnTypingTimer counts it down once per tick.
        /// </summary>
        private int timeToType;

        /// <summary>
        /// Off-screen frame buffer. UpdateScreen redraws all of it each frame, and OnRender copies
        /// it to the window.
        /// </summary>
        private Bitmap screen = new Bitmap(SystemMetrics.ScreenWidth, SystemMetrics.ScreenHeight);

        private Bitmap icon = Resources.GetBitmap(Resources.BitmapResources.seq_keyboard);
        private Bitmap gun = Resources.GetBitmap(Resources.BitmapResources.gun);
        private Bitmap gunFire = Resources.GetBitmap(Resources.BitmapResources.gun_fire);
        private Bitmap fezEvil = Resources.GetBitmap(Resources.BitmapResources.fez_evil);
        private Font ninaBFont = Resources.GetFont(Resources.FontResources.NinaB);
        private Font smallFont = Resources.GetFont(Resources.FontResources.small);
        private Font segoeFont = Resources.GetFont(Resources.FontResources.SegoeUI12Bold);

        private bool won = false;
        /// <summary>
        /// Set either by reaching hitsToWin or by hp dropping to zero; after that the typing timer
        /// does nothing and only the end message is drawn.
        /// </summary>
        private bool gameOver = false;
        private bool exiting = false;

        /// <summary>
        /// True while a word is on screen and can be typed. It is cleared on a full match, a
        /// mistake, a timeout or game over, and the next typing tick then picks a new word.
        /// </summary>
        private bool running = false;
        private bool shooting = false;
        private bool attack = false;
        /// <summary>
        /// Number of redraw frames left for the attack sprite and red overlay; it is set to 4 when
        /// an attack starts, about a third of a second at 83 ms per frame.
        /// </summary>
        private int attackShown = 0;

        // Timers
        private DispatcherTimer typingTimer = new DispatcherTimer();
        private DispatcherTimer updateTimer = new DispatcherTimer();

        private int countdown = 10;     // used to determine countdown at beginning of game
        private int nextWordTime = 0;   // used to delay second between words

        private int hp = 100;
        private int hits = 0;
        private int hitsToWin = 20;

        private int iconFrame = 0;

        // Graphics positions
        private int gunX = 0;
        private int gunY = 0;

        // Helper variables
        private Random random = new Random();
        /// <summary>
        /// Characters typed for the current word, one string per character. It is cleared when a
        /// new word is chosen.
        /// </summary>
        private ArrayList charList = new ArrayList();

        private string[] words = new string[] { "Electronics", 
                                                "QRS", 
                                                "EMX",
                                                "embedded", 
                                                "Boo!", 
                                                "UART", 
                                                "RS232", 
                                                "USB", 
                                                "Michigan", 
                                                "NETMF", 
                                                "Monkey", 
                                                "Bite", 
                                                "Quickness", 
                                                "Evil", 
                                                "Micro", 
                                                "Framework", 
                                                "Piezo", 
                                                "Ethernet", 
                                                "Yummy!", 
                                                "Tainted" };

        /// <summary>
        /// Seconds allowed for each word, matched by index with words; both arrays hold 20 entries.
        /// </summary>
        private int[] wordTimes = new int[] { 4, 
                                              2, 
                                              2, 
                                              4, 
                                              2, 
                                              3, 
                                              3, 
                                              2, 
                                              4, 
                                              3, 
                                              3, 
                                              2, 
                                              4, 
                                              2, 
                                              2, 
                                              3, 
                                              2, 
                                              3, 
                                              3, 
                                              3 };

        public KeyboardWindow(Desktop window, USBH_Keyboard device)
        {
            _window = window;

            // Keyboard configuration
            gunX = (SystemMetrics.ScreenWidth - gun.Width) / 2;
            gunY = SystemMetrics.ScreenHeight - gun.Height;

            // Subscribes to the keyboard before the timers start, so typing is captured from the
            // first frame.
            SetKeyboard(device);

            // override the default UIElement
            Canvas element = new Canvas();
            element.Width = SystemMetrics.ScreenWidth;
            element.Height = SystemMetrics.ScreenHeight;
            element.TouchDown += new TouchEventHandler(OnTouchDown);
            this.Child = element;

            // start the game
            
            UpdateScreen();
            
            typingTimer.Tick += new EventHandler(OnTypingTimer);
            typingTimer.Interval = new TimeSpan(0, 0, 1);
            typingTimer.Start();

            updateTimer.Tick += new EventHandler(OnUpdateTimer);
            // 83 ms gives roughly 12 redraws per second, which is also the rate at which typed
            // characters are checked.
            updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 83);
            updateTimer.Start();
        }

        /// <summary>
        /// Each one-second tick steps the start countdown and the pause between words, and once
        /// both are zero with no word running it picks a new word on that same tick. For a word
        /// with 2 seconds, picked at tick t: tick t+1 leaves 1, tick t+2 leaves 0, and tick t+3
        /// deals damage, so the player has about three seconds.
        /// </summary>
        private void OnTypingTimer(object sender, EventArgs e)
        {
            if (exiting || gameOver) return;

            if (countdown > 0)
            {
                countdown--;
                NoiseMaker.MakeNoise("countdown");
            }
            if (nextWordTime > 0)
            {
                nextWordTime--;
                NoiseMaker.MakeNoise("countdown");
            }
            if (countdown == 0 && nextWordTime == 0 && !running)
            {
                // Random.Next() is non-negative, so the remainder is a valid index into words and
                // wordTimes.
                int i = random.Next() % words.Length;
                word = words[i];
                timeToType = wordTimes[i];
                charList.Clear();
                running = true;
            }
            else if (running && timeToType > 0)
            {
                timeToType--;
            }
            else if (running)
            {
                TakeDamage();
                running = false;
            }
        }

        private void OnUpdateTimer(object sender, EventArgs e)
        {
            if (exiting) return;

            UpdateScreen();
        }

        public override void OnRender(DrawingContext dc)
        {
            dc.DrawImage(screen, 0, 0);
        }

        public void SetKeyboard(USBH_Keyboard device)
        {
            keyboard = device;

            keyboard.CharDown += new USBH_KeyboardEventHandler(CharDown);
            keyboard.KeyDown += new USBH_KeyboardEventHandler(KeyDown);
            keyboard.KeyUp += new USBH_KeyboardEventHandler(KeyUp);
        }

        private void ClearKeyboard()
        {
            keyboard.CharDown -= new USBH_KeyboardEventHandler(CharDown);
            keyboard.KeyDown -= new USBH_KeyboardEventHandler(KeyDown);
            keyboard.KeyUp -= new USBH_KeyboardEventHandler(KeyUp);
        }
        
        /// <summary>
        /// Redraws the full frame. It also updates game state: it consumes the shooting and attack
        /// flags, detects mistakes and full matches, counts hits and can end the game. Because a
        /// match sets running to false, the same word cannot be counted again on the next frame.
        /// </summary>
        private void UpdateScreen()
        {
            screen.Clear();

            if (!gameOver)
            {
                // HitPoints
                screen.DrawText("HP: " + hp, ninaBFont, Colors.White, 5, SystemMetrics.ScreenHeight - 20);

                // Bad guy
                int x = (SystemMetrics.ScreenWidth - 140) / 2;
                int y = (SystemMetrics.ScreenHeight - fezEvil.Height) / 2;
                y += 20; // for border drawing

                // shoot output at something
                if (shooting)
                {
                    NoiseMaker.MakeNoise("shot01");

                    // shooting is cleared after one frame, so each correct keystroke shows the hit
                    // sprite and muzzle flash for a single redraw.
                    shooting = false;
                    screen.DrawImage(x, y, fezEvil, 140, 0, 140, fezEvil.Height);
                    screen.DrawImage(gunX, gunY - 20, gunFire, 0, 0, gunFire.Width, gunFire.Height);
                }
                else
                {
                    // monster attacks player
                    if (attack || attackShown > 0)
                    {
                        if (attack)
                        {
                            NoiseMaker.MakeNoise("attack01");
                            attack = false;
                            // The attack frame shows on this redraw and the next four, with
                            // attackShown counting down from 4.
                            attackShown = 4;
                        }
                        else if (attackShown > 0) attackShown--;
                        screen.DrawImage(x, y, fezEvil, 280, 0, 140, fezEvil.Height);
                    }
                    else
                    {
                        screen.DrawImage(x, y, fezEvil, 0, 0, 140, fezEvil.Height);
                    }
                }

                // the gun
                screen.DrawImage(gunX, gunY, gun, 0, 0, gun.Width, gun.Height);

                // where are we?
                if (countdown > 0)
                {
                    screen.DrawText("Game starts in " + countdown, ninaBFont, Colors.Red, 5, 80);
                }
                else if (nextWordTime > 0)
                {
                    // Shows one more than the counter, so a one-second pause reads as 1 before the
                    // word appears.
                    screen.DrawText("Next word in " + (nextWordTime + 1), ninaBFont, Colors.Orange, 5, 80);
                }
                else if (running)
                {
                    // Draw out what we need to type
                    screen.DrawText(word, segoeFont, Colors.White, 5, SystemMetrics.ScreenHeight - 75);

                    // Get a string of what we've gotten right so far
                    string correct = string.Empty;
                    // Compares each typed character with the word at the same position. The first
                    // wrong one discards the word, costs HP and schedules the next word after a
                    // one-second pause.
                    for (int i = 0; i < charList.Count; i++)
                    {
                        if ((string)charList[i] == word.Substring(i, 1))
                        {
                            correct += charList[i];
                        }
                        else  // we made a mistake
                        {
                            correct = string.Empty;
                            TakeDamage();
                            running = false;
                            nextWordTime = 1; // wait one second for next word
                            break;
                        }
                    }
                    // display what we've gotten right, also check for a win
                    if (correct.Length > 0 )
                    {
                        screen.DrawText(correct, segoeFont, Colors.Yellow, 5, SystemMetrics.ScreenHeight - 75);

                        // A full match counts a hit; reaching hitsToWin ends the game as a win.
                        if (correct == word)
                        {
                            NoiseMaker.MakeNoise("hit01");
                            running = false;
                            hits++;
                            if (hits >= hitsToWin)
                            {
                                gameOver = true;
                                won = true;
                            }
                        }
                    }
                    // how much time is left
                    screen.DrawText("Time Left: " + timeToType, ninaBFont, Colors.Blue, 5, SystemMetrics.ScreenHeight - 50);
                }
            }
            else
            {
                if(won) screen.DrawText("YOU WON", ninaBFont, Colors.Yellow, 115, (SystemMetrics.ScreenHeight - ninaBFont.Height) / 2);
                else screen.DrawText("GAME OVER", ninaBFont, Colors.Red, 115, (SystemMetrics.ScreenHeight - ninaBFont.Height) / 2);
            }

            // Demo info
            screen.DrawText("Keyboard Demo", ninaBFont, Colors.Yellow, 45, 5);
            screen.DrawText("Touch the screen or press select to exit.", smallFont, Colors.White, 45, 20);
            screen.DrawText("Type the words as they appear to land a hit.", smallFont, Colors.White, 45, 30);
            screen.DrawText("Get " + hitsToWin + " hits to stop the evil FEZ monkey!", smallFont, Colors.White, 45, 40);

            // Draw the icon
            screen.DrawImage(0, 0, icon, iconFrame * 35, 0, 35, 33);

            // Draw hits
            screen.DrawText("Hits: " + hits, ninaBFont, Colors.Orange, gunX + 120, SystemMetrics.ScreenHeight - 20);

            // While the attack is shown, a red rectangle over the whole screen is drawn at partial
            // opacity so the scene stays visible.
            if ((attack || attackShown > 0) && !gameOver)
                screen.DrawRectangle(Colors.Red,   // pen
                    0,                             // penThickness
                    0,                             // Left X
                    0,                             // Top Y
                    SystemMetrics.ScreenWidth,        // Width
                    SystemMetrics.ScreenHeight,       // Height
                    0,                             // corner radius, Left X
                    0,                             // corner radius, Top Y
                    Colors.Red,                    // Start color
                    0,                             // Left X
                    0,                             // Top Y
                    Colors.Red,                    // End color
                    0,                             // Left X
                    SystemMetrics.ScreenHeight,       // Bottom Y
                    100                            // Opacity (Bright reds are hurtful)
                );

            // Pushes the finished frame to the display.
            screen.Flush();
        }

        /// <summary>
        /// Does nothing once hp is zero. Otherwise it removes 5 to 24 points (remainder 0..19 plus
        /// 5), clamps hp at zero, and at zero ends the game and clears any pending shot and input.
        /// </summary>
        private void TakeDamage()
        {
            if (hp > 0)
            {
                attack = true;

                int damage = random.Next() % 20 + 5;
                hp -= damage;

                if (hp < 0) hp = 0;
                if (hp == 0)
                {
                    gameOver = true;
                    running = false;
                    shooting = false;
                    charList.Clear();
                }
            }
        }

        /// <summary>
        /// Space selects icon frame 2, any other key frame 1, and KeyUp returns to frame 0.
        /// </summary>
        private void KeyDown(USBH_Keyboard sender, USBH_KeyboardEventArgs e)
        {
            if (e.Key == USBH_Key.Space)
            {
                iconFrame = 2;
            }
            else
            {
                iconFrame = 1;
            }
        }

        private void KeyUp(USBH_Keyboard sender, USBH_KeyboardEventArgs e)
        {
            iconFrame = 0;
        }

        private void CharDown(USBH_Keyboard sender, USBH_KeyboardEventArgs e)
        {
            // Ignores newline, tab, escape (27) and backspace (8), so these never count as typed
            // characters and cannot be used to correct a mistake.
            if (e.KeyAscii != '\n' && e.KeyAscii != '\t' && e.KeyAscii != 27 && e.KeyAscii != 8)
            {
                // word is null until the first word is chosen; the length check stops input once
                // the word is complete.
                if (word != null && charList.Count < word.Length)
                {
                    charList.Add(e.KeyAscii.ToString());
                    // A correct character sets shooting, which the next redraw turns into a hit
                    // animation and sound. A wrong one is left for UpdateScreen to punish.
                    if ((string)charList[charList.Count - 1] == word.Substring(charList.Count - 1, 1)) shooting = true;
                }
            }
        }

        private void OnTouchDown(object sender, TouchEventArgs e)
        {
            Exit();
        }

        protected override void OnButtonDown(ButtonEventArgs e)
        {
            if (e.Button == Button.VK_SELECT)
                Exit();
        }

        /// <summary>
        /// exiting is set first so that a timer tick already queued returns without drawing; the
        /// keyboard handlers are then removed so that later keystrokes no longer reach this window.
        /// </summary>
        public override void Exit()
        {
            exiting = true;

            typingTimer.Stop();
            updateTimer.Stop();
            screen.Clear();

            ClearKeyboard();

            _window.SetFocus();

            Close();
        }
    }
}

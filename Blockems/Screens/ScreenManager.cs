/*
 * Keeps the screen stack and drives it each frame. The mouse and Escape are turned into touches
 * and a one-frame back press. Screens then update from top to bottom: only the topmost screen that
 * is on or coming on gets input, and every screen under a non-popup is told it is covered. Exited
 * screens are removed after the pass, and Draw paints the visible screens from bottom to top.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Blockems.Screens
{
    /// <summary>
    /// Updates and draws the stack of screens. On the desktop the left mouse button stands in for
    /// a finger on the touch screen, and Escape for Back.
    /// </summary>
    class ScreenManager
    {
        public SpriteBatch SpriteBatch;
        public Game Game;
        public List<GameScreen> Screens = new List<GameScreen>();
        public TouchCollection Touches;
        public bool BackPressed;
        bool mouseWasDown, backWasDown;

        public ScreenManager(Game game, ContentManager content)
        {
            Game = game;
            // Globals.Load reads Content, so it needs this manager built first.
            Globals.Content = content;
        }

        public void AddScreen(GameScreen screen)
        {
            screen.LoadContent();
            Screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            screen.UnloadContent();
            Screens.Remove(screen);
        }

        public void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed, back = Keyboard.GetState().IsKeyDown(Keys.Escape);
            // The mouse becomes touch 0: Pressed on the frame the button goes down, Moved while it
            // is held, and Released for the single frame after it goes up.
            TouchLocationState state = down ? (mouseWasDown ? TouchLocationState.Moved : TouchLocationState.Pressed) : TouchLocationState.Released;
            Touches = new TouchCollection(down || mouseWasDown ? new[] { new TouchLocation(0, state, new Vector2(mouse.X, mouse.Y)) } : new TouchLocation[0]);
            // Back is true only on the frame Escape goes down, not while it is held.
            BackPressed = back && !backWasDown;
            mouseWasDown = down;
            backWasDown = back;

            bool otherScreenHasFocus = false, coveredByOtherScreen = false;
            // Iterating a copy lets screens add or remove screens during their update without
            // breaking the loop.
            GameScreen[] screens = Screens.ToArray();
            for (int i = screens.Length - 1; i >= 0; i--)
            {
                screens[i].Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                // Hidden, exiting and exited screens pass neither focus nor cover to the screens
                // below them.
                if (screens[i].State != ScreenState.TransitionOn && screens[i].State != ScreenState.Active)
                    continue;
                if (!otherScreenHasFocus)
                    screens[i].HandleInput();
                otherScreenHasFocus = true;
                // A popup leaves the screens below it uncovered, though they still lose input.
                coveredByOtherScreen |= !screens[i].IsPopup;
            }
            foreach (GameScreen screen in Screens.FindAll(screen => screen.State == ScreenState.Exited))
                RemoveScreen(screen);
        }

        public void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in Screens)
                if (screen.State != ScreenState.Hidden)
                    screen.Draw(gameTime);
        }

        /// <summary>
        /// A touch counts only in the frame it went down, so a held press taps once.
        /// </summary>
        public bool Tapped(Rectangle area)
        {
            foreach (TouchLocation touch in Touches)
                if (touch.State == TouchLocationState.Pressed && area.Contains(touch.Position))
                    return true;
            return false;
        }
    }
}

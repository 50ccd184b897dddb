/*
 * Base for the screens in the manager's stack. Each frame, Update moves TransitionPosition toward
 * 1 while the screen is exiting or covered, and toward 0 otherwise, then sets State from where it
 * lands. ExitScreen only flags the screen; the screen reaches Exited after its off transition
 * completes, and the manager then removes it.
 */
using System;
using Microsoft.Xna.Framework;

namespace Blockems.Screens
{
    /// <summary>
    /// A layer of the game. Its transition position runs from 1 (off) to 0 (on).
    /// </summary>
    abstract class GameScreen
    {
        public ScreenState State = ScreenState.TransitionOn;
        public TimeSpan TransitionOnTime = TimeSpan.FromSeconds(0.5), TransitionOffTime = TimeSpan.FromSeconds(0.5);
        public float TransitionPosition = 1;
        public bool IsPopup, IsExiting;
        public ScreenManager ScreenManager;

        public float TransitionAlpha { get { return 1 - TransitionPosition; } }

        protected GameScreen(ScreenManager screenManager)
        {
            ScreenManager = screenManager;
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            bool off = IsExiting || coveredByOtherScreen;
            TimeSpan time = off ? TransitionOffTime : TransitionOnTime;
            // The step is the frame time over the transition time. A 16 ms frame with a 0.5 s
            // transition moves the position by 0.032, so a full transition takes 32 frames.
            float delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            TransitionPosition = MathHelper.Clamp(TransitionPosition + (off ? delta : -delta), 0, 1);
            // A fully off screen becomes Exited only if it was exiting; a screen that is merely
            // covered becomes Hidden and can come back on.
            if (off)
                State = TransitionPosition < 1 ? ScreenState.TransitionOff : IsExiting ? ScreenState.Exited : ScreenState.Hidden;
            else
                State = TransitionPosition > 0 ? ScreenState.TransitionOn : ScreenState.Active;
        }

        public virtual void HandleInput() { }

        public virtual void Draw(GameTime gameTime) { }

        public void ExitScreen()
        {
            IsExiting = true;
        }
    }
}

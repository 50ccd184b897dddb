/*
 * Switches screens. Load flags every current screen to exit and adds a loading screen, which waits
 * until it is fully on and is the only screen left. Draw detects that moment, and then Update
 * removes the loading screen and adds the new screens. A slow load shows a loading message
 * meanwhile, and a fast one draws nothing.
 */
using BlockemsData;
using Microsoft.Xna.Framework;

namespace Blockems.Screens
{
    /// <summary>
    /// Sends every screen off. Once drawn alone, it adds the screens to load and leaves.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        bool loadingIsSlow, otherScreensAreGone;
        GameScreen[] screensToLoad;

        LoadingScreen(ScreenManager screenManager, bool loadingIsSlow, GameScreen[] screensToLoad)
            : base(screenManager)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;
        }

        /// <summary>
        /// The caller builds the new screens before this runs, so their constructors run while the
        /// old screens are still present.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.Screens)
                screen.ExitScreen();
            screenManager.AddScreen(new LoadingScreen(screenManager, loadingIsSlow, screensToLoad));
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (!otherScreensAreGone)
                return;
            // This screen is removed first, so the screens to load end up as the whole stack.
            ScreenManager.RemoveScreen(this);
            foreach (GameScreen screen in screensToLoad)
                ScreenManager.AddScreen(screen);
        }

        public override void Draw(GameTime gameTime)
        {
            // This is set in Draw, so the switch happens in the Update after a frame in which this
            // screen was drawn fully on and alone.
            otherScreensAreGone = State == ScreenState.Active && ScreenManager.Screens.Count == 1;
            if (!loadingIsSlow)
                return;
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.DrawString(DataStore.Fonts["Arial"], "Loading...", new Vector2(340, 220), Color.White);
            ScreenManager.SpriteBatch.End();
        }
    }
}

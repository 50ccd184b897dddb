/*
 * Asks whether to play the game's own music. Tapping Yes stops the media player and turns sound
 * on, tapping No turns sound off, and either answer moves on to the menu. The choice is not saved
 * here.
 */
using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Blockems.Screens
{
    /// <summary>
    /// Yes stops the user's music and turns sound on, No turns sound off.
    /// </summary>
    class MusicPromptScreen : GameScreen
    {
        static readonly Rectangle Yes = new Rectangle(200, 300, 160, 80), No = new Rectangle(440, 300, 160, 80);

        public MusicPromptScreen(ScreenManager screenManager)
            : base(screenManager)
        {
        }

        public override void HandleInput()
        {
            bool yes = ScreenManager.Tapped(Yes);
            // Any other tap, or none, leaves the prompt open.
            if (!yes && !ScreenManager.Tapped(No))
                return;
            if (yes)
                MediaPlayer.Stop();
            Globals.SoundOn = yes;
            LoadingScreen.Load(ScreenManager, false, new MenuScreen(ScreenManager));
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(DataStore.Textures["Prompt"], Globals.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            spriteBatch.DrawString(DataStore.Fonts["Arial"], "Yes", Yes.Location.ToVector2(), Color.White);
            spriteBatch.DrawString(DataStore.Fonts["Arial"], "No", No.Location.ToVector2(), Color.White);
            spriteBatch.End();
        }
    }
}

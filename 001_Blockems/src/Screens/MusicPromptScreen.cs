using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace Blockems.Screens
{
    /// <summary>
    /// Yes stops the user's music and turns the game's sound on. No keeps the user's music and
    /// turns it off. Either goes on to the menu.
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
            if (!yes && !ScreenManager.Tapped(No))
                return;
            if (yes)
                MediaPlayer.Stop();
            Globals.SoundOn = yes;
            LoadingScreen.Load(ScreenManager, false, new MenuScreen(ScreenManager));
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(DataStore.Textures["Prompt"], Globals.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.DrawString(DataStore.Fonts["Arial"], "Yes", Yes.Location.ToVector2(), Color.White);
            ScreenManager.SpriteBatch.DrawString(DataStore.Fonts["Arial"], "No", No.Location.ToVector2(), Color.White);
            ScreenManager.SpriteBatch.End();
        }
    }
}

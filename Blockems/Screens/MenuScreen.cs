/*
 * Level select and sound switch. Tiles for levels 1 to 24 are laid out in a grid. Only the tiles
 * up to UnlockedLevel respond to taps, and each starts its level through a slow load. The sound
 * toggle flips and saves the setting, and Back exits the game. Everything fades with the
 * transition.
 */
using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Blockems.Screens
{
    /// <summary>
    /// The 24 levels, locked above the highest unlocked one, and the sound toggle.
    /// </summary>
    class MenuScreen : GameScreen
    {
        public static readonly Rectangle SoundToggle = new Rectangle(720, 16, 64, 64);

        public MenuScreen(ScreenManager screenManager)
            : base(screenManager)
        {
        }

        public static Rectangle Tile(int level)
        {
            // Six tiles per row, 100 pixels apart: level 1 is at (100, 60), level 6 at (600, 60),
            // level 7 starts the next row at (100, 160), and level 24 ends at (600, 360).
            return new Rectangle(100 + (level - 1) % 6 * 100, 60 + (level - 1) / 6 * 100, 80, 80);
        }

        public override void HandleInput()
        {
            if (ScreenManager.BackPressed)
                ScreenManager.Game.Exit();
            // Locked tiles are not checked, so tapping them does nothing.
            for (int level = 1; level <= Globals.UnlockedLevel; level++)
                if (ScreenManager.Tapped(Tile(level)))
                    LoadingScreen.Load(ScreenManager, true, new GameplayScreen(ScreenManager, level));
            if (!ScreenManager.Tapped(SoundToggle))
                return;
            // The new setting is saved at once, and Globals.UpdateSounds stops or restarts the
            // music from it.
            Globals.SoundOn = !Globals.SoundOn;
            Globals.Save();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = DataStore.Fonts["Arial"];
            Color color = Color.White * TransitionAlpha;
            spriteBatch.Begin();
            spriteBatch.Draw(DataStore.Textures["Background"], Globals.GraphicsDevice.Viewport.Bounds, color);
            for (int level = 1; level <= 24; level++)
            {
                Rectangle tile = Tile(level);
                spriteBatch.Draw(DataStore.Textures[level > Globals.UnlockedLevel ? "Lock" : "LevelSelection"], tile, color);
                spriteBatch.DrawString(font, level.ToString(), tile.Center.ToVector2() - font.MeasureString(level.ToString()) / 2, Color.Black * TransitionAlpha);
            }
            // The toggle is a gray square from the blank texture, overlaid with the SoundOff image
            // while sound is off.
            spriteBatch.Draw(DataStore.EmptyTexture, SoundToggle, Color.Gray * TransitionAlpha);
            if (!Globals.SoundOn)
                spriteBatch.Draw(DataStore.Textures["SoundOff"], SoundToggle, color);
            spriteBatch.End();
        }
    }
}

/*
 * Game-level tests run their bodies through TestGame.Run on the game's own thread. They set
 * Globals, show a screen, hand it a touch with TestGame.Tap and HandleInput, then advance frames
 * before checking the screen stack. A saved setting is checked by overwriting it in memory and
 * then calling Globals.Load, so the asserted value can only come from what was stored. The Pad
 * test needs no game: it feeds hand-built touch collections straight to Update.
 */
using System.Linq;
using Blockems.Screens;
using BlockemsData;
using Microsoft.Xna.Framework;
using Xunit;
using static Microsoft.Xna.Framework.Input.Touch.TouchLocationState;

namespace Blockems.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartFillsEveryRegistryAndShowsTheMenu()
        {
            TestGame.Run(() =>
            {
                // Registry sizes in the order Animations, Fonts, Maps, GameObjects, Textures,
                // Sounds.
                Assert.Equal(new[] { 5, 1, 24, 3, 25, 5 }, new[] { DataStore.Animations.Count, DataStore.Fonts.Count, DataStore.Maps.Count, DataStore.GameObjects.Count, DataStore.Textures.Count, DataStore.Sounds.Count });
                Assert.Empty(DataStore.GameObjects["Player"].Children);
                Assert.IsType<MenuScreen>(TestGame.Screens.Screens.Last());
            });
        }

        [Fact]
        public void TapsOnTheSoundToggleSwitchSoundAndSaveIt()
        {
            TestGame.Run(() =>
            {
                Globals.SoundOn = true;
                MenuScreen menu = TestGame.Show(new MenuScreen(TestGame.Screens));
                TestGame.Tap(MenuScreen.SoundToggle.Center);
                menu.HandleInput();
                // Reset before Load, so a false afterwards must come from the saved value.
                Globals.SoundOn = true;
                Globals.Load();
                Assert.False(Globals.SoundOn);
                // A second HandleInput with no new Tap is expected to switch sound back on.
                menu.HandleInput();
                Assert.True(Globals.SoundOn);
            });
        }

        [Fact]
        public void ATapOnAnUnlockedLevelLoadsItInPlaceOfTheMenu()
        {
            TestGame.Run(() =>
            {
                Globals.UnlockedLevel = 1;
                MenuScreen menu = TestGame.Show(new MenuScreen(TestGame.Screens));
                // Tile 2 lies beyond UnlockedLevel 1, so this tap must leave the lone menu in
                // place.
                TestGame.Tap(MenuScreen.Tile(2).Center);
                menu.HandleInput();
                Assert.Single(TestGame.Screens.Screens);
                TestGame.Tap(MenuScreen.Tile(1).Center);
                menu.HandleInput();
                // These are the same 45 frames that Show waits after LoadingScreen.Load.
                TestGame.Frames(45);
                Assert.Equal(1, Assert.IsType<GameplayScreen>(Assert.Single(TestGame.Screens.Screens)).Number);
            });
        }

        [Fact]
        public void WinningMap1UnlocksTheNextLevelAndSavesIt()
        {
            TestGame.Run(() =>
            {
                Globals.UnlockedLevel = 1;
                GameplayScreen gameplay = TestGame.Show(new GameplayScreen(TestGame.Screens, 1));
                gameplay.Level.Walk(new Point(-1, 0));
                gameplay.Level.Push();
                gameplay.Level.Walk(new Point(-1, 0));
                TestGame.Tap(new Point(90, 440));
                gameplay.HandleInput();
                TestGame.Frames(90);
                // Same reset-then-Load check as the sound test: only the saved value can make this
                // 2.
                Globals.UnlockedLevel = 1;
                Globals.Load();
                Assert.Equal(2, Globals.UnlockedLevel);
                Assert.IsType<MenuScreen>(TestGame.Screens.Screens.Last());
            });
        }

        [Fact]
        public void ADragPadFollowsItsTouchAndAPressPadReportsATapOnce()
        {
            // Trace: the drag pad is centred at (100,100), and a touch at (130,100) is 30 pixels
            // right and gives 0.5. A touch 200 pixels up gives (0,-1), not (0,-2), so the
            // direction is expected to stop at length 1.
            Pad drag = new Pad { Type = PadType.Drag, Center = new Vector2(100, 100) }, press = new Pad { Type = PadType.Press, Center = new Vector2(300, 100) };
            drag.Update(TestGame.Touch(Pressed, new Point(130, 100)));
            Assert.Equal(new Vector2(0.5f, 0), drag.Direction);
            drag.Update(TestGame.Touch(Moved, new Point(100, -100)));
            Assert.Equal(new Vector2(0, -1), drag.Direction);
            drag.Update(TestGame.Touch(Released, new Point(100, -100)));
            Assert.Equal(Vector2.Zero, drag.Direction);
            // The press pad reports true only for the Pressed touch; a Moved touch on the same
            // spot reads false.
            press.Update(TestGame.Touch(Pressed, new Point(300, 120)));
            Assert.True(press.Pressed);
            press.Update(TestGame.Touch(Moved, new Point(300, 120)));
            Assert.False(press.Pressed);
        }
    }
}

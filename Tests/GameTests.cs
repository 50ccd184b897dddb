using System.Linq;
using Blockems.Screens;
using BlockemsData;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Blockems.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartFillsEveryRegistryAndShowsTheMenu()
        {
            TestGame.Run(() =>
            {
                Assert.Equal(new[] { 5, 1, 24, 3, 25, 5 }, new[] { DataStore.Animations.Count, DataStore.Fonts.Count, DataStore.Maps.Count, DataStore.GameObjects.Count, DataStore.Textures.Count, DataStore.Sounds.Count });
                Assert.IsType<MenuScreen>(TestGame.Screens.Screens.Last());
            });
        }

        [Fact]
        public void SaveThenLoadGivesBackTheProgress()
        {
            TestGame.Run(() =>
            {
                Globals.UnlockedLevel = 7;
                Globals.SoundOn = false;
                Globals.Save();
                Globals.UnlockedLevel = 1;
                Globals.SoundOn = true;
                Globals.Load();
                Assert.Equal(7, Globals.UnlockedLevel);
                Assert.False(Globals.SoundOn);
            });
        }

        [Fact]
        public void LoadingScreenReplacesTheScreensItFound()
        {
            TestGame.Run(() =>
            {
                MenuScreen menu = new MenuScreen(TestGame.Screens);
                LoadingScreen.Load(TestGame.Screens, true, menu);
                TestGame.Frames(45);
                Assert.Equal(new GameScreen[] { menu }, TestGame.Screens.Screens);
            });
        }

        [Fact]
        public void TapOnTheSoundToggleSwitchesSound()
        {
            TestGame.Run(() =>
            {
                Globals.SoundOn = true;
                GameScreen menu = TestGame.Screens.Screens.Last();
                TestGame.Screens.Touches = TestGame.Touch(TouchLocationState.Pressed, MenuScreen.SoundToggle.Center);
                menu.HandleInput();
                Assert.False(Globals.SoundOn);
                menu.HandleInput();
                Assert.True(Globals.SoundOn);
            });
        }
    }
}

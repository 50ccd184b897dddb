/*
 * A static constructor starts one background thread that builds Game1, runs 30 frames, then
 * executes queued steps in order, so every game call happens on that thread. Run queues a test
 * body and blocks until it ends, and a thrown exception reaches the test through Wait. Test
 * parallelization is off because all tests share this one game.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Blockems.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Blockems.Tests
{
    /// <summary>
    /// Runs one Game1 and the tests' steps on the thread of its graphics device.
    /// </summary>
    static class TestGame
    {
        static readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();
        static Game1 game;

        public static ScreenManager Screens
        {
            // Game1 keeps its screen manager in a private field, which is read here by reflection.
            get { return (ScreenManager)typeof(Game1).GetField("screenManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game); }
        }

        static TestGame()
        {
            new Thread(() =>
            {
                game = new Game1();
                Frames(30);
                foreach (Action step in steps.GetConsumingEnumerable())
                    step();
            }) { IsBackground = true }.Start();
        }

        public static void Run(Action action)
        {
            Task task = new Task(action);
            steps.Add(task.RunSynchronously);
            task.Wait();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }

        public static T Show<T>(T screen) where T : GameScreen
        {
            LoadingScreen.Load(Screens, false, screen);
            Frames(45);
            return screen;
        }

        public static TouchCollection Touch(TouchLocationState state, Point at)
        {
            return new TouchCollection(new[] { new TouchLocation(0, state, at.ToVector2()) });
        }

        public static void Tap(Point at)
        {
            // This only sets the touches; the screen reads them on its next HandleInput.
            Screens.Touches = Touch(TouchLocationState.Pressed, at);
        }
    }
}

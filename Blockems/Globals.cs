/*
 * Holds the game-wide graphics device, content manager, unlocked level and sound setting, and
 * keeps the last two in a two-line text file in isolated storage. Load must run after Content and
 * GraphicsDevice are set, because it loads the data store from them before it reads progress. Save
 * rewrites the whole file each time. UpdateSounds restarts the looping music whenever sound is on
 * and the game has the media player, and stops it otherwise.
 */
using System.IO;
using System.IO.IsolatedStorage;
using BlockemsData;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Blockems
{
    /// <summary>
    /// The device, the content, the saved progress and the sound, shared by the whole game.
    /// </summary>
    static class Globals
    {
        const string ProgressFile = "progress.txt";
        public static GraphicsDevice GraphicsDevice;
        public static ContentManager Content;
        /// <summary>
        /// These defaults of level 1 and sound on stay in place when no progress file exists yet.
        /// </summary>
        public static int UnlockedLevel = 1;
        public static bool SoundOn = true;
        static SoundEffectInstance music;

        public static void Load()
        {
            DataStore.Load(Content, GraphicsDevice);
            using IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            if (!store.FileExists(ProgressFile))
                return;
            using StreamReader reader = new StreamReader(store.OpenFile(ProgressFile, FileMode.Open));
            // The level is on the first line and the sound flag on the second, the same order Save
            // writes them in.
            UnlockedLevel = int.Parse(reader.ReadLine());
            SoundOn = bool.Parse(reader.ReadLine());
        }

        public static void Save()
        {
            using IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            using StreamWriter writer = new StreamWriter(store.CreateFile(ProgressFile));
            writer.WriteLine(UnlockedLevel);
            writer.WriteLine(SoundOn);
        }

        /// <summary>
        /// Music loops as the one music instance, and an effect plays once.
        /// </summary>
        public static void PlaySound(string name, SoundType type)
        {
            if (!SoundOn)
                return;
            if (type == SoundType.Effect)
            {
                DataStore.Sounds[name].Play();
                return;
            }
            // Only one music instance is kept, so the previous one is disposed before a new
            // looping one replaces it.
            music?.Dispose();
            music = DataStore.Sounds[name].CreateInstance();
            music.IsLooped = true;
            music.Play();
        }

        public static void UpdateSounds()
        {
            if (SoundOn && MediaPlayer.GameHasControl)
            {
                // A stopped instance counts as absent, so music stopped while sound was off starts
                // again once sound is back on.
                if (music == null || music.State == SoundState.Stopped)
                    PlaySound("Music", SoundType.Music);
            }
            else
                music?.Stop();
        }
    }
}

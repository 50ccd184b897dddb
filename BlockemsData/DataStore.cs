/*
 * Loads the game's assets once into static dictionaries that the rest of the program reads by
 * name: animations, fonts, level maps, models, textures and sounds. Load must run before any
 * dictionary is used, because each one stays null until then. Each loader pairs a short lookup key
 * with a content path, so a key and its file name can differ. After the first call, Load returns
 * at once, so assets and dictionaries are built only once.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace BlockemsData
{
    public class DataStore
    {
        /// <summary>
        /// Guards Load so that later calls neither rebuild the dictionaries nor load the assets
        /// again.
        /// </summary>
        public static bool Loaded = false;
        public static Texture2D EmptyTexture;
        public static Dictionary<string, AnimationData> Animations;
        public static Dictionary<string, SpriteFont> Fonts;
        public static Dictionary<string, MapData> Maps;
        public static Dictionary<string, GameObjectData> GameObjects;
        public static Dictionary<string, Texture2D> Textures;
        public static Dictionary<string, SoundEffect> Sounds;

        public static void Load(ContentManager content, GraphicsDevice graphicsDevice)
        {
            // The flag is set before any asset loads, so if a load throws, later calls still
            // return here at once.
            if (Loaded) return;
            Loaded = true;
            // Every dictionary is created before any loader runs, because each loader adds
            // straight into its own dictionary.
            Animations = new Dictionary<string, AnimationData>();
            Fonts = new Dictionary<string, SpriteFont>();
            Maps = new Dictionary<string, MapData>();
            GameObjects = new Dictionary<string, GameObjectData>();
            Textures = new Dictionary<string, Texture2D>();
            Sounds = new Dictionary<string, SoundEffect>();

            // Each loader uses Dictionary.Add, which throws if the same key is listed twice.
            LoadAnimations(content);
            LoadFonts(content);
            LoadMaps(content);
            LoadModels(content);
            LoadTextures(content);
            LoadSounds(content);
        }

        private static void LoadAnimations(ContentManager content)
        {
            Animations.Add("character_walk_1", content.Load<AnimationData>("Animations/character_1"));
            Animations.Add("player_attack", content.Load<AnimationData>("Animations/player_attack"));
            Animations.Add("block_grow", content.Load<AnimationData>("Animations/block_grow"));
            Animations.Add("block_grow2", content.Load<AnimationData>("Animations/block_grow2"));
            Animations.Add("player_win", content.Load<AnimationData>("Animations/player_win"));
        }
        private static void LoadFonts(ContentManager content)
        {
            Fonts.Add("Arial", content.Load<SpriteFont>("Fonts/Arial"));
        }
        private static void LoadMaps(ContentManager content)
        {
            // Keys and paths share the loop number: i from 1 to 24 gives Map1 with Maps/Map1 up to
            // Map24 with Maps/Map24. MapData.Load reads a .map text file under the content root
            // rather than a compiled asset.
            for (int i = 1; i <= 24; i++)
                Maps.Add("Map" + i, MapData.Load(content, "Maps/Map" + i));
        }
        private static void LoadModels(ContentManager content)
        {
            // Each GameObjectData loads its model when constructed; no child transform data is
            // added here.
            GameObjects.Add("Player", new GameObjectData(content, "Models/model"));
            GameObjects.Add("Rainbow", new GameObjectData(content, "Models/rainbow"));
            GameObjects.Add("BlockBase", new GameObjectData(content, "Models/block_base"));
        }
        private static void LoadTextures(ContentManager content)
        {
            // Code that looks up a texture uses the key on the left, for example pad_blue_i for
            // the asset Pads/blue_center.
            Textures.Add("pad_blue_i", content.Load<Texture2D>("Pads/blue_center"));
            Textures.Add("pad_blue_o", content.Load<Texture2D>("Pads/blue_outer"));
            Textures.Add("pad_directional_i", content.Load<Texture2D>("Pads/directional_inner"));
            Textures.Add("pad_directional_o", content.Load<Texture2D>("Pads/directional_outer"));
            Textures.Add("push_pad", content.Load<Texture2D>("Pads/push_pad"));

            Textures.Add("LeftArrow", content.Load<Texture2D>("Textures/left_arrow"));
            Textures.Add("RightArrow", content.Load<Texture2D>("Textures/right_arrow"));
            Textures.Add("UpArrow", content.Load<Texture2D>("Textures/up_arrow"));
            Textures.Add("DownArrow", content.Load<Texture2D>("Textures/down_arrow"));
            Textures.Add("Move2", content.Load<Texture2D>("Textures/move_2"));
            Textures.Add("Move3", content.Load<Texture2D>("Textures/move_3"));
            Textures.Add("Move5", content.Load<Texture2D>("Textures/move_5"));
            Textures.Add("BasicBlock", content.Load<Texture2D>("Textures/basic_block"));
            Textures.Add("Rainbow", content.Load<Texture2D>("Textures/rainbow"));
            Textures.Add("Rainbow2", content.Load<Texture2D>("Textures/rainbow2"));
            Textures.Add("LevelSelection", content.Load<Texture2D>("Textures/level_selection2"));
            Textures.Add("Prompt", content.Load<Texture2D>("Textures/prompt"));
            Textures.Add("SoundOff", content.Load<Texture2D>("Textures/sound_off"));
            Textures.Add("TriggerOn", content.Load<Texture2D>("Textures/trigger_green"));
            Textures.Add("TriggerOff", content.Load<Texture2D>("Textures/trigger_red"));
            Textures.Add("Lock", content.Load<Texture2D>("Textures/lock"));
            // This texture is loaded from the Models folder rather than Textures.
            Textures.Add("Cloud", content.Load<Texture2D>("Models/cloud"));
            Textures.Add("Background", content.Load<Texture2D>("Textures/background"));
            Textures.Add("Menu", content.Load<Texture2D>("Textures/menu"));
            Textures.Add("Restart", content.Load<Texture2D>("Textures/restart"));
        }
        private static void LoadSounds(ContentManager content)
        {
            // The music track is loaded as a SoundEffect, the same way as the short effects below.
            Sounds.Add("Music", content.Load<SoundEffect>("Audio/Fluffing a Duck"));

            Sounds.Add("Push", content.Load<SoundEffect>("Audio/push"));
            Sounds.Add("Rainbow", content.Load<SoundEffect>("Audio/rainbow"));
            Sounds.Add("Win", content.Load<SoundEffect>("Audio/win"));
            Sounds.Add("BrickHit", content.Load<SoundEffect>("Audio/brick hit"));
        }
    }
}

/*
 * Runs one level. Input from the direction and push pads is applied to a Level, and each walk or
 * push starts a player animation that must finish before the next move is accepted. Blocks that
 * turn Rainbow during a push get their own grow animation, kept per block and applied when they
 * are drawn. Once the level is won and the win animation has finished, the next level is unlocked
 * and saved, and the menu is loaded. Drawing puts a 2D background under the 3D models, with the
 * pads, buttons and level name on top.
 */
using System;
using System.Collections.Generic;
using BlockemsData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Blockems.Screens
{
    /// <summary>
    /// Plays a level through its pads. A win unlocks the next level and goes back to the menu.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        static readonly Rectangle MenuButton = new Rectangle(16, 16, 64, 64), RestartButton = new Rectangle(720, 16, 64, 64);
        public int Number;
        public Level Level;
        MapData map;
        Pad directionPad = new Pad { Type = PadType.Drag, Center = new Vector2(90, 390), Outer = DataStore.Textures["pad_directional_o"], Inner = DataStore.Textures["pad_directional_i"] };
        Pad pushPad = new Pad { Type = PadType.Press, Center = new Vector2(710, 390), Outer = DataStore.Textures["push_pad"] };
        Animation player = new Animation(DataStore.Animations["character_walk_1"]);
        Dictionary<Block, Animation> growing = new Dictionary<Block, Animation>();
        /// <summary>
        /// The 800 by 480 aspect ratio matches the layout used for the pads and buttons.
        /// </summary>
        Matrix view, projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, 800 / 480f, 0.1f, 100);

        public GameplayScreen(ScreenManager screenManager, int number)
            : base(screenManager)
        {
            Number = number;
            // Level number n reads the map named "Map" followed by n from the data store.
            map = DataStore.Maps["Map" + number];
            Level = new Level(map);
            // The camera sits 6 units above and 5 units behind the map's position, looking at it.
            view = Matrix.CreateLookAt(map.Pos + new Vector3(0, 6, 5), map.Pos, Vector3.Up);
        }

        static Animation Play(string name)
        {
            Animation animation = new Animation(DataStore.Animations[name]);
            animation.Play();
            return animation;
        }

        public override void HandleInput()
        {
            // Leaving or restarting goes through LoadingScreen, which exits this screen, while the
            // rest of this frame's input handling still runs.
            if (ScreenManager.BackPressed || ScreenManager.Tapped(MenuButton))
                LoadingScreen.Load(ScreenManager, false, new MenuScreen(ScreenManager));
            else if (ScreenManager.Tapped(RestartButton))
                LoadingScreen.Load(ScreenManager, true, new GameplayScreen(ScreenManager, Number));
            // The pads update before the busy check, so presses and releases are still tracked
            // while an animation plays.
            directionPad.Update(ScreenManager.Touches);
            pushPad.Update(ScreenManager.Touches);
            Vector2 direction = directionPad.Direction;
            if (Level.Won || player.State == AnimationState.Playing)
                return;
            if (direction.Length() > 0.5f)
            {
                // The larger axis of the drag decides the step. For example, (0.6, -0.7) has
                // length 0.92, passes the 0.5 dead zone and walks (0, -1).
                Level.Walk(Math.Abs(direction.X) > Math.Abs(direction.Y) ? new Point(Math.Sign(direction.X), 0) : new Point(0, Math.Sign(direction.Y)));
                player = Play(Level.Won ? "player_win" : "character_walk_1");
                if (Level.Won)
                    Globals.PlaySound("Win", SoundType.Effect);
            }
            else if (pushPad.Pressed)
            {
                // Existing rainbows are noted first, so that only blocks a trigger turns into
                // Rainbow start the grow animation.
                List<Block> rainbows = Level.Blocks.FindAll(block => block.Type == BlockType.Rainbow);
                string sound = Level.Push();
                if (sound != null)
                    Globals.PlaySound(sound, SoundType.Effect);
                // The attack animation plays even when no block is faced.
                player = Play("player_attack");
                foreach (Block block in Level.Blocks.FindAll(block => block.Type == BlockType.Rainbow && !rainbows.Contains(block)))
                    growing[block] = Play("block_grow");
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            player.Update();
            foreach (Animation animation in growing.Values)
                animation.Update();
            // Waits for the win animation to finish. IsExiting stops the unlock and load from
            // repeating while the screen transitions off.
            if (!Level.Won || player.State != AnimationState.Finished || IsExiting)
                return;
            // The unlock never lowers the saved level and is capped at 24. Winning level 5 with 3
            // unlocked gives 6, and winning level 24 keeps 24.
            Globals.UnlockedLevel = Math.Max(Globals.UnlockedLevel, Math.Min(Number + 1, 24));
            Globals.Save();
            LoadingScreen.Load(ScreenManager, false, new MenuScreen(ScreenManager));
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(DataStore.Textures["Background"], Globals.GraphicsDevice.Viewport.Bounds, Color.White);
            spriteBatch.End();
            // SpriteBatch changes the depth state, so depth testing is restored before the models
            // are drawn.
            Globals.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            foreach (Block block in Level.Blocks)
                DrawModel("BlockBase", new Vector3(block.Cell.X, 0, block.Cell.Y), Vector2.UnitY, growing.GetValueOrDefault(block), DataStore.Textures[block.Type == BlockType.RainbowBase ? "Rainbow2" : block.Type.ToString()]);
            foreach (MapObjectData scene in map.SceneData)
                DrawModel(scene.Name, scene.Pos, Vector2.UnitY, null, null);
            DrawModel("Rainbow", map.TargetPos, Vector2.UnitY, null, null);
            DrawModel("Player", new Vector3(Level.Player.X, 0, Level.Player.Y), Level.Facing.ToVector2(), player, null);
            spriteBatch.Begin();
            directionPad.Draw(spriteBatch);
            pushPad.Draw(spriteBatch);
            spriteBatch.Draw(DataStore.Textures["Menu"], MenuButton, Color.White);
            spriteBatch.Draw(DataStore.Textures["Restart"], RestartButton, Color.White);
            spriteBatch.DrawString(DataStore.Fonts["Arial"], map.Name, new Vector2(100, 30), Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// While the animation plays, its Scale, Rot and Pos act on the model first.
        /// </summary>
        void DrawModel(string name, Vector3 pos, Vector2 facing, Animation animation, Texture2D texture)
        {
            // A rotation about Y by atan2(x, y) makes facing (0, 1) the unrotated pose and facing
            // (1, 0) a quarter turn.
            Matrix world = Matrix.CreateRotationY((float)Math.Atan2(facing.X, facing.Y)) * Matrix.CreateTranslation(pos);
            if (animation != null && animation.State == AnimationState.Playing)
                world = Matrix.CreateScale(animation.Scale.X, animation.Scale.Y, animation.Scale.Z) * Matrix.CreateFromYawPitchRoll(animation.Rot.Y, animation.Rot.X, animation.Rot.Z) * Matrix.CreateTranslation(animation.Pos) * world;
            Model model = DataStore.GameObjects[name].Model;
            // Only the first mesh's effects are set up, and texturing is turned off when no
            // texture is given.
            foreach (BasicEffect effect in model.Meshes[0].Effects)
            {
                effect.EnableDefaultLighting();
                effect.DiffuseColor = Vector3.One;
                effect.TextureEnabled = texture != null;
                effect.Texture = texture;
            }
            model.Draw(world, view, projection);
        }
    }
}

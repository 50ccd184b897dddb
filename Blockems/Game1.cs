using System;
using Blockems.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blockems
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        ScreenManager screenManager;
        
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = true;
            Content.RootDirectory = "Content";
            // 333333 ticks of 100 ns is about 33.3 ms, so Update runs at roughly 30 frames per
            // second.
            TargetElapsedTime = new TimeSpan(333333);
            // Only the two landscape orientations are allowed, so the layout never has to handle
            // portrait.
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
        }
        
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The screen manager is created before base.Initialize so it exists when LoadContent
            // hands it the sprite batch.
            screenManager = new ScreenManager(this, Content);

            // Globals gets the device here because Globals.Load in LoadContent runs after this
            // point.
            Globals.GraphicsDevice = GraphicsDevice;

            base.Initialize();
        }
        
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
             
            //Load textures
            BlockemsData.DataStore.EmptyTexture = new Texture2D(GraphicsDevice, 1, 1);
            // A single white pixel can be tinted and stretched to draw solid rectangles.
            BlockemsData.DataStore.EmptyTexture.SetData(new Color[] {Color.White});
            
            Globals.Load();
            
            // The sprite batch must be assigned before any screen is loaded, since screens draw
            // through it.
            screenManager.SpriteBatch = spriteBatch;
            // If the user's own music is already playing, the prompt screen is shown first instead
            // of the menu.
            if (Microsoft.Xna.Framework.Media.MediaPlayer.State != Microsoft.Xna.Framework.Media.MediaState.Playing) {
                LoadingScreen.Load(screenManager, false, new MenuScreen(screenManager));
            } else {
                LoadingScreen.Load(screenManager, false, new MusicPromptScreen(screenManager));
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        protected override void BeginRun ()
        {
            base.BeginRun ();
        }
        protected override void EndRun ()
        {
            // Progress is saved before base.EndRun, so it happens whenever the game loop ends.
            Globals.Save();

            base.EndRun ();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Sounds are updated before the screens, once per frame.
            Globals.UpdateSounds ();

            screenManager.Update (gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The clear colour shows only where the screens leave the frame undrawn.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            screenManager.Draw(gameTime);
            
            base.Draw (gameTime);
        }
    }
}

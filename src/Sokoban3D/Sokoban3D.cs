/*
 * Runs the game loop and switches between the menu screens and the 3D scene. At most one Screen is
 * current at a time, and setting cScreen picks it. A null current screen means the SceneManager
 * component, registered in Initialize, is playing a level. LoadContent loads the assets, builds
 * the level scenes and every screen, then starts on the start screen. Update and Draw forward to
 * the current screen while it is visible, let the base class drive the scene component, and keep
 * the music in step with the sound flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Sokoban3D.Screens;
using Sokoban3D.Scenes;
using System.IO;


namespace Sokoban3D
{
    public class Sokoban3D : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        protected SceneManager sceneManager;
        public GameContent gameContent;
        private StartScreen startScreen;
        private OptionsScreen optionsScreen;
        private HelpScreen helpScreen;
        private EndScreen endScreen;
        private LevelStartScreen levelStart;
        private LoadScreen loadScreen;
        private MenuScreen menuScreen;
        private Screen currentScreen;
        public Screen curScreen
        {
            get { return currentScreen; }
        }
        public enum Screens { New, Start, Options, Help, Save, End, Load, Level, Menu, Game };
        public bool sound;
        private Song bgm;

        /// <summary>
        /// Write-only switch that screens use to change state. Menu screens are reused instances,
        /// but New and Level build a fresh LevelStartScreen each time, and New reloads all five
        /// levels first. Save only writes the game and leaves the current screen as it is. Game
        /// clears currentScreen and shows the scene. Every named Screens value has a branch, so the
        /// exception is reached only by a value cast from outside the enum.
        /// </summary>
        public Screens cScreen
        {
            set
            {
                if (value == Screens.Start)
                {
                    currentScreen = startScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.New)
                {
                    sceneManager.visible = false;
                    initializeScenes(0);
                    levelStart = new LevelStartScreen(this, sceneManager, gameContent.skybackground);
                    currentScreen = levelStart;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Options)
                {
                    currentScreen = optionsScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Save)
                {
                    saveGame();
                }
                else if (value == Screens.Load)
                {
                    currentScreen = loadScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Help)
                {
                    currentScreen = helpScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Level)
                {
                    sceneManager.visible = false;
                    levelStart = new LevelStartScreen(this, sceneManager, gameContent.skybackground);
                    currentScreen = levelStart;
                    currentScreen.visible = true;


                }
                else if (value == Screens.End)
                {
                    currentScreen = endScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Menu)
                {
                    currentScreen = menuScreen;
                    currentScreen.visible = true;
                }
                else if (value == Screens.Game)
                {
                    currentScreen = null;
                    sceneManager.visible = true;
                }
                else
                    throw new InvalidOperationException();

            }
        }
        public Sokoban3D()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            gameContent = new GameContent(this);
            sceneManager = new SceneManager(this);
            // Because sound starts true, Update starts the music on the first frame.
            sound = true;
        }

        protected override void Initialize()
        {
            // As a registered component, sceneManager is updated and drawn by base.Update and
            // base.Draw every frame.
            Components.Add(sceneManager);
            base.Initialize();

        }

        protected override void LoadContent()
        {
            // The SpriteBatch is shared through Services, and a new one is created only when none
            // is registered yet.
            if (Services.GetService(typeof(SpriteBatch)) == null)
            {
                spriteBatch = new SpriteBatch(GraphicsDevice);
                Services.AddService(typeof(SpriteBatch), spriteBatch);
            }
            gameContent.loadContent();
            bgm = gameContent.bgm;
            // Looping plus the Stopped check in Update keep the song playing; playback itself
            // starts in Update, not here.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 0.1f;

            // The screens below all take sceneManager and a texture loaded above, so they are
            // built last.
            initializeScenes(0);
            endScreen = new EndScreen(this, sceneManager, gameContent.skybackground);
            helpScreen = new HelpScreen(this, sceneManager, gameContent.helpbg);
            levelStart = new LevelStartScreen(this, sceneManager, gameContent.skybackground);
            loadScreen = new LoadScreen(this, sceneManager, gameContent.skybackground);
            menuScreen = new MenuScreen(this, sceneManager, gameContent.skybackground);
            optionsScreen = new OptionsScreen(this, sceneManager, gameContent.skybackground);
            startScreen = new StartScreen(this, sceneManager, gameContent.skybackground);

            currentScreen = startScreen;
            // Set only after the screens are built, because MenuScreen's constructor turns
            // sceneManager.visible on.
            sceneManager.visible = false;
            currentScreen.visible = true;
        }

        /// <summary>
        /// Loads level(index+1).map through level5.map from Content/Maps and appends each one as a
        /// scene; for example, index 2 loads level3 to level5. Only index 0 clears the existing
        /// scenes, so loadGame clears them itself before it passes a higher index.
        /// </summary>
        private void initializeScenes(int index)
        {
            if (index == 0)
                sceneManager.scenesClear();
            for (int i = index; i < 5; i++)
            {
                Scene scene = sceneManager.loadScene(Path.Combine("Content", "Maps", "level" + (1 + i) + ".map"));
                sceneManager.addScene(scene);
            }
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            if (sceneManager.visible)
            {
                // When every scene is done, the end screen is shown, level1.map to level4.map are
                // appended without a clear, and the scene is hidden.
                if (sceneManager.status == SceneManager.Status.Done)
                {
                    currentScreen = endScreen;
                    currentScreen.visible = true;
                    for (int i = 1; i < 5; i++)
                    {
                        Scene scene = sceneManager.loadScene(Path.Combine("Content", "Maps", "level" + i + ".map"));
                        sceneManager.addScene(scene);
                    }
                    sceneManager.visible = false;
                }
            }

            // currentScreen is null while a level plays, which is why it is checked before use.
            if (currentScreen != null && currentScreen.visible)
                currentScreen.update(gameTime);



            // Checked every frame, so a change to sound in the options screen starts or stops the
            // music on the next Update.
            if (sound)
            {
                if (MediaPlayer.State == MediaState.Stopped)
                    MediaPlayer.Play(bgm);
            }
            else
            {
                if (MediaPlayer.State == MediaState.Playing)
                    MediaPlayer.Stop();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Screen sprites are drawn inside one Begin/End pair, and base.Draw then draws the
            // components, sceneManager among them, after those sprites.
            if (currentScreen != null && currentScreen.visible)
            {
                spriteBatch.Begin();
                currentScreen.draw(gameTime);
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// LoadScreen reads the Save folder only when it is constructed, so it is rebuilt here to
        /// list the save just written.
        /// </summary>
        public void saveGame()
        {
            sceneManager.saveScene();
            loadScreen = new LoadScreen(this, sceneManager, gameContent.skybackground);
        }

        public void loadGame(string filename)
        {
            sceneManager.visible = false;
            sceneManager.scenesClear();
            // Reads the level number from the fifth character from the end, which is the digit
            // just before the four-character .sav extension: for slot3.sav this gives 3, and
            // initializeScenes then appends level4 and level5 after the saved scene.
            // char.GetNumericValue returns -1 for a non-digit.
            int i = (int)char.GetNumericValue(filename[filename.Length - 5]);

            if (Directory.Exists("Save"))
            {
                sceneManager.sceneLoad(Path.Combine("Save", filename));
                initializeScenes(i);
                this.cScreen = Screens.Level;
            }
            else
            {
                Directory.CreateDirectory("Save");
                sceneManager.sceneLoad(Path.Combine("Save", filename));
                initializeScenes(i);
                this.cScreen = Screens.Level;
            }
        }

        /// <summary>
        /// Rebuilds the options screen, because its labels are built from sound only at
        /// construction, and then restores the selected item. The method reads currentScreen.menu,
        /// so it must run while the options screen is current.
        /// </summary>
        public void updateOptions()
        {
            int i = currentScreen.menu.SelectedIndex;
            currentScreen = null;
            optionsScreen = new OptionsScreen(this, sceneManager, gameContent.skybackground);
            currentScreen = optionsScreen;
            currentScreen.menu.SelectedIndex = i;
            currentScreen.visible = true;

        }
    }
}

/*
 * Menu that lists the .sav files in the Save folder, followed by two fixed entries, Game Menu and
 * Main Menu. Choosing a save passes its file name to Sokoban3D.loadGame and switches to the game,
 * while the fixed entries switch screens. A selection fires when Enter is released.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Sokoban3D.Scenes;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace Sokoban3D.Screens
{
    class LoadScreen : Screen
    {
        protected KeyboardState oldKeyboardState;
        private Sokoban3D game;
        private String[] savegames;

        public LoadScreen(Sokoban3D game, SceneManager sceneManager, Texture2D background)
            : base(game, files(), sceneManager, background)
        {
            this.game = game;
            savegames = files();
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before the instance exists. It
        /// creates Save if that folder is missing, so the list can hold just the two fixed entries.
        /// </summary>
        private static String[] files()
        {
            List<String> files = new List<String>();
            if (Directory.Exists("Save"))
            {
                DirectoryInfo di = new DirectoryInfo("Save");
                FileInfo[] lfi = di.GetFiles("*.sav");
                if (lfi != null)
                {
                    foreach (FileInfo fi in lfi)
                    {
                        files.Add(fi.Name);
                    }
                }
            }
            else
            {
                Directory.CreateDirectory("Save");
            }

            files.Add("Game Menu");
            files.Add("Main Menu");
            return files.ToArray();
        }

        public void handleInput()
        {
            if (this.CheckEnter())
            {
                // The fixed entries are always the last two: with two saves, indices 0 and 1 load
                // a game, 2 is Game Menu and 3 is Main Menu.
                if (menu.SelectedIndex == savegames.GetLength(0) - 2)
                {
                    game.cScreen = Sokoban3D.Screens.Menu;
                }
                else if (menu.SelectedIndex == savegames.GetLength(0) - 1)
                {
                    game.cScreen = Sokoban3D.Screens.Start;
                }
                else
                {
                    game.loadGame(savegames[menu.SelectedIndex]);
                    // loadGame ends by selecting the level start screen; this line then replaces
                    // it with Game, which clears currentScreen and shows the scene.
                    game.cScreen = Sokoban3D.Screens.Game;
                }
            }
            this.oldKeyboardState = Keyboard.GetState();
        }

        public override void update(GameTime gameTime)
        {
            if (this.visible)
            {
                menu.Update(gameTime);
                this.handleInput();
                base.Update(gameTime);
            }
        }

        private bool CheckEnter()
        {
            KeyboardState newKeyboardState = Keyboard.GetState();
            // True only when Enter was down at the previous check and is up now.
            bool ret = this.oldKeyboardState.IsKeyDown(Keys.Enter) &&
                        newKeyboardState.IsKeyUp(Keys.Enter);
            this.oldKeyboardState = newKeyboardState;
            return ret;
        }
    }
}

/*
 * In-game menu with five fixed items. When Enter is released, the selected index becomes a screen
 * change through Sokoban3D.cScreen, and Restart first calls sceneRestart on the scene manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Scenes;

namespace Sokoban3D.Screens
{
    public class MenuScreen : Screen
    {
        private Sokoban3D game;
        protected KeyboardState oldKeyboardState;

        public MenuScreen(Sokoban3D game, SceneManager sceneManager, Texture2D background)
            : base(game, new string[] { "Resume", "Save Game", "Load Game", "Restart", "Main Menu" }, sceneManager, background)
        {
            this.game = game;
            this.oldKeyboardState = Keyboard.GetState();
            // Turns the scene manager on when this screen is built; Sokoban3D.LoadContent turns it
            // off again after building the screens.
            this.sceneManager.visible = true;
        }

        public void handleInput()
        {
            if (this.CheckEnter())
            {
                // Indices follow the item array in the base call: 0 Resume, 1 Save Game, 2 Load
                // Game, 3 Restart, 4 Main Menu. Save only writes the game, so this menu stays
                // current.
                switch (menu.SelectedIndex)
                {
                    case 0:
                        this.game.cScreen = Sokoban3D.Screens.Game;
                        break;
                    case 1:
                        this.game.cScreen = Sokoban3D.Screens.Save;
                        break;
                    case 2:
                        this.game.cScreen = Sokoban3D.Screens.Load;
                        break;
                    case 3:
                        this.sceneManager.sceneRestart();
                        this.game.cScreen = Sokoban3D.Screens.Game;
                        break;
                    case 4:
                        game.cScreen = Sokoban3D.Screens.Start;
                        break;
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
            bool ret = this.oldKeyboardState.IsKeyDown(Keys.Enter) &&
                        newKeyboardState.IsKeyUp(Keys.Enter);
            this.oldKeyboardState = newKeyboardState;
            return ret;
        }
    }
}

/*
 * Options menu with a sound toggle and a way back to the start screen. The toggle's label is built
 * from game.sound when the screen is constructed, so each toggle replaces this screen with a new
 * one through Sokoban3D.updateOptions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Scenes;
using System;

namespace Sokoban3D.Screens
{
    public class OptionsScreen : Screen
    {
        private Sokoban3D game;
        protected KeyboardState oldKeyboardState;

        public OptionsScreen(Sokoban3D game, SceneManager sceneManager, Texture2D background)
            : base(game, new String[] { "Sounds " + game.sound.ToString(), "Main Menu" }, sceneManager, background)
        {
            this.game = game;
            this.oldKeyboardState = Keyboard.GetState();
        }

        public void handleInput()
        {
            if (this.CheckEnter())
            {
                switch (menu.SelectedIndex)
                {
                    case 0:
                        // Sokoban3D.Update applies the new value by starting or stopping the
                        // music. This instance is hidden, and updateOptions makes a fresh one
                        // current with the same selection.
                        this.game.sound = !this.game.sound;
                        this.visible = false;
                        this.game.updateOptions();
                        break;
                    case 1:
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

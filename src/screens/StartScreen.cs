/*
 * The main menu offers five entries. When Enter is released, the selected index picks the next
 * screen through game.cScreen or exits the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Sokoban3D.Scenes;

namespace Sokoban3D.Screens
{
    public class StartScreen : Screen
    {
        Sokoban3D game;
        protected KeyboardState oldKeyboardState;

        public StartScreen( Sokoban3D game, SceneManager sceneManager, Texture2D background )
            : base( game, new string[] { "New game", "Load Game", "Options", "Help", "Quit" }, sceneManager, background )
        {
            this.game = game;
            oldKeyboardState = Keyboard.GetState();
        }

        public void handleInput()
        {
            // CheckEnter also stores the current key state, so Enter counts once per press and
            // release.
            if( CheckEnter() )
            {
                // Indices follow the order of the items passed to the base constructor, and any
                // other index does nothing.
                switch( menu.SelectedIndex )
                {
                    //New game
                    case 0:
                        game.cScreen = Sokoban3D.Screens.New;
                        break;
                    //Load game
                    case 1:
                        game.cScreen = Sokoban3D.Screens.Load;
                        break;
                    //Options
                    case 2:
                        game.cScreen = Sokoban3D.Screens.Options;
                        break;
                    //Help
                    case 3:
                        game.cScreen = Sokoban3D.Screens.Help;
                        break;
                    //Quit
                    case 4:
                        game.Exit();
                        break;
                }
            }

            // Overwrites the state CheckEnter saved with a fresh read from the same frame.
            oldKeyboardState = Keyboard.GetState();
        }

        public override void update( GameTime gameTime )
        {
            if( visible )
            {
                // The menu updates before input is handled, so Enter acts on the selection as
                // moved in this frame.
                menu.Update( gameTime );
                handleInput();
                base.Update( gameTime );
            }
        }

        private bool CheckEnter()
        {
            KeyboardState state = Keyboard.GetState();
            // True only on the frame Enter goes from down to up, for example held at the last call
            // and released now.
            bool pres = oldKeyboardState.IsKeyDown( Keys.Enter ) && state.IsKeyUp( Keys.Enter );

            oldKeyboardState = state;
            return pres;
        }
    }
}

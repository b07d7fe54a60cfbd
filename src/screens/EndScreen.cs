/*
 * A credits screen that shows the title and author lines as fixed menu text. Releasing Escape or
 * Enter while it is visible returns to the start screen and hides it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Scenes;

namespace Sokoban3D.Screens
{
    public class EndScreen : Screen
    {
        Sokoban3D game;
        KeyboardState oldKeyboardState;

        public EndScreen( Sokoban3D game, SceneManager sceneManager, Texture2D background )
            : base( game, new string[] { "Sokoban3D", " ", "Authors:", " - Alex Sample", " - Robin Sample" }, sceneManager, background )
        {
            this.game = game;
            // Taken at construction so the first visible frame has a prior state to compare
            // against.
            oldKeyboardState = Keyboard.GetState();
        }

        public override void update( GameTime gameTime )
        {
            if( visible )
            {
                KeyboardState state = Keyboard.GetState();

                if( oldKeyboardState.IsKeyDown( Keys.Escape ) && state.IsKeyUp( Keys.Escape ) ||
                    oldKeyboardState.IsKeyDown( Keys.Enter ) && state.IsKeyUp( Keys.Enter ) )
                {
                    game.cScreen = Sokoban3D.Screens.Start;
                    visible = false;
                }

                oldKeyboardState = state;
                // Only the component's Update runs here; Screen.update, and with it menu.Update,
                // is not called.
                base.Update( gameTime );
            }
        }
    }
}

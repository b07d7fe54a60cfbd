/*
 * Shows a help image centred in the window and passes no menu items to the base screen. Releasing
 * Escape or Enter returns to the start screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Sokoban3D.Scenes;

namespace Sokoban3D.Screens
{
    public class HelpScreen : Screen
    {
        Sokoban3D game;
        private SpriteBatch spriteBatch;

        private Rectangle imageRect;

        private KeyboardState oldKeyboardState;

        public HelpScreen( Sokoban3D game, SceneManager sceneManager, Texture2D background )
            : base( game, new string[0], sceneManager, background )
        {
            this.game = game;
            // The shared SpriteBatch comes from the game's services, and the cast yields null if
            // none is registered.
            spriteBatch = (SpriteBatch)game.Services.GetService( typeof( SpriteBatch ) );
            // Uses the same centring as the base bgRect: for an 800 by 600 window and a 400 by 300
            // image, the rectangle starts at (200, 150).
            imageRect = new Rectangle( ( game.Window.ClientBounds.Width - background.Width ) / 2, ( game.Window.ClientBounds.Height - background.Height ) / 2, background.Width, background.Height );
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
                base.Update( gameTime );
            }
        }

        public override void draw( GameTime gameTime )
        {
            if( visible )
            {
                menu.Draw( gameTime );
                // Calls the batch directly, so Begin must already be active on it when draw runs.
                spriteBatch.Draw( background, imageRect, Color.White );
            }
            base.Draw( gameTime );
        }
    }
}

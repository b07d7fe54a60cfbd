/*
 * A keyboard-driven vertical text menu drawn as a game component. SetMenuItems must run before
 * Update or Draw, since both index into the items array; it also measures the widest item with the
 * selected font. Update moves the selection when a key is released, wrapping at both ends, and
 * Draw stacks the items downward from Position using the SpriteBatch from game services.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sokoban3D.Screens
{
    public class Menu : DrawableGameComponent
    {
        private string[] items;
        private SpriteFont normalFont;
        private SpriteFont selectedFont;
        private int selected;
        private float width;
        private KeyboardState oldKeyboardState;

        public Vector2 Position;

        public Menu( Game game, SpriteFont normalFont, SpriteFont selectedFont )
            : base( game )
        {
            this.normalFont = normalFont;
            this.selectedFont = selectedFont;
            // Capturing the state here means a key already held when the menu is created is not
            // read as a release on the first Update.
            oldKeyboardState = Keyboard.GetState();
        }

        public int SelectedIndex
        {
            get { return selected; }
            set { selected = value; }
        }

        // Width of the widest item, for centring the menu
        public float Width
        {
            get { return width; }
        }

        public void SetMenuItems( string[] items )
        {
            this.items = items;
            width = 0;
            foreach( string item in items )
                width = MathHelper.Max( width, selectedFont.MeasureString( item ).X );
        }

        public override void Update( GameTime gameTime )
        {
            KeyboardState state = Keyboard.GetState();

            // Moves the selection when Up or Down is released
            if( oldKeyboardState.IsKeyDown( Keys.Up ) && state.IsKeyUp( Keys.Up ) )
                selected = ( selected + items.Length - 1 ) % items.Length;
            if( oldKeyboardState.IsKeyDown( Keys.Down ) && state.IsKeyUp( Keys.Down ) )
                selected = ( selected + 1 ) % items.Length;

            oldKeyboardState = state;
            base.Update( gameTime );
        }

        public override void Draw( GameTime gameTime )
        {
            SpriteBatch spriteBatch = (SpriteBatch)Game.Services.GetService( typeof( SpriteBatch ) );
            Vector2 itemPosition = Position;

            for( int i = 0; i < items.Length; i++ )
            {
                SpriteFont font = ( i == selected ) ? selectedFont : normalFont;
                spriteBatch.DrawString( font, items[i], itemPosition, Color.White );
                // Each line advances by the spacing of the font it was drawn with, so a larger
                // selected font pushes later items further down.
                itemPosition.Y += font.LineSpacing;
            }
            base.Draw( gameTime );
        }
    }
}

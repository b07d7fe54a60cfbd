/*
 * Base for the menu-style screens: it centres a background texture, builds a Menu from the given
 * item strings and keeps its own visible flag. The lowercase update and draw are virtual methods
 * separate from the component's Update and Draw. They act only while that flag is set, and
 * subclasses override them to add key handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;
using Microsoft.Xna.Framework.Input;

namespace Sokoban3D.Screens
{
    abstract public class Screen : DrawableGameComponent
    {
        private Sokoban3D game;
        protected SceneManager sceneManager = null;

        public Menu menu;

        /// <summary>
        /// Kept apart from DrawableGameComponent.Visible, which this class never sets.
        /// </summary>
        private bool show;
        public bool visible
        {
            get
            {
                return show;
            }
            set
            {
                show = value;
            }
        }

        protected Texture2D background;
        protected Rectangle bgRect;

        private SpriteFont normalFont;
        private SpriteFont selectedFont;
        private SpriteBatch spriteBatch = null;

        public Screen( Sokoban3D game, string[] items, SceneManager sceneManager, Texture2D background )
            : base( game )
        {
            this.game = game;
            this.sceneManager = sceneManager;
            this.background = background;
            // Centres the texture, so a background larger than the window gets a negative origin.
            bgRect = new Rectangle( ( game.Window.ClientBounds.Width - background.Width ) / 2, ( game.Window.ClientBounds.Height - background.Height ) / 2, background.Width, background.Height );

            normalFont = game.gameContent.smallFont;
            selectedFont = game.gameContent.largeFont;
            menu = new Menu( game, normalFont, selectedFont );

            menu.SetMenuItems( items );
            // Centres the menu horizontally from its width and puts its top a third of the way
            // down the window.
            menu.Position = new Vector2( ( Game.Window.ClientBounds.Width - menu.Width ) / 2, Game.Window.ClientBounds.Height / 3 );
            spriteBatch = (SpriteBatch)Game.Services.GetService( typeof( SpriteBatch ) );
            show = false;
        }

        public virtual void update( GameTime gameTime )
        {
            if( visible )
            {
                menu.Update( gameTime );
                base.Update( gameTime );
            }
        }

        public virtual void draw( GameTime gameTime )
        {
            if( visible )
            {
                // The background goes first so the menu is drawn over it, and the shared batch
                // must already be between Begin and End.
                spriteBatch.Draw( background, bgRect, Color.White );

                menu.Draw( gameTime );
            }
            base.Draw( gameTime );
        }
    }
}

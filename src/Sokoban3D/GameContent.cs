/*
 * Holds the shared models, textures, fonts and background song for the game. They are loaded
 * through the owning game's content manager, and screens and the object manager read them as
 * public fields. Every field stays null until loadContent runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Sokoban3D
{
    public class GameContent
    {
        private Game game;
        public Model floor;
        public Model wall;
        public Model goal;
        public Model ball;
        public Model player;
        public Model skyband;
        public Song bgm;
        public SpriteFont smallFont;
        public SpriteFont largeFont;
        public Texture2D helpbg;
        public Texture2D skybackground;

        public GameContent(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Paths are relative to the content root that Sokoban3D sets to Content, and a missing
        /// asset makes Load throw. Sokoban3D calls this from LoadContent before it builds any
        /// screen, because each screen takes one of these textures.
        /// </summary>
        public void loadContent()
        {
            floor = game.Content.Load<Model>(@"Models\floor");
            wall = game.Content.Load<Model>(@"Models\wall");
            goal = game.Content.Load<Model>(@"Models\goal");
            ball = game.Content.Load<Model>(@"Models\ball");
            player = game.Content.Load<Model>(@"Models\gingerbread");
            skyband = game.Content.Load<Model>(@"Models\SkyBand");
            skybackground = game.Content.Load<Texture2D>(@"Textures\skysphere");
            helpbg = game.Content.Load<Texture2D>(@"Textures\helpbg");
            smallFont = game.Content.Load<SpriteFont>(@"Textures\menuSmall");
            largeFont = game.Content.Load<SpriteFont>(@"Textures\menuLarge");
            bgm = game.Content.Load<Song>(@"Foogies");
        }
    }
}

/*
 * A movable object that also stores integer grid coordinates beside its world position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;

namespace Sokoban3D.Objects
{
    public class PlayerObject : MovableObject
    {
        #region Fields

        /// <summary>
        /// The grid coordinates are kept apart from the world position: neither move nor these
        /// setters update the other, so callers such as Scene.movePlayer set both.
        /// </summary>
        private int x;
        private int y;

        #endregion Fields

        #region Constructors

        public PlayerObject( Model model, Vector3 position, Matrix rotation, float speed, int xposition, int yposition )
            : base( model, position, rotation, speed )
        {
            x = xposition;
            y = yposition;
        }

        #endregion Constructors

        #region Properties

        public int xPosition
        {
            get { return x; }
            set { x = value; }
        }
        public int yPosition
        {
            get { return y; }
            set { y = value; }
        }

        #endregion Properties
    }
}

/*
 * Adds stepwise movement to GameObject: each move call shifts the position by a fixed distance and
 * rebuilds the translation matrix that draw uses.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;
using System;

namespace Sokoban3D.Objects
{
    public class MovableObject : GameObject
    {
        #region Fields

        protected float speed; // Speed of movement in units per frame

        #endregion Fields

        #region Constructors
        public MovableObject( Model model, Vector3 position, Matrix rotation, float speed )
            : base( model, position, rotation )
        {
            this.speed = speed;
        }

        #endregion Constructors

        #region Methods

        public void move( Vector3 direction )
        {
            // Normalizing makes speed the exact step length whatever the input's length; for
            // example, Vector3.Left with speed 2 moves the object by (-2, 0, 0).
            direction.Normalize();
            position = position + direction * speed;
            positionTranslation = Matrix.CreateTranslation( position );
        }

        public void setSpeed( float speed )
        {
            this.speed = speed;
        }

        #endregion Methods
    }
}

/*
 * Goal tile that stores its board cell, with x as the grid index i and y as the index j from
 * ObjectManager, and an active flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sokoban3D.Objects
{
    public class GoalObject : UnmovableObject
    {
        private int x;
        private int y;
        private bool activated;

        public GoalObject(Model model, Vector3 position, Matrix rotation, int xposition, int yposition)
            : base(model, position, rotation)
        {
            this.x = xposition;
            this.y = yposition;
            this.activated = false;
        }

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

       /// <summary>
       /// ObjectManager sets this true where a ball starts on the goal, and alterStatus flips it.
       /// </summary>
       public bool active
       {
           get { return activated; }
           set { activated = value; }
       }
    }
}

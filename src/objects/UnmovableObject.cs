/*
 * A GameObject subtype whose constructor only forwards its arguments, and which offers no way to
 * move.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;

namespace Sokoban3D.Objects
{
    public class UnmovableObject : GameObject
    {
        public UnmovableObject( Model model, Vector3 position, Matrix rotation )
            : base( model, position, rotation )
        {
        }
    }
}

/*
 * Movable object that adds nothing to MovableObject; ObjectManager keeps these objects in a list
 * and draws them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;

namespace Sokoban3D.Objects
{
    public class AutonomousObject : MovableObject
    {

        public AutonomousObject(Model model, Vector3 position, Matrix rotation, float speed)
            : base(model, position, rotation, speed)
        {

        }
    }
}

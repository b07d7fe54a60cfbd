/*
 * Background model that is drawn unlit with full ambient light and slowly turns about all three
 * axes each time Update is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sokoban3D.Objects
{
    class BackGroundObject : GameObject
    {
        private int elapsedtime;

        public BackGroundObject(Model model, Vector3 position, Matrix rotation) : base(model, position, rotation)
        {

            this.diffuseColor = Color.White.ToVector3();
            this.lightDirection = new Vector3(1, 1, -1);
            this.lightDirection.Normalize();
            this.lightingEnabled = false;
            this.directionalLight0Enabled = false;
            this.preferPerPixelLighting = false;
            this.ambientLightColor = Vector3.One;
        }

        public void Update(GameTime gametime)
        {
            // The counter drops by each frame's milliseconds, and once it falls below zero it
            // resets to 10 and applies one small rotation. With 16 ms frames, 10 - 16 = -6, so the
            // model turns on every frame.
            elapsedtime -= gametime.ElapsedGameTime.Milliseconds;
            if (elapsedtime < 0)
            {
                elapsedtime = 10;
                rotation = rotation * Matrix.CreateRotationX(0.0001f) * Matrix.CreateRotationY(0.0002f) * Matrix.CreateRotationZ(0.0003f);
            }
        }
    }
}

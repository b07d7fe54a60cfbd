/*
 * Holds the view and projection matrices for a perspective camera that can be dollied along its
 * view direction, spun about the world Z axis and reset to its start. Every change rebuilds the
 * view from position, direction and up, then premultiplies the accumulated Z rotation, so the spin
 * survives zooming. The projection uses the window's aspect ratio from construction and is never
 * rebuilt from a new window size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Objects;
using System;

namespace Sokoban3D.Scenes
{
    public class Camera
    {
        #region Constants

        const float nearPlane = 1.0f;
        const float farPlane = 1000.0f;

        /// <summary>
        /// These bound the Y and Z position components and assume the camera sits at negative Y and
        /// positive Z, as Scene places it at (0, -30, 30).
        /// </summary>
        const float maxZoom = 76.0f;
        const float minZoom = 2.0f;

        #endregion Constants

        #region Fields
        private Vector3 cameraPosition;
        private Vector3 originalCameraPosition;
        /// <summary>
        /// Stored as a vector rather than a target point, so moving the position also moves the
        /// point looked at.
        /// </summary>
        private Vector3 cameraDirection;
        private Vector3 originalCameraDirection;
        private Vector3 cameraUp;

        private Matrix cameraProjection;
        private Matrix cameraView;

        /// <summary>
        /// The accumulated Z rotation in radians, reapplied each time the view is rebuilt.
        /// </summary>
        private float rotation;

        private float aspectRatio;

        #endregion Fields

        #region Properties

        public Vector3 position { get { return cameraPosition; } }
        public Matrix projection { get { return cameraProjection; } }
        public Matrix view { get { return cameraView; } }

        #endregion Properties

        #region Constructors

        public Camera( Sokoban3D game, Vector3 position, Vector3 target, Vector3 up )
        {
            cameraPosition = position;
            originalCameraPosition = cameraPosition;
            cameraDirection = target - cameraPosition;
            originalCameraDirection = cameraDirection;
            cameraUp = up;

            rotation = 0f;

            aspectRatio = (float)game.Window.ClientBounds.Width / game.Window.ClientBounds.Height;

            cameraView = Matrix.CreateLookAt( cameraPosition, cameraPosition + cameraDirection, cameraUp );
            cameraProjection = Matrix.CreatePerspectiveFieldOfView( MathHelper.ToRadians(45.0f), aspectRatio, nearPlane, farPlane );
        }

        #endregion Constructors

        #region Methods

        public void reset()
        {
            cameraPosition = originalCameraPosition;
            cameraDirection = originalCameraDirection;

            cameraView = Matrix.CreateLookAt( cameraPosition, cameraPosition + cameraDirection, cameraUp );
            cameraProjection = Matrix.CreatePerspectiveFieldOfView( MathHelper.ToRadians(45.0f), aspectRatio, nearPlane, farPlane );

            rotation = 0f;
        }

        public void zoomOut()
        {
            Vector3 tmp = cameraDirection;
            tmp.Normalize();

            // Steps 1.002 units back along the view line; from Scene's start the unit direction is
            // about (0, 0.707, -0.707), so the position becomes about (0, -30.71, 30.71).
            cameraPosition -= tmp * 1.002f;

            // The components are clamped separately: Y stays at or above -76, and Z at or below
            // 76.
            if( cameraPosition.Y < -maxZoom )
                cameraPosition.Y = -maxZoom;
            if( cameraPosition.Z > maxZoom )
                cameraPosition.Z = maxZoom;

            cameraView = Matrix.CreateLookAt( cameraPosition, cameraPosition + cameraDirection, cameraUp );
            // Row-vector order applies the Z spin to world points before the look-at transform, so
            // the scene turns about the world Z axis through the origin.
            cameraView = Matrix.CreateRotationZ( rotation ) * cameraView;
        }
        public void zoomIn()
        {
            Vector3 tmp = cameraDirection;
            tmp.Normalize();

            cameraPosition += tmp * 1.002f;

            if( cameraPosition.Y > -minZoom )
                cameraPosition.Y = -minZoom;
            if( cameraPosition.Z < minZoom )
                cameraPosition.Z = minZoom;

            cameraView = Matrix.CreateLookAt( cameraPosition, cameraPosition + cameraDirection, cameraUp );
            cameraView = Matrix.CreateRotationZ( rotation ) * cameraView;
        }

        public void rotate( float rotation )
        {
            this.rotation += rotation;

            cameraView = Matrix.CreateLookAt( cameraPosition, cameraPosition + cameraDirection, cameraUp );
            cameraView = Matrix.CreateRotationZ( this.rotation ) * cameraView;
        }

        #endregion Methods
    }
}

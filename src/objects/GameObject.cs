/*
 * Draws a loaded model at a world position and orientation through each mesh's BasicEffect, with
 * one directional light and per-pixel lighting. The constructor builds the translation matrix once
 * from the given position. draw reads only the matrices and not position, so any subclass that
 * moves the object must rebuild positionTranslation itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;
using System;

namespace Sokoban3D.Objects
{
    public class GameObject
    {
        #region Fields

        protected Model objectModel;
        protected Vector3 position;
        protected Matrix rotation;
        protected Matrix positionTranslation;
        protected Matrix[] transforms;

        protected Vector3 diffuseColor = Color.White.ToVector3();
        /// <summary>
        /// The constructor normalizes this, so (1, 1, -1) becomes about (0.577, 0.577, -0.577).
        /// </summary>
        protected Vector3 lightDirection = new Vector3( 1, 1, -1 );
        protected bool lightingEnabled = true;
        protected bool directionalLight0Enabled = true;
        protected bool preferPerPixelLighting = true;
        /// <summary>
        /// Nothing in these classes assigns it, so it stays the zero vector and replaces the
        /// ambient colour from EnableDefaultLighting with black.
        /// </summary>
        protected Vector3 ambientLightColor;

        #endregion Fields

        #region Constructors
        public GameObject( Model model, Vector3 position, Matrix rotation )
        {
            lightDirection.Normalize();

            objectModel = model;
            this.position = position;
            this.rotation = rotation;

            positionTranslation = Matrix.CreateTranslation( position );
            transforms = new Matrix[model.Bones.Count];

            model.CopyAbsoluteBoneTransformsTo( transforms );
        }

        #endregion Constructors

        #region Methods

        public void draw( Camera camera )
        {
            foreach( ModelMesh mesh in objectModel.Meshes )
            {
                // The cast to BasicEffect throws if a mesh uses any other effect type.
                foreach( BasicEffect effect in mesh.Effects )
                {
                    // This runs every frame, so the light settings below must come after it
                    // because they overwrite the defaults it installs.
                    effect.EnableDefaultLighting();
                    effect.View = camera.view;
                    effect.Projection = camera.projection;
                    // XNA multiplies vectors as rows, so the bone transform applies first, then
                    // the rotation about the model origin, then the translation to the world
                    // position.
                    effect.World = Matrix.Identity * mesh.ParentBone.Transform * rotation * positionTranslation;
                    effect.LightingEnabled = lightingEnabled;

                    // The light dirction
                    effect.DirectionalLight0.Direction = lightDirection;

                    // The color of the light
                    effect.DirectionalLight0.DiffuseColor = diffuseColor;

                    // Turn the light off or on
                    effect.DirectionalLight0.Enabled = directionalLight0Enabled;

                    // Smoothens the lighting over the surface
                    effect.PreferPerPixelLighting = preferPerPixelLighting;

                    // The ambient light color
                    effect.AmbientLightColor = ambientLightColor;
                }

                mesh.Draw();
            }
        }
        #endregion Methods
    }
}

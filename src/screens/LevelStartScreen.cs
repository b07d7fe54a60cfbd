/*
 * Announces the upcoming level by its upper-cased name and hands control to the game when Enter or
 * Escape is released.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Scenes;
using System;

namespace Sokoban3D.Screens
{
    public class LevelStartScreen : Screen
    {
        Sokoban3D game;
        private KeyboardState oldKeyboardState;

        /// <summary>
        /// The title is read from sceneManager.sceneName only once, here, so a scene must already
        /// be current, and later level changes don't update it.
        /// </summary>
        public LevelStartScreen( Sokoban3D game, SceneManager sceneManager, Texture2D background )
            : base( game, new string[] { "  " + sceneManager.sceneName.ToUpper(), " ", "<Press Enter>" }, sceneManager, background )
        {
            this.game = game;
            oldKeyboardState = Keyboard.GetState();
        }

        public override void update( GameTime gameTime )
        {
            if( visible )
            {
                KeyboardState state = Keyboard.GetState();

                if( oldKeyboardState.IsKeyDown( Keys.Escape ) && state.IsKeyUp( Keys.Escape ) ||
                    oldKeyboardState.IsKeyDown( Keys.Enter ) && state.IsKeyUp( Keys.Enter ) )
                {
                    game.cScreen = Sokoban3D.Screens.Game;
                    visible = false;
                    // Making the scene manager visible is what lets its Update and Draw run the
                    // level.
                    sceneManager.visible = true;
                }

                oldKeyboardState = state;
                base.Update( gameTime );
            }
        }
    }
}

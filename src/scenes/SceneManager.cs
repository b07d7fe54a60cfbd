/*
 * Runs the playable levels. It holds a queue of scenes whose first entry is normally the one being
 * played, updates and draws that scene while the component is visible, and advances when the
 * current scene reports Done. It also keeps a restart scene built from a separate copy of the
 * starting board, so sceneRestart can rebuild the level repeatedly. Boards come from a built-in
 * layout or a text file, and saveScene writes the current board back in the same row-per-line
 * format the loader reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sokoban3D.Scenes
{
    public class SceneManager : DrawableGameComponent
    {
        #region Enumerators
        public enum Status { Done, Ongoing }
        #endregion Enumerators

        #region Fields
        /// <summary>
        /// addScene, Update and sceneRestart treat index 0 as the current level, and status reports
        /// Done once this list is empty.
        /// </summary>
        private List<Scene> scenes;
        private Sokoban3D game;
        private Scene current;
        /// <summary>
        /// This scene is never played; it only holds an untouched board copy for sceneRestart to
        /// clone.
        /// </summary>
        private Scene restart;

        /// <summary>
        /// Holds the keyboard state from the last active Update, so Escape acts on release rather
        /// than on every frame it is held.
        /// </summary>
        private KeyboardState oldKeyboardState;
        #endregion Fields

        #region Constructors
        public SceneManager( Sokoban3D game )
            : base( game )
        {
            scenes = new List<Scene>();
            this.game = game;
            // Starts hidden, so Update and Draw do nothing until something such as
            // LevelStartScreen sets visible.
            visible = false;
        }
        #endregion Constructors

        #region Properties
        public bool visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }
        public Status status
        {
            get
            {
                if( scenes.Count > 0 ) return Status.Ongoing;

                return Status.Done;
            }
        }
        public void scenesClear()
        {
            scenes.Clear();
        }
        public string sceneName
        {
            get
            {
                // Throws if no scene has been loaded or added yet, and LevelStartScreen reads this
                // in its constructor.
                return current.name;
            }
        } 
        #endregion Properties

        #region Methods
        // Creates a new scene in basic form in case a saved file is not found for load
        public Scene loadScene()
        {
            // Rows here run along the first index, and translateBoard turns this 6 by 9 layout
            // into a 9 by 6 board before the Scene sees it.
            char[,] board ={
                { 'e' , 'e', 'w', 'w', 'w', 'w', 'e', 'e', 'e' }, 
                { 'w', 'w', 'w' , 'f', 'f', 'w', 'w', 'w', 'w' }, 
                { 'w', 'f', 'f' , 'f', 'f', 'f', 'b', 'f', 'w' }, 
                { 'w', 'f', 'w' , 'f', 'f', 'w', 'b', 'f', 'w' }, 
                { 'w', 'f', 'g' , 'f', 'g', 'w', 'p', 'f', 'w' }, 
                { 'w', 'w', 'w' , 'w', 'w', 'w', 'w', 'w', 'w' }
                            };

            return new Scene( game, translateBoard( board ), "scene1" );
        }
        // Creates a new scene by reading a text file created by the player as a save or elsewhere
        public Scene loadScene( string filename )
        {
            string line;
            int rows = 0;
            int columns = 0;

            // Read board size
            try
            {
                // This first pass only measures: the first line's length gives the column count,
                // and rows starts at one for that line, so an empty file gives a 1 by 0 board.
                using( StreamReader sr = new StreamReader( filename ) )
                {
                    // Columns are taken from the first line
                    if( ( line = sr.ReadLine() ) != null )
                    {
                        foreach( char c in line )
                        {
                            columns++;
                        }
                    }
                    rows++;
                    while( ( line = sr.ReadLine() ) != null )
                    {
                        rows++;
                    }
                }

                // Create board of correct size
                char[,] board = new char[rows, columns];

                // Read board
                using( StreamReader sr = new StreamReader( filename ) )
                {
                    rows = 0;
                    while( ( line = sr.ReadLine() ) != null )
                    {
                        columns = 0;
                        // Each line fills its row from column 0; a shorter line leaves the
                        // remaining cells as '\0', and a longer one raises
                        // IndexOutOfRangeException, which the IOException handler does not catch.
                        foreach( char c in line )
                        {
                            board[rows, columns] = c;
                            columns++;
                        }
                        rows++;
                    }
                }

                String[] tmp = filename.Split( '\\', '/' );
                // The name is the last path segment minus its last four characters, so
                // "Save/scene1.sav" becomes "scene1", matching the extension saveScene adds.
                String name = tmp[tmp.Length - 1].Remove( tmp[tmp.Length - 1].Length - 4 );

                // The file board is used as read, without translateBoard, because saveScene writes
                // the already turned board of a running scene.
                return new Scene( game, board, name );
            }
            catch( IOException )
            {
                // A missing file also ends up here because FileNotFoundException derives from
                // IOException; sceneLoad then falls back to the built-in board.
                return null;
            }
        }

        public bool saveScene()
        {
            string filename = current.name;
            char[,] board = current.currentBoard;
            int rows = board.GetLength( 0 );
            int columns = board.GetLength( 1 );

            try
            {
                // Writes Save/<name>.sav with rows joined by the writer's newline and no trailing
                // newline; if the Save folder is missing, the DirectoryNotFoundException is
                // reported as false.
                using( StreamWriter file = new StreamWriter( Path.Combine( "Save", filename + ".sav" ) ) )
                {
                    for( int i = 0; i < rows; i++ )
                    {
                        if( i != 0 )
                            file.Write( file.NewLine );
                        for( int j = 0; j < columns; j++ )
                            file.Write( board[i, j] );
                    }
                }
                return true;
            }
            catch( IOException )
            {
                return false;
            }
        }

        public void addScene( Scene scene )
        {

            scenes.Add( scene );
            // current always points at the first scene in the list, so scenes added later queue up
            // behind it.
            current = scenes[0];
            char[,] tmp = new char[current.currentBoard.GetLength( 0 ), current.currentBoard.GetLength( 1 )];
            // Array.Copy treats rank-2 arrays as one row-major sequence, so this copies every
            // cell, and the restart Scene gets a board that play on current never touches.
            Array.Copy( current.currentBoard, tmp, current.currentBoard.Length );
            restart = new Scene( game, tmp, current.name );
        }

        // Matrix turn counter clockwise
        private char[,] translateBoard( char[,] board )
        {
            int rows = board.GetLength( 0 );
            int columns = board.GetLength( 1 );

            char[,] n = new char[columns, rows];

            for( int i = 0; i < rows; i++ )
            {
                for( int j = 0; j < columns; j++ )
                {
                    // Cell board[i, j] goes to n[j, rows - 1 - i]; with the built-in 6 by 9 board,
                    // board[0, 0] lands at n[0, 5] and board[5, 0] at n[0, 0].
                    n[j, rows - ( i + 1 )] = board[i, j];
                }
            }
            return n;
        }

        public override void Update( GameTime gameTime )
        {
            // Only update when visible
            if( Visible )
            {
                // Only update when not changing screens
                if( game.curScreen == null || !( game.curScreen.visible ) )
                {
                    // The scene updates before its status is read, so a move that completes the
                    // level is handled in the same frame.
                    current.Update( gameTime );
                    base.Update( gameTime );

                    if( current.status == Scene.Status.Done )
                    {
                        // With more than one scene left, the finished one is dropped and the next
                        // becomes current with a fresh restart copy. With exactly one left,
                        // removing it makes status report Done while current still refers to the
                        // finished scene.
                        if( scenes.Count > 1 )
                        {
                            // Remove the old scene from the scene list
                            scenes.Remove( current );
                            // Change scene to the next one in line
                            current = scenes[0];

                            // Create a restart board based on the new scene
                            char[,] tmp = new char[current.currentBoard.GetLength( 0 ), current.currentBoard.GetLength( 1 )];
                            Array.Copy( current.currentBoard, tmp, current.currentBoard.Length );
                            restart = new Scene( game, tmp, current.name );

                            // Change to start screen of new scene
                            game.cScreen = Sokoban3D.Screens.Level;
                        }
                        else if( scenes.Count == 1 )
                        {
                            scenes.RemoveAt( 0 );
                        }
                    }

                    KeyboardState state = Keyboard.GetState();

                    // Acts on the frame Escape is released: it returns to the menu and hides this
                    // component, which stops Update and Draw here.
                    if( oldKeyboardState.IsKeyDown( Keys.Escape ) && state.IsKeyUp( Keys.Escape ) )
                    {
                        game.cScreen = Sokoban3D.Screens.Menu;
                        visible = false;
                    }

                    oldKeyboardState = state;
                }
            }
        }

        public override void Draw( GameTime gameTime )
        {
            // Only draw when visible
            if( Visible )
            {
                current.Draw();
                base.Draw( gameTime );
            }
        }

        public void sceneLoad( string filename )
        {
            // loadScene returns null on IOException, so the built-in board is used instead.
            current = loadScene( filename ) ?? loadScene();
            char[,] tmp = new char[current.currentBoard.GetLength( 0 ), current.currentBoard.GetLength( 1 )];
            Array.Copy( current.currentBoard, tmp, current.currentBoard.Length );
            restart = new Scene( game, tmp, current.name );
            scenes.Add( current );
        }

        public void sceneRestart()
        {
            char[,] tmp = new char[restart.currentBoard.GetLength( 0 ), restart.currentBoard.GetLength( 1 )];
            Array.Copy( restart.currentBoard, tmp, restart.currentBoard.Length );
            // Cloning restart's board instead of reusing it keeps restart untouched for further
            // restarts.
            current = new Scene( game, tmp, current.name );

            // Replaces index 0 with the rebuilt scene; on an empty list RemoveAt(1) throws, so a
            // scene must already be queued.
            scenes.Insert( 0, current );
            scenes.RemoveAt( 1 );

            // Show start screen of scene
            game.cScreen = Sokoban3D.Screens.Level;
        }
        #endregion Methods
    }
}

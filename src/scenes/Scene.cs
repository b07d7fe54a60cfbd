using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Objects;


namespace Sokoban3D.Scenes
{
    /// <summary>
    /// One puzzle level. It owns the char board, the object manager built from it, and a camera.
    /// </summary>
    public class Scene
    {
        #region Enumerators
        public enum Status { Ongoing, Done }
        private enum Direction { Left, Right, Up, Down }
        #endregion Enumerators

        #region Fields
        private Sokoban3D game;

        private ObjectManager objectManager;
        private Camera camera;

        /// <summary>
        /// Indexed [x, y]. Codes as used here: 'f' floor, 'g' goal, 'p' player on floor, 'o' player
        /// on goal, 'b' ball on floor, 'd' ball on goal.
        /// </summary>
        private char[,] board;

        private string sceneName;
        private int keytimer = 0;
        #endregion Fields

        #region Properties
        public string name 
        { 
            get
            {
                return sceneName;
            }
            private set
            {
                sceneName = value;
            }
        }

        /// <summary>
        /// Returns the live array, which moves modify. Callers needing a snapshot must copy it.
        /// </summary>
        public char[,] currentBoard
        {
            get
            {
                return board;
            }
        }

        public Status status
        {
            get
            {
                // Completion is decided by the object manager, not by scanning the board.
                if( objectManager.checkStatus() ) return Status.Done;
                return Status.Ongoing;
            }
        }
        #endregion Properties

        #region Constructors
        public Scene( Sokoban3D game, char[,] board, string name )
        {
            this.game = game;

            this.name = name;
            this.board = board;

            // Set camera position
            camera = new Camera( game, new Vector3( 0, -30, 30 ), Vector3.Zero, Vector3.Up );

            objectManager = new ObjectManager( game );
            objectManager.initializeBoard( board );
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Moves the player one cell, or pushes a ball when the cell beyond it is floor or goal.
        /// Any other code blocks the move. The cell two ahead is read only when a ball is next, so
        /// a ball must never sit on the outer edge of the board.
        /// </summary>
        private void movePlayer( Direction dir )
        {
            int xP = objectManager.getPlayer().xPosition;
            int yP = objectManager.getPlayer().yPosition;
            int xN = xP;
            int yN = yP;
            int xNN = xP;
            int yNN = yP;
            Vector3 direc = Vector3.Zero;
            ObjectManager.Direction ballDirection = ObjectManager.Direction.Left;

            // Select direction of player travel
            switch( dir )
            {
                case Direction.Left:
                    xN--;
                    xNN -= 2;
                    direc = Vector3.Left;
                    ballDirection = ObjectManager.Direction.Left;
                    break;
                case Direction.Right:
                    xN++;
                    xNN += 2;
                    direc = Vector3.Right;
                    ballDirection = ObjectManager.Direction.Right;
                    break;
                case Direction.Up:
                    // Up increases y and Down decreases it.
                    yN++;
                    yNN += 2;
                    direc = Vector3.Up;
                    ballDirection = ObjectManager.Direction.Up;
                    break;
                case Direction.Down:
                    yN--;
                    yNN -= 2;
                    direc = Vector3.Down;
                    ballDirection = ObjectManager.Direction.Down;
                    break;
            }

            // If next object is ball
            if( board[xN, yN] == 'b' || board[xN, yN] == 'd' )
            {
                // If twice the distance in the same direction is floor change objects
                if( board[xNN, yNN] == 'f' || board[xNN, yNN] == 'g' )
                {
                    // If next object was destination alter object status
                    if( board[xN, yN] == 'd' )
                        objectManager.alterStatus( xN, yN );
                    // Switch ball and floor
                    board[xNN, yNN] = ( board[xNN, yNN] == 'f' ) ? 'b' : 'd';
                    // If object two stops away is destination alter object status
                    if( board[xNN, yNN] == 'd' )
                        objectManager.alterStatus( xNN, yNN );
                    // Switch player and ball
                    board[xN, yN] = ( board[xN, yN] == 'b' ) ? 'p' : 'o';
                    // Switch floor and player
                    board[xP, yP] = ( board[xP, yP] == 'p' ) ? 'f' : 'g';
                    // Moves ball of space away with player
                    objectManager.moveBall( ballDirection, xN, yN );
                    // Moves player
                    objectManager.getPlayer().move( direc );
                    // Record new player position
                    objectManager.getPlayer().xPosition = xN;
                    objectManager.getPlayer().yPosition = yN;
                }
            }
            // If next object is floor switch player and floor
            else if( board[xN, yN] == 'f' || board[xN, yN] == 'g' )
            {
                // Switch player and floor
                board[xN, yN] = ( board[xN, yN] == 'f' ) ? 'p' : 'o';
                // Switch floor and player
                board[xP, yP] = ( board[xP, yP] == 'p' ) ? 'f' : 'g';
                // Moves player
                objectManager.getPlayer().move( direc );
                // Record new player position
                objectManager.getPlayer().xPosition = xN;
                objectManager.getPlayer().yPosition = yN;
            }
        }

        public void Update( GameTime time )
        {
            // Counts down in milliseconds and may go well below zero while no key is pressed.
            keytimer -= time.ElapsedGameTime.Milliseconds;

            KeyboardState keyState = Keyboard.GetState();

            if( keytimer < 0 )
            {
                // If any key pressed to limit key timer
                if( keyState.GetPressedKeys().Length > 0 )
                    keytimer = 200;
                
                //Moves player left
                if( keyState.IsKeyDown( Keys.Left ) )
                    movePlayer( Direction.Left );
                //Moves player right
                if( keyState.IsKeyDown( Keys.Right ) )
                    movePlayer( Direction.Right );
                //Moves player up
                if( keyState.IsKeyDown( Keys.Up ) )
                    movePlayer( Direction.Up );
                //Moves player down
                if( keyState.IsKeyDown( Keys.Down ) )
                    movePlayer( Direction.Down );
            }

            //Moves camera in correct direction
            if( keyState.IsKeyDown( Keys.A ) )
                camera.rotate( 0.02f );

            //Moves camera in correct direction
            if( keyState.IsKeyDown( Keys.D ) )
                camera.rotate( -0.02f );

            //Resets the camera
            if( keyState.IsKeyDown( Keys.S ) )
                camera.reset();

            //Zooms camera in
            if( keyState.IsKeyDown( Keys.W ) )
                camera.zoomIn();

            //Zooms camera out
            if( keyState.IsKeyDown( Keys.X ) )
                camera.zoomOut();

            objectManager.Update( time );
        }

        public void Draw()
        {
            objectManager.drawObjects( camera );
        }

        #endregion Methods
    }
}

/*
 * Builds one level's objects from a character grid and keeps them in lists by kind for drawing.
 * Balls are also held in a board array indexed like the grid, so moveBall can move both the object
 * and its cell. Each goal keeps its own cell and an active flag, and the level counts as solved
 * when all of them are active. initializeBoard must run before Update or drawObjects, because it
 * creates the sky band and the board.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sokoban3D.Scenes;
using System.Collections.Generic;

namespace Sokoban3D.Objects
{
    public class ObjectManager
    {
        public enum Direction { Left, Right, Up, Down };
        private Sokoban3D game;
        private List<UnmovableObject> unmovableObjects;
        private List<AutonomousObject> autonomousObjects;
        private List<PlayerMovableObject> playerMovableObjects;
        private List<PlayerObject> playerObjects;
        private List<GoalObject> goalObjects;
        /// <summary>
        /// Holds only balls; every other cell, the player's included, stays null.
        /// </summary>
        private PlayerMovableObject[,] board;

        private BackGroundObject skyband;

        public ObjectManager(Sokoban3D game)
        {
            this.unmovableObjects = new List<UnmovableObject>();
            this.autonomousObjects = new List<AutonomousObject>();
            this.playerMovableObjects = new List<PlayerMovableObject>();
            this.playerObjects = new List<PlayerObject>();
            this.goalObjects = new List<GoalObject>();
            this.game = game;
        }

        /// <summary>
        /// Returns the first player placed from the grid; the list indexer throws if the map has no
        /// player.
        /// </summary>
        public PlayerObject getPlayer()
        {
            return playerObjects[0];
        }

        /// <summary>
        /// Grid index i becomes x and j becomes y. Cells sit two units apart, centred on the
        /// origin: xPos simplifies to 2i + 1 - xLength, so with xLength 5 the cells lie at -4, -2,
        /// 0, 2 and 4. Floors, walls and goals sit at z 0, balls at 1 and the player at 2. Balls
        /// and players also get a floor underneath, except 'o', which puts a goal under the player
        /// instead. 'c', 'e' and any unlisted character add nothing.
        /// </summary>
        public void initializeBoard(char[,] board)
        {
            int xLength = board.GetLength(0);
            int yLength = board.GetLength(1);
            skyband = new BackGroundObject(game.gameContent.skyband, Vector3.Zero, Matrix.Identity);
            this.board = new PlayerMovableObject[xLength, yLength];
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    float xPos = (2 * (i + 1)) - (2 * xLength / 2.0f) - 1;
                    float yPos = (2 * (j + 1)) - (2 * yLength / 2.0f) - 1;
                    this.board[i, j] = null;
                    switch (board[i, j])
                    {
                        case 'f':
                            if (game.gameContent.floor == null)
                                throw new System.NullReferenceException();
                            UnmovableObject floor = new UnmovableObject(game.gameContent.floor, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)));
                            unmovableObjects.Add(floor);
                            break;
                        case 'w':
                            UnmovableObject wall = new UnmovableObject(game.gameContent.wall, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)));
                            unmovableObjects.Add(wall);
                            break;
                        case 'g':
                            GoalObject g = new GoalObject(game.gameContent.goal, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)), i, j);
                            g.active = false;
                            goalObjects.Add(g);
                            break;
                        case 'b':
                            PlayerMovableObject ball = new PlayerMovableObject(game.gameContent.ball, new Vector3(xPos, yPos, 1), Matrix.Identity, 2);
                            playerMovableObjects.Add(ball);
                            floor = new UnmovableObject(game.gameContent.floor, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)));
                            unmovableObjects.Add(floor);
                            this.board[i, j] = ball;
                            break;
                        case 'p':
                            PlayerObject player = new PlayerObject(game.gameContent.player, new Vector3(xPos, yPos, 2), Matrix.CreateRotationX(MathHelper.ToRadians(90)), 2, i, j);
                            playerObjects.Add(player);
                            floor = new UnmovableObject(game.gameContent.floor, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)));
                            unmovableObjects.Add(floor);
                            break;
                        case 'd':
                            g = new GoalObject(game.gameContent.goal, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)), i, j);
                            g.active = true;
                            goalObjects.Add(g);
                            ball = new PlayerMovableObject(game.gameContent.ball, new Vector3(xPos, yPos, 1), Matrix.Identity, 2);
                            playerMovableObjects.Add(ball);
                            floor = new UnmovableObject(game.gameContent.floor, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)));
                            unmovableObjects.Add(floor);
                            this.board[i, j] = ball;
                            break;
                        case 'o':
                            g = new GoalObject(game.gameContent.goal, new Vector3(xPos, yPos, 0), Matrix.CreateRotationX(MathHelper.ToRadians(90)), i, j);
                            g.active = false;
                            goalObjects.Add(g);
                            player = new PlayerObject(game.gameContent.player, new Vector3(xPos, yPos, 2), Matrix.CreateRotationX(MathHelper.ToRadians(90)), 2, i, j);
                            playerObjects.Add(player);
                            break;
                        case 'c':
                            break;
                        case 'e':
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the ball at (i, j) by one cell. The reference is first copied to the target cell,
        /// then moved through the old cell, and the old cell is cleared last, because clearing it
        /// first would leave nothing to move. Up and Down change j, which matches the y axis. The
        /// caller must make sure a ball is at (i, j) and that the target cell lies inside the
        /// board.
        /// </summary>
        public void moveBall(Direction dir, int i, int j)
        {
            switch (dir)
            {
                case (Direction.Left):
                    board[i - 1, j] = board[i, j];
                    board[i, j].move(Vector3.Left);
                    board[i, j] = null;
                    break;
                case (Direction.Right):
                    board[i + 1, j] = board[i, j];
                    board[i, j].move(Vector3.Right);
                    board[i, j] = null;
                    break;
                case (Direction.Up):
                    board[i, j + 1] = board[i, j];
                    board[i, j].move(Vector3.Up);
                    board[i, j] = null;
                    break;
                case (Direction.Down):
                    board[i, j - 1] = board[i, j];
                    board[i, j].move(Vector3.Down);
                    board[i, j] = null;
                    break;
            }
        }

        /// <summary>
        /// Returns false at the first inactive goal; with no goals at all it returns true.
        /// </summary>
        public bool checkStatus()
        {
            foreach (GoalObject go in goalObjects)
                if (!go.active)
                    return false;
            return true;
        }

        /// <summary>
        /// Toggles rather than sets, so two calls for the same cell restore the original flag, and
        /// a cell with no goal is left unchanged.
        /// </summary>
        public void alterStatus(int x, int y)
        {
            foreach (GoalObject go in goalObjects)
                if (go.xPosition == x && go.yPosition == y)
                    go.active = !go.active;
        }

        public void Update(GameTime gametime)
        {
            skyband.Update(gametime);
        }

        public void drawObjects(Camera camera)
        {
            // The sky band is drawn with clockwise culling, the opposite winding to the rest.
            // Culling and the depth state are then reset before the level objects are drawn.
            game.GraphicsDevice.RasterizerState = RasterizerState.CullClockwise;
            skyband.draw(camera);
            game.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            foreach (UnmovableObject go in unmovableObjects)
                go.draw(camera);

            foreach (AutonomousObject ao in autonomousObjects)
                ao.draw(camera);

            foreach (PlayerMovableObject pmo in playerMovableObjects)
                pmo.draw(camera);

            foreach (PlayerObject po in playerObjects)
                po.draw(camera);

            foreach (GoalObject go in goalObjects)
                go.draw(camera);
        }
    }
}

/*
 * Plays the shipped levels through GameDriver. It checks the level title screen and the first
 * board, traces the push rules move by move on level 1, runs all five levels with the Solutions
 * moves, and tests the camera keys by comparing whole rendered frames. GameMenuTests also uses
 * Solutions and Level1, to continue a loaded game and to recognise a fresh level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Screens;
using Xunit;

namespace Sokoban3D.Tests
{
    public class LevelTests
    {
        // A solution of each shipped level, Content/Maps/level1.map to level5.map
        public static readonly string[] Solutions =
        {
            "RUULLLULDRRRRDDLURULLLDDLLLUURRDRDLUUURDD",
            "LUUURRDURRDLLULLDDDRRUUDDLLUURURRLDLLDDRRUURUL",
            "DDDLLUURURDDURRDLULLLDDDRRRULDLLUUURRDDUURRDLULD",
            "ULLDDUULLLDDRRDDLUDRRRULRRUUULLDDUULLLDDRRDRULLLUURRRDDD",
            "RDDLDLDLURRRDLULLULLDRRRRDRUUUDDLLLULLUURDRLDLDRRRRDRULLLDRR"
        };

        /// <summary>
        /// Level 1's starting board in GameDriver.Board's form: six rows of nine cells, top row
        /// first. GameMenuTests.Played is this board after the moves RUULL.
        /// </summary>
        public const string Level1 = "eewwwweee wwwffwwww wfffffbfw wfwffwbfw wfgfgwpfw wwwwwwwww";

        [Fact]
        public void NewGameShowsTheFirstLevelAndEnterStartsPlay()
        {
            GameDriver.Play(driver =>
            {
                // The start menu begins with New game selected, so Enter alone leads to the level
                // 1 title. That title item has two leading spaces.
                driver.Press(Keys.Enter);
                Assert.IsType<LevelStartScreen>(driver.Screen);
                Assert.Equal("  LEVEL1", driver.Items[0]);
                driver.Press(Keys.Enter);
                Assert.Null(driver.Screen);
                Assert.Equal(Level1, driver.Board);
            });
        }

        [Fact]
        public void ArrowKeysMoveThePlayerAndPushBallsAsTheRulesSay()
        {
            GameDriver.Play(driver =>
            {
                driver.Press(Keys.Enter, Keys.Enter);
                // a ball behind the ball stops the push
                driver.Move("U");
                Assert.Equal(Level1, driver.Board);
                // a ball pushed onto floor
                driver.Move("RUUL");
                Assert.Equal("eewwwweee wwwffwwww wffffbpfw wfwffwbfw wfgfgwffw wwwwwwwww", driver.Board);
                // a wall stops the push
                driver.Move("LLULDDD");
                Assert.Equal("eewwwweee wwwffwwww wfffffffw wfwpfwbfw wfgbgwffw wwwwwwwww", driver.Board);
                // the player walks onto a goal, and a ball is pushed onto a goal
                driver.Move("RD");
                Assert.Equal("eewwwweee wwwffwwww wfffffffw wfwffwbfw wfgbowffw wwwwwwwww", driver.Board);
                driver.Move("L");
                Assert.Equal("eewwwweee wwwffwwww wfffffffw wfwffwbfw wfdpgwffw wwwwwwwww", driver.Board);
            });
        }

        [Fact]
        public void FiveLevelsPlayThroughToTheEndScreen()
        {
            GameDriver.Play(driver =>
            {
                driver.Press(Keys.Enter);
                // Each level is announced by a LevelStartScreen titled LEVEL1 to LEVEL5. Enter
                // starts it and Solutions[level - 1] clears it, which brings up the next title, or
                // the EndScreen after level 5.
                for (int level = 1; level <= 5; level++)
                {
                    Assert.IsType<LevelStartScreen>(driver.Screen);
                    Assert.Equal("  LEVEL" + level, driver.Items[0]);
                    driver.Press(Keys.Enter);
                    driver.Move(Solutions[level - 1]);
                }
                Assert.IsType<EndScreen>(driver.Screen);
                // Enter on the end screen goes back to the start menu.
                driver.Press(Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);
            });
        }

        [Fact]
        public void CameraKeysTurnAndZoomTheViewAndSPutsItBack()
        {
            GameDriver.Play(driver =>
            {
                driver.Press(Keys.Enter, Keys.Enter);
                // A snapshot of the untouched view after one drawn frame.
                Color[] start = Frame(driver);
                foreach (Keys key in new[] { Keys.A, Keys.D, Keys.W, Keys.X })
                {
                    // Holding each camera key for ten frames must change the image, and one press
                    // of S must bring back exactly the starting pixels. So S has to reset the view
                    // exactly, not just roughly.
                    driver.Hold(key, 10);
                    Assert.NotEqual(start, Frame(driver));
                    driver.Press(Keys.S);
                    Assert.Equal(start, Frame(driver));
                }
            });
        }

        /// <summary>
        /// Draws one more frame and copies the whole back buffer, width times height pixels, into
        /// an array that Assert.Equal compares element by element.
        /// </summary>
        static Color[] Frame(GameDriver driver)
        {
            driver.Frames(1);
            GraphicsDevice device = driver.Game.GraphicsDevice;
            Color[] pixels = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
            device.GetBackBufferData(pixels);
            return pixels;
        }
    }
}

/*
 * Tests the menu that Escape opens during play, using a real game run through GameDriver. Each
 * test first plays the opening moves of level 1 and opens the menu with PlayAndOpenTheMenu. It
 * then picks an entry by pressing Down as many times as that entry's index in Resume, Save Game,
 * Load Game, Restart, Main Menu, and checks the screen, the board or the save file. Play deletes
 * the Save folder before each game, so any save a test reads is one it wrote itself.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Sokoban3D.Screens;
using Xunit;

namespace Sokoban3D.Tests
{
    public class GameMenuTests
    {
        // Level 1 after its first pushes (LevelTests.Solutions[0] goes on from here)
        const string Played = "eewwwweee wwwffwwww wfffbpffw wfwffwbfw wfgfgwffw wwwwwwwww";

        static void PlayAndOpenTheMenu(GameDriver driver)
        {
            // The first Enter picks New game on the start menu and the second leaves the level
            // title screen.
            driver.Press(Keys.Enter, Keys.Enter);
            // RUULL are the first five moves of LevelTests.Solutions[0], which is why the load
            // test goes on with Substring(5).
            driver.Move("RUULL");
            Assert.Equal(Played, driver.Board);
            driver.Press(Keys.Escape);
        }

        [Fact]
        public void EscapeShowsTheGameMenuAndResumeReturnsToTheSameBoard()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                Assert.IsType<MenuScreen>(driver.Screen);
                Assert.Equal(new[] { "Resume", "Save Game", "Load Game", "Restart", "Main Menu" }, driver.Items);
                // Enter on the first entry, Resume, closes the menu. The extra L push then shows
                // that play goes on from Played rather than from a fresh level.
                driver.Press(Keys.Enter);
                Assert.Null(driver.Screen);
                driver.Move("L");
                Assert.Equal("eewwwweee wwwffwwww wffbpfffw wfwffwbfw wfgfgwffw wwwwwwwww", driver.Board);
            });
        }

        [Fact]
        public void SaveGameWritesTheBoardAsPlayed()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                // Down moves to Save Game. The save file's lines are columns, so Picture turns
                // them into the same row form as Board before comparing.
                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal(Played, GameDriver.Picture(File.ReadAllLines(Path.Combine("Save", "level1.sav"))));
            });
        }

        [Fact]
        public void LoadGameGoesOnFromTheSavedBoardAndTheLevelsAfterIt()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                // Saves, then three more Downs move from Save Game (index 1) to Main Menu (index
                // 4), so the menu stays open after saving and keeps its selection.
                driver.Press(Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);
                // New game starts level 1 from scratch, so the earlier play is not carried over.
                driver.Press(Keys.Enter, Keys.Enter);
                Assert.Equal(LevelTests.Level1, driver.Board);
                // the game menu still has Main Menu selected
                driver.Press(Keys.Escape, Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);

                // Down then Enter on the start menu opens Load Game. Its list holds the one save,
                // then two ways back.
                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal("LoadScreen", driver.Screen.GetType().Name);
                Assert.Equal(new[] { "level1.sav", "Game Menu", "Main Menu" }, driver.Items);
                driver.Press(Keys.Enter);
                Assert.Null(driver.Screen);
                Assert.Equal(Played, driver.Board);

                // Finishing level 1 from the loaded board leads to the level 2 title, so a loaded
                // game keeps the level order.
                driver.Move(LevelTests.Solutions[0].Substring(5));
                Assert.IsType<LevelStartScreen>(driver.Screen);
                Assert.Equal("  LEVEL2", driver.Items[0]);
            });
        }

        [Fact]
        public void RestartPutsTheLevelBackAsItBegan()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                // Three Downs reach Restart (index 3).
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.Null(driver.Screen);
                Assert.Equal(LevelTests.Level1, driver.Board);
            });
        }

        [Fact]
        public void MainMenuReturnsToTheStartMenu()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                // Four Downs reach Main Menu (index 4).
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);
            });
        }

        [Fact]
        public void LoadingASaveWhoseFileIsGonePlaysTheBuiltInBoard()
        {
            GameDriver.Play(driver =>
            {
                PlayAndOpenTheMenu(driver);
                // Saves, then Down moves from Save Game to Load Game to open the load list. The
                // file is deleted only after the list is built, so the list still shows
                // level1.sav.
                driver.Press(Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);
                Assert.Equal("level1.sav", driver.Items[0]);
                File.Delete(Path.Combine("Save", "level1.sav"));
                driver.Press(Keys.Enter);
                // With its file gone, the entry still starts play, on scene1 with Level1's
                // built-in board.
                Assert.Null(driver.Screen);
                Assert.Equal("scene1", driver.Scenes.sceneName);
                Assert.Equal(LevelTests.Level1, driver.Board);
            });
        }
    }
}

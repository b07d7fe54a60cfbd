/*
 * Checks the start menu that a new game shows first: its entries and selection, the Options sound
 * toggle and its effect on MediaPlayer, the Help screen and its two ways back, and that Quit
 * raises the game's Exiting event. Each test picks an entry by pressing Down as many times as its
 * index in New game, Load Game, Options, Help, Quit.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Sokoban3D.Screens;
using Xunit;

namespace Sokoban3D.Tests
{
    public class StartMenuTests
    {
        [Fact]
        public void StartMenuListsItsEntriesAndTheArrowsMoveTheSelection()
        {
            GameDriver.Play(driver =>
            {
                // Play has already run one frame, so the start screen is showing before any key is
                // pressed.
                Assert.IsType<StartScreen>(driver.Screen);
                Assert.Equal(new[] { "New game", "Load Game", "Options", "Help", "Quit" }, driver.Items);
                Assert.Equal(0, driver.Screen.menu.SelectedIndex);
                driver.Press(Keys.Down, Keys.Down);
                Assert.Equal(2, driver.Screen.menu.SelectedIndex);
                driver.Press(Keys.Up);
                Assert.Equal(1, driver.Screen.menu.SelectedIndex);
            });
        }

        [Fact]
        public void OptionsTurnsTheSoundOffAndOnAgain()
        {
            GameDriver.Play(driver =>
            {
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                // Options is index 2. Its first item shows the sound setting as True or False.
                driver.Press(Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<OptionsScreen>(driver.Screen);
                Assert.Equal(new[] { "Sounds True", "Main Menu" }, driver.Items);

                // Enter toggles the setting in place: the screen stays, the selection stays on the
                // item and the music stops. A second Enter starts the music again.
                driver.Press(Keys.Enter);
                Assert.Equal(new[] { "Sounds False", "Main Menu" }, driver.Items);
                Assert.Equal(0, driver.Screen.menu.SelectedIndex);
                Assert.Equal(MediaState.Stopped, MediaPlayer.State);

                driver.Press(Keys.Enter);
                Assert.Equal("Sounds True", driver.Items[0]);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                driver.Press(Keys.Down, Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);
            });
        }

        [Fact]
        public void HelpOpensAndEnterOrEscapeReturnsToTheStartMenu()
        {
            GameDriver.Play(driver =>
            {
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.IsType<HelpScreen>(driver.Screen);
                driver.Press(Keys.Escape);
                Assert.IsType<StartScreen>(driver.Screen);

                // The start menu still has Help selected, so Enter alone opens it again.
                driver.Press(Keys.Enter);
                Assert.IsType<HelpScreen>(driver.Screen);
                driver.Press(Keys.Enter);
                Assert.IsType<StartScreen>(driver.Screen);
            });
        }

        [Fact]
        public void QuitEndsTheGame()
        {
            GameDriver.Play(driver =>
            {
                bool exiting = false;
                // The flag is set from the Exiting event. The check comes one frame after the
                // frame that follows the Enter.
                driver.Game.Exiting += (sender, e) => exiting = true;
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                driver.Frames(1);
                Assert.True(exiting);
            });
        }
    }
}

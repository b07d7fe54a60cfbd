using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sokoban3D.Tests
{
    // Drives the real game: every game of the run on one thread (MonoGame keeps its graphics calls
    // on the first thread that used it), one frame at a time, with keys put into MonoGame's own key list.
    class GameDriver
    {
        /// <summary>
        /// Every queued action runs on this one thread, in the order it was added. Each game of the
        /// run is built, played and disposed here.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static GameDriver()
        {
            // A background thread, so the test host can exit while this loop still waits for more
            // work.
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        }

        public readonly Sokoban3D Game;
        /// <summary>
        /// MonoGame's own static list of held keys. Any key in it reads as held on the next frame.
        /// </summary>
        List<Keys> keys;

        GameDriver(Sokoban3D game)
        {
            Game = game;
        }

        // Starts a new game in the output folder, with no saves, and runs the test on it
        public static void Play(Action<GameDriver> test)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        // Paths such as "Save" resolve against the output folder. Deleting "Save"
                        // means no earlier test's saves show up.
                        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
                        if (Directory.Exists("Save"))
                            Directory.Delete("Save", true);
                        using (Sokoban3D game = new Sokoban3D())
                        {
                            GameDriver driver = new GameDriver(game);
                            // After this first frame the start screen is up, before the test sees
                            // the game.
                            game.RunOneFrame();
                            // Private field read by name, so renaming it inside MonoGame breaks
                            // every test.
                            driver.keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                            test(driver);
                        }
                    }
                    catch (Exception e)
                    {
                        // Captured here and rethrown on the test thread, so xUnit reports the
                        // failing assertion with its own stack.
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    // Set after the catch, so the waiting test thread always wakes, even when the
                    // test failed.
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void Press(params Keys[] pressed)
        {
            foreach (Keys key in pressed)
                Hold(key, 1);
        }

        public void Hold(Keys key, int frames)
        {
            // A key that is already held, pressed again, needs the release frame below between the
            // two presses to count twice.
            keys.Add(key);
            Frames(frames);
            keys.Remove(key);
            // One frame with the key released, so the next press reads as a new press.
            Frames(1);
        }

        // Plays moves written as U, D, L, R, each after the player's 200 ms wait since the last key
        public void Move(string moves)
        {
            foreach (char move in moves)
            {
                // At MonoGame's default 60 frames a second, 12 frames is 200 ms. Press adds 2 more
                // frames, so each move takes 14 frames.
                Frames(12);
                // Any letter other than U, D or L counts as Right.
                Press(move == 'U' ? Keys.Up : move == 'D' ? Keys.Down : move == 'L' ? Keys.Left : Keys.Right);
            }
        }

        public Screens.Screen Screen
        {
            get { return Game.curScreen; }
        }

        public Scenes.SceneManager Scenes
        {
            get { return (Scenes.SceneManager)typeof(Sokoban3D).GetField("sceneManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        // The current level's board as the player first sees it: top row first, rows joined by spaces
        public string Board
        {
            get
            {
                Scenes.Scene scene = (Scenes.Scene)typeof(Scenes.SceneManager).GetField("current", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scenes);
                char[,] board = scene.currentBoard;
                string[] lines = new string[board.GetLength(0)];
                for (int x = 0; x < lines.Length; x++)
                    for (int y = 0; y < board.GetLength(1); y++)
                        lines[x] += board[x, y];
                // lines[x] is column x, read with y upward.
                return Picture(lines);
            }
        }

        // Turns the lines of a map or save file, a column of the board each from the bottom up, into rows
        public static string Picture(string[] lines)
        {
            // Every line must be at least as long as the first, and an empty array throws.
            // Example: {"ab", "cd"} gives "bd ac".
            string[] rows = new string[lines[0].Length];
            for (int row = 0; row < rows.Length; row++)
                foreach (string line in lines)
                    rows[row] += line[rows.Length - 1 - row];
            return string.Join(" ", rows);
        }

        public string[] Items
        {
            // Only valid while a screen shows. With Screen null, during play, this throws.
            get { return (string[])typeof(Screens.Menu).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Screen.menu); }
        }
    }
}

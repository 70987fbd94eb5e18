using System;
using System.IO;
using Assets.Rafting3d.Scripts.Models;
using Rafting3d.Example;
using UnityEngine;
using Xunit;

namespace Rafting3d.Tests
{
    /// <summary>Starts the game as the example does, with saved progress in a file of the test's own.</summary>
    public static class Game
    {
        /// <summary>The tests' saved-progress files, deleted when the tests end.</summary>
        private static readonly string PrefsFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rafting3d-" + Guid.NewGuid())).FullName;

        static Game()
        {
            // Files are removed only at process exit, so a test can reopen its prefs file with a
            // new Player.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(PrefsFolder, true);
        }

        public static string NewPrefsFile(string json = "{}")
        {
            var file = Path.Combine(PrefsFolder, Guid.NewGuid() + ".json");
            File.WriteAllText(file, json);
            return file;
        }

        public static Player Start(int seed = 1, string prefsFile = null)
        {
            // With no file given, each game gets a fresh "{}" file, so runs never share saved
            // progress.
            return new Player(seed, prefsFile ?? NewPrefsFile());
        }

        /// <summary>A player who has seen the tutorial.</summary>
        public static Player StartSeasoned(int seed = 1)
        {
            return Start(seed, NewPrefsFile("{\"GameStateModel.TutorialHasEverShown\":1}"));
        }

        /// <summary>Lets the game run until the condition holds, for at most the given seconds; true if it came.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 60)
        {
            // Counts down in fixed steps and steps only while the condition is false. With a step
            // of 0.02, 60 seconds allow 3000 steps. The check after the loop catches a condition
            // met on the last step.
            for (var frames = seconds / Engine.FixedStep; frames > 0 && !condition(); frames--)
                Engine.Step();
            return condition();
        }

        /// <summary>Lets the run go on (no taps) until the Game Over screen is up and takes clicks.</summary>
        public static void PlayUntilGameOver(Player player)
        {
            var model = player.Get<GameStateModelBase>();
            Assert.True(RunUntil(() => model.CurrentUIState.Value == UIStateType.GameOver));
            player.Do("wait 1.5");
        }
    }
}

using System;
using System.IO;
using Rafting3d.Example;

namespace Rafting3d.Tests
{
    /// <summary>Starts the game as the example does, with saved progress in a file of the test's own.</summary>
    public static class Game
    {
        public static Player Start(int seed = 1, string prefsFile = null)
        {
            return new Player(seed, prefsFile ?? Path.Combine(Path.GetTempPath(), "rafting3d-" + Guid.NewGuid() + ".json"));
        }
    }
}

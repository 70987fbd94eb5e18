using System;

namespace Rafting3d.Example
{
    /// <summary>
    /// Plays the host: makes the scene's one object, the game's root, then reads a command a line and prints the screen
    /// after each. Commands: a UI handler's name, optionally with an index (OnPlayClicked, OnPointerClick 3), tap,
    /// wait S, focus true|false, quit. --seed N fixes the river. Progress is kept in the file RAFTING3D_PREFS names.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var seed = Array.IndexOf(args, "--seed");
            var player = new Player(seed >= 0 ? int.Parse(args[seed + 1]) : (int?)null, null);
            Console.WriteLine(player.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && player.Do(line))
                Console.WriteLine(player.Screen());
        }
    }
}

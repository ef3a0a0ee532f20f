// The start: builds the game's scene, boots it to the title page and plays the lines typed on
// standard input, printing what the player sees after each.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string seed = Environment.GetEnvironmentVariable("EXAMPLE_SEED");
            Scene.Build(seed == null ? 1 : int.Parse(seed));
            Play play = new Play { FrameMilliseconds = 5 };
            if (!play.Boot())
            {
                Console.WriteLine("the game did not reach its title page");
                foreach (string e in Engine.Errors) Console.Error.WriteLine(e);
                return 1;
            }
            Console.WriteLine(play.State());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string problem = play.Do(line);
                Console.WriteLine("> " + line.Trim() + (problem == null ? "" : "   (" + problem + ")"));
                Console.WriteLine(play.State());
            }
            Engine.Quit();
            return 0;
        }
    }
}

// Starts the game as Unity would and reads commands from standard input, one a line:
//   press OBJECT METHOD [ARG] | trace R,C R,C ... | key back | wait SECONDS | show
// With --prefs FILE the saved preferences are read from that file and written back after each command.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefs = args.Length == 2 && args[0] == "--prefs" ? args[1] : null;
            if (prefs != null) PlayerPrefs.LoadFrom(prefs);
            Scenes.Boot();
            Console.WriteLine("Menu loaded. Commands: press OBJECT METHOD [ARG], trace R,C R,C ..., key back, wait SECONDS, show");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string output = Commands.Run(line);
                if (output != "") Console.WriteLine(output);
                if (prefs != null) PlayerPrefs.SaveTo(prefs);
            }
        }
    }
}

// The start: Unity would load the scenes and run the player loop; here this program does that part.
// It registers the scene list, loads the first scene (or the one named on the command line) and
// reads input commands from standard input until `quit` or the end of input.
using System;
using UnityEngine;

namespace Play
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Scenes.Register();
            Host.Start(args.Length > 0 ? args[0] : null);
            Commands.Run(Console.In, Console.Out);
            PlayerPrefs.Save();
        }
    }
}

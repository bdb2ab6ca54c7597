/*
 * Sets up the engine with a prefs file beside the executable, applies the command-line flags,
 * starts the game, then executes console lines until input ends or quit is given.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game and reads the player's commands. Settings: --cheats, --levels URL, -v.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Setup(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
        // Flags are applied after Setup and before Start, so they are in place when the loader
        // scene runs; unknown arguments are ignored.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--cheats":
                    GlobalSetup.cheats = true;
                    break;
                case "--levels":
                    // Takes the next argument as the address.
                    ServerSetup.LevelsServerAddress = args[++i];
                    break;
                case "-v":
                    EngineHost.Log = Console.WriteLine;
                    break;
            }
        }
        GameHost.Start();
        Console.WriteLine("Commands: run S, mouse X Y, press B, release B, key K, hold K, let K, click LABEL, call Type.Method [args], screen W H, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null && GameHost.Execute(line))
        {
        }
    }
}

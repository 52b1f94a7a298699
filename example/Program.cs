// Plays Unity's part for the game: builds the scenes, runs the frames and feeds the player's
// pointer from commands typed on standard input, one a line (see README).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        int? seed = seedAt >= 0 && seedAt + 1 < args.Length ? int.Parse(args[seedAt + 1]) : null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WEB_REQUEST_BASE")))
            Environment.SetEnvironmentVariable("UNITY_WEB_REQUEST_BASE", "http://127.0.0.1:8099/");
        Host.Start(Environment.GetEnvironmentVariable("MOUSE_PATH_DATA"), seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Run(line)) break;
        }
    }
}

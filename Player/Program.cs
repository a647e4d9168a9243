using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The Player: starts the scene named by the argument (default RiddleLoadingScene) and reads one
/// command a line from standard input until it ends. Saved data goes to $RIDDLE_DATA, or
/// ./PlayerData.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : Scenes.Loading;
        string data = Environment.GetEnvironmentVariable("RIDDLE_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
        Host.Start(scene, data);
        Host.Wait(0.1f); // a device gives no touch before its first frames have run
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Engine.Write("> " + line);
            try { Host.Execute(line); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Engine.Write("Cannot do that: " + e.Message);
            }
        }
    }
}

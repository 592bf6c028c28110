using System;
using UnityEngine;

/// <summary>dotnet run --project example [-- --prefs FILE --log FILE]: the game on typed lines (send, set, key, touch,
/// release, wait, show, quit). The save is kept in prefs.json in the working folder, the device log in game.log.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "prefs.json", log = "game.log";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--log") log = args[i + 1];
        }
        Host.Start(prefs, log);
        Console.WriteLine("scene 0 loaded");
        int scene = EngineHost.LoadedScene;
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                string output = Host.Execute(line);
                if (output != null) Console.WriteLine(output);
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            if (EngineHost.LoadedScene != scene) { scene = EngineHost.LoadedScene; Console.WriteLine("scene " + scene + " loaded"); }
        }
        if (EngineHost.QuitRequested) Console.WriteLine("application quit");
        Debug.LogFile = null;
        return 0;
    }
}

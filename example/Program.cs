using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: dotnet run --project example -- INPUT [DATA], where INPUT is an
/// input file and DATA the folder Application.persistentDataPath names (default ./save).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- INPUT [DATA]");
            return 2;
        }
        string data = args.Length > 1 ? args[1] : "save";
        Directory.CreateDirectory(data);
        Engine.Reset();
        Application.persistentDataPath = Path.GetFullPath(data);
        Scenes.Register();
        Runner.Run(File.ReadAllLines(args[0]));
        return 0;
    }
}

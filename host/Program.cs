using System;
using System.IO;

/// <summary>
/// The start: dotnet run --project host [-- --data FOLDER] [--offline]. Reads one command a line
/// and prints what the screen shows after each; --offline starts on a device with no network.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "truck-game-save");
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        var host = new Host(data, Array.IndexOf(args, "--offline") >= 0);
        Console.Write(host.Describe());
        string line;
        while (!UnityEngine.Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(host.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        return 0;
    }
}

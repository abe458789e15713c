// The start: builds the game's (or the SDK sample's) scene and plays the engine's loop on typed lines.
// dotnet run --project host -- game [--data DIR]
// dotnet run --project host -- sample [--data DIR]
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string level = args.Length > 0 ? args[0] : "game";
        if (level != "game" && level != "sample")
        {
            Console.Error.WriteLine("usage: host game|sample [--data DIR]");
            return 2;
        }
        int data = Array.IndexOf(args, "--data");
        string dataPath = Path.GetFullPath(data >= 0 && data + 1 < args.Length ? args[data + 1] : "save");
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        using (var server = new GameServer())
        {
            var runner = new Runner(level, dataPath, server.Url);
            Console.WriteLine("[" + level + "] save data in " + dataPath + ", game server stand-in at " + server.Url);
            Console.Write(runner.Begin());
            string line;
            while (!runner.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(runner.Run(line));
            }
        }
        return 0;
    }
}

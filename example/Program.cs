// The example: the host that starts the game on the engine's stand-in and does the engine's part.
// Usage: dotnet run --project example [build index, default 0] [demo]
// It reads one command a line from standard input (see Commands.Help) and prints every log line.
using System;
using UnityEngine;

int start = args.Length > 0 ? int.Parse(args[0]) : 0;
bool demo = args.Length > 1 && args[1] == "demo";
EngineHost.LogWritten += Console.WriteLine;
Scenes.Start(start, demo);
Console.WriteLine(Commands.Help);
string line;
while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
    Console.WriteLine("> " + line.Trim());
    string answer = Commands.Execute(line);
    if (answer == null) break;
    Console.WriteLine(answer);
}
PlayerPrefs.Save();

// Starts a scene as the engine would and runs it from commands on standard input (see README.md):
//   dotnet run --project example -- SCENE [--android] [--data DIR]
using System;
using System.IO;
using System.Linq;

string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "steps-example");
int dataAt = Array.IndexOf(args, "--data");
if (dataAt >= 0) data = args[dataAt + 1];
string scene = args.Where((a, i) => !a.StartsWith("--") && (dataAt < 0 || i != dataAt + 1)).FirstOrDefault() ?? "intro";

var runner = new Runner(data, args.Contains("--android"));
runner.Open(scene).ForEach(Console.WriteLine);
string line;
while (!UnityEngine.Application.quitting && (line = Console.ReadLine()) != null)
    runner.Do(line).ForEach(Console.WriteLine);

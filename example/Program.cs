// Starts a scene and runs a file of commands (standard input when no file is named):
//   dotnet run --project example -- menu example/menu.txt
// Scenes: menu, menu-simple, game, pad. Run from the repo root, so that Assets/ is found.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1 || !Scenes.Builders.ContainsKey(args[0]))
		{
			Console.Error.WriteLine("usage: example SCENE [COMMANDS-FILE]; scenes: " + string.Join(", ", Scenes.Builders.Keys));
			return 2;
		}
		var host = new Host(Console.Out);
		host.Open(args[0]);
		using (var commands = args.Length > 1 ? File.OpenText(args[1]) : Console.In)
			host.RunAll(commands);
		return 0;
	}
}

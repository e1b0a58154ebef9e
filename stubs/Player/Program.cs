// The player: Player [scene] [--script FILE | --do "cmd; cmd"] [--frames N]
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = null, script = null; int? frames = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--script" && i + 1 < args.Length) script = File.ReadAllText(args[++i]);
				else if (args[i] == "--do" && i + 1 < args.Length) script = args[++i];
				else if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
				else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: Player [scene] [--script FILE | --do \"cmd; cmd\"] [--frames N]"); return 2; }
				else scene = args[i];
			}
			// A Unity player runs until it quits, but this one stops: after 300 frames without a
			// script, or, with a script, after its commands and any --frames count.
			Runner.Run(scene ?? "splash", script, frames ?? (script == null ? 300 : 0));
			return 0;
		}
	}
}

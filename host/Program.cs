// The start: lays out the game's scenes (Scenes.cs and the *Scene.cs files), runs the frames through the engine
// stand-in, reads typed commands from standard input and prints what the screen shows.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			Engine.Report = Console.WriteLine;
			var driver = Driver.Start();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (line == "quit") break;
				var error = driver.Run(line);
				if (error != null) Console.WriteLine(error);
			}
			return 0;
		}
	}
}

// The player program: does Unity's part for the game and takes the player's input as commands on standard input.
// The first argument, if given, is the save folder.
using System;

namespace UnityPlayer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length > 0)
				UnityEngine.Application.persistentDataPath = args[0];

			UnityRunner runner = new UnityRunner();
			runner.Start();
			string line;
			while ((line = Console.ReadLine()) != null && runner.Execute(line, Console.Out))
			{
			}
		}
	}
}

using System.IO;
using UnityEngine;
using UnityPlayer;

// The game, the engine and the Unity stand-in keep static state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Candy.Tests
{
	/// <summary>Starts the game as UnityPlayer does, each time with its own save folder.</summary>
	static class Play
	{
		public static string NewSaveFolder()
		{
			// Each call makes a new temporary folder, so a save written by one test is never read
			// by another.
			return Directory.CreateTempSubdirectory("candy-tests").FullName;
		}

		/// <summary>The host started and one frame run: the intro is playing.</summary>
		public static UnityRunner Start(string saveFolder = null)
		{
			// Set before the host starts, so the game reads and writes its save in this folder.
			Application.persistentDataPath = saveFolder ?? NewSaveFolder();
			UnityRunner runner = new UnityRunner();
			runner.Start();
			runner.Frame();
			return runner;
		}

		/// <summary>The intro skipped as a player skips it (any key shows Skip, then Skip): play starts in the bedroom.</summary>
		public static UnityRunner InBedroom(string saveFolder = null)
		{
			UnityRunner runner = Start(saveFolder);
			// Return only brings up the Skip button; Tab is then taken as Skip.
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.Tab);
			// Gives the change from the intro to the bedroom time to finish.
			runner.Wait(0.5f);
			return runner;
		}
	}
}

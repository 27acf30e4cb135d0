/*
 * Checks engine parts on their own, without the game running: the save store across Save and Load,
 * the input manager's mapped keys over hand-stepped frames, a scripted sequence in a bare scene,
 * and the weighted random bucket. The input test sets keys in the static Input class and steps
 * frames itself, so it releases them at the end for the tests that follow.
 */
using System.Collections.Generic;
using PixelEngine;
using UnityEngine;
using Xunit;

namespace Candy.Tests
{
	public class EngineTests
	{
		[Fact]
		public void SaveStateWrittenByOneRunIsReadBackByTheNextLoad()
		{
			// A fresh folder, so Load starts from nothing.
			Application.persistentDataPath = Play.NewSaveFolder();
			PixSaveState.Load();
			PixSaveState.SetBool("PlayedIntro", true);
			PixSaveState.SetInt("NumCandy", 12);
			// The value mixes a comma, newline, tab and backslash to check they come back
			// unchanged after writing and reading.
			PixSaveState.SetString("PumpkinCarving", "1,2\n3\t4\\5");
			PixSaveState.SetBool("InWardrobeMask", true);
			// Deleting before Save keeps the key out of the saved data.
			PixSaveState.DeleteKey("InWardrobeMask");
			PixSaveState.Save();

			// What is in memory but not saved is gone after the next Load.
			PixSaveState.SetInt("NumCandy", 99);
			PixSaveState.SetBool("Unsaved", true);
			// Reloading drops everything in memory and reads back only what Save wrote.
			PixSaveState.Load();

			Assert.True(PixSaveState.GetBool("PlayedIntro"));
			int candy = 0;
			Assert.True(PixSaveState.TryGetInt("NumCandy", ref candy));
			Assert.Equal(12, candy);
			string carving = null;
			Assert.True(PixSaveState.TryGetString("PumpkinCarving", ref carving));
			Assert.Equal("1,2\n3\t4\\5", carving);
			Assert.False(PixSaveState.HasKey("InWardrobeMask"));
			Assert.False(PixSaveState.HasKey("Unsaved"));

			int visits = 7;
			// A missing key makes TryGetInt return false and leaves the ref value as it was, here
			// 7.
			Assert.False(PixSaveState.TryGetInt("MissingNumVisits", ref visits));
			Assert.Equal(7, visits);
			Assert.False(PixSaveState.GetBool("MissingBool"));

			// Another save folder is a new player: nothing saved.
			Application.persistentDataPath = Play.NewSaveFolder();
			PixSaveState.Load();
			Assert.False(PixSaveState.HasKey("PlayedIntro"));
		}

		[Fact]
		public void MappedKeyIsClickedOnlyInTheFrameItWentDownAndAnAliasAnswersAsItsMapping()
		{
			var input = new PixInputManager();
			input.AddMapping("Continue", KeyCode.Return);
			input.AddMapping("MoveLeft", KeyCode.LeftArrow, KeyCode.A);
			input.AddMappingAlias("SkipIntro", "Continue");
			try
			{
				Input.SetKey(KeyCode.A, true);
				// Frame 1: A has just gone down, so MoveLeft is clicked and held, and
				// GetInitialInput is true.
				Frame(input);
				Assert.True(input.WasClicked("MoveLeft"));
				Assert.True(input.IsDown("MoveLeft"));
				Assert.False(input.WasClicked("Continue"));
				Assert.True(input.GetInitialInput());

				// Frame 2: A is still held but no longer new, so only IsDown stays true.
				Frame(input);
				Assert.False(input.WasClicked("MoveLeft"));
				Assert.True(input.IsDown("MoveLeft"));
				Assert.False(input.GetInitialInput());

				Input.SetKey(KeyCode.A, false);
				Input.SetKey(KeyCode.Return, true);
				// Frame 3: Return goes down. The alias answers as Continue, yet GetInitialInput
				// stays false though a key went down.
				Frame(input);
				Assert.False(input.IsDown("MoveLeft"));
				Assert.True(input.WasClicked("SkipIntro"));
				Assert.True(input.WasClicked("Continue"));
				Assert.False(input.GetInitialInput());

				// ClearPressed drops this frame's clicks but keeps what is held.
				input.ClearPressed();
				Assert.False(input.WasClicked("SkipIntro"));
				Assert.True(input.IsDown("SkipIntro"));
			}
			finally
			{
				// Input's key sets are static: releasing and stepping once empties both held and
				// held-before for later tests.
				Input.SetKey(KeyCode.A, false);
				Input.SetKey(KeyCode.Return, false);
				Input.NextFrame();
			}
		}

		static void Frame(PixInputManager input)
		{
			// Update must read Input before NextFrame copies held keys into held-before; in the
			// other order no key would ever look newly down.
			input.Update();
			Input.NextFrame();
		}

		[Fact]
		public void ScriptedSequenceRunsStepsInOrderByTimeAndByFinishCheckThenLeavesTheScene()
		{
			var scene = new PixScene();
			var started = new List<string>();
			bool doneTalking = false;
			var sequence = new ScriptedSequence
			{
				RemoveFromSceneOnFinish = true,
				Steps = new List<SequenceStep>
				{
					new SequenceStep { StartAction = () => started.Add("fade"), StepLengthSeconds = 1f },
					new SequenceStep { StartAction = () => started.Add("talk"), FinishCheck = s => doneTalking },
					new SequenceStep { StartAction = () => started.Add("credits"), StepLengthSeconds = 0.5f },
					new SequenceStep { StartAction = () => started.Add("unfreeze") },
				}
			};
			scene.AddObject(sequence);
			sequence.Start();
			// Start runs the first step's action at once.
			Assert.Equal(new[] { "fade" }, started);

			scene.Update(0.6f);
			Assert.Equal(new[] { "fade" }, started);
			// 0.6 + 0.6 = 1.2 s passes fade's 1 s length, so talk starts.
			scene.Update(0.6f);
			Assert.Equal(new[] { "fade", "talk" }, started);

			// A step with a FinishCheck waits for it however long it takes; 10 s changes nothing.
			scene.Update(10f);
			Assert.Equal(new[] { "fade", "talk" }, started);
			doneTalking = true;
			scene.Update(0.1f);
			Assert.Equal(new[] { "fade", "talk", "credits" }, started);
			Assert.True(scene.Contains(sequence));

			// The last step has no length: it runs and the sequence is over in the same frame.
			scene.Update(0.5f);
			// 0.5 s meets credits' 0.5 s length exactly, so credits ends in this update.
			Assert.Equal(new[] { "fade", "talk", "credits", "unfreeze" }, started);
			Assert.False(scene.Contains(sequence));
		}

		[Fact]
		public void RandomBucketChoosesItemsInProportionToTheirWeights()
		{
			var bucket = new RandomBucket<string>(new PixRandom()).Add("never", 0f).Add("rare", 1f).Add("common", 9f);
			var counts = new Dictionary<string, int> { { "never", 0 }, { "rare", 0 }, { "common", 0 } };
			for (int i = 0; i < 10000; i++)
				counts[bucket.Choose()]++;

			Assert.Equal(0, counts["never"]);
			// Weights 0, 1 and 9 give rare an expected 1 in 10, about 1000 of 10000 draws; 700 to
			// 1300 leaves room for chance.
			Assert.InRange(counts["rare"], 700, 1300);
			// Zero weight is never chosen, so every draw is rare or common.
			Assert.Equal(10000, counts["rare"] + counts["common"]);
		}
	}
}

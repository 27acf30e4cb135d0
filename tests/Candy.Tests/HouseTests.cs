/*
 * Runs the whole game from prepared save folders and checks the house's story by the text the last
 * frame drew: the intro speech said once, the fade-in, Mom at the front door and the home gate's
 * conditions. SaveWith writes a fresh folder for Play.InBedroom to start from, Shown joins the
 * drawn text lines, and PutPlayer moves the player into a room and runs a frame.
 */
using System.Linq;
using AdventureLib;
using PixelEngine;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Candy.Tests
{
	/// <summary>What the wardrobe and house tests share: a prepared save folder and the text on the screen.</summary>
	static class House
	{
		/// <summary>A new save folder holding these keys (bools, or strings for string values).</summary>
		public static string SaveWith(params (string key, object value)[] keys)
		{
			// Each call gets a new folder, so keys from other tests cannot leak in.
			Application.persistentDataPath = Play.NewSaveFolder();
			PixSaveState.Load();
			foreach (var (key, value) in keys)
			{
				// Strings are saved as strings; any other value is saved as true, whatever it is.
				if (value is string text) PixSaveState.SetString(key, text);
				else PixSaveState.SetBool(key, true);
			}
			PixSaveState.Save();
			// The folder path, for Play.InBedroom to start from.
			return Application.persistentDataPath;
		}

		/// <summary>The text the last frame drew, one line each.</summary>
		public static string Shown()
		{
			// Joined with newlines, so one Contains can find a multi-line speech whose lines were
			// drawn in order.
			return string.Join("\n", FrameRecord.Items.Where(i => i.IsText).Select(i => i.Name));
		}

		/// <summary>Puts the player in the room, that many pixels (unscaled) from its left edge.</summary>
		public static void PutPlayer(UnityRunner runner, string room, float x)
		{
			Player player = InGame.Instance.Player;
			player.Room = InGame.Instance.GetRoom(room);
			// x is in art pixels and scaled here, unlike NeighbourhoodTests' own PutPlayer.
			player.X = player.Room.StartX + x * PixGame.PixelScale;
			player.Y = player.Room.FloorMid - player.Height;
			// One frame lets the game react to the new position before the test reads it.
			runner.Frame();
		}
	}

	public class HouseTests
	{
		[Fact]
		public void TheFirstStartSaysTheIntroSpeechOnceAndSavesThatItWasSaid()
		{
			// No keys at all: a first start.
			string save = House.SaveWith();
			UnityRunner runner = Play.InBedroom(save);
			Player player = InGame.Instance.Player;

			Assert.Equal("Bedroom", player.Room.Name);
			Assert.Equal("Hallway", Snowball.Instance.Room.Name);
			Assert.Equal("BedroomBrother", Brother.Instance.Room.Name);
			Assert.Contains("Halloween. One of my favorite\ntimes of the year.", House.Shown());
			// The intro holds the player still.
			Assert.False(player.CanMove);

			runner.Wait(14f);
			Assert.Contains("Speaking of candy, we\nneed to get ourselves some!", House.Shown());
			// At 14 s the later intro line shows, but the flag is not yet saved. It is saved when
			// the player can move, within 5 more seconds.
			Assert.False(PixSaveState.HasKey("SaidIntroText"));
			runner.Wait(5f);
			Assert.True(player.CanMove);
			Assert.True(PixSaveState.GetBool("SaidIntroText"));

			// A second start from the same folder reads SaidIntroText and skips the speech.
			runner = Play.InBedroom(save);
			Assert.True(InGame.Instance.Player.CanMove);
			Assert.DoesNotContain("Halloween", House.Shown());
		}

		[Fact]
		public void PlayInTheBedroomFadesInFromBlack()
		{
			UnityRunner runner = Play.InBedroom();
			// A SingleWhitePixel image at the screen corner marks the fade-in; 0.6 s (18 frames)
			// later it is no longer drawn.
			Assert.Contains(FrameRecord.Items, item => item.Name == "SingleWhitePixel" && item.X == 0 && item.Y == 0);
			runner.Wait(0.6f);
			Assert.DoesNotContain(FrameRecord.Items, item => item.Name == "SingleWhitePixel" && item.X == 0 && item.Y == 0);
		}

		[Fact]
		public void MomLetsThePlayerOutOfTheFrontDoorOnlyOnceThePumpkinIsCarved()
		{
			// With SaidIntroText saved, the player can move at once.
			UnityRunner runner = Play.InBedroom(House.SaveWith(("SaidIntroText", true)));
			House.PutPlayer(runner, "FrontYard", 100);
			runner.Hold(KeyCode.RightArrow, 1f);
			Assert.Equal("LivingRoom", InGame.Instance.Player.Room.Name);

			// Walking back left toward the front door, Mom keeps the player in the living room.
			runner.Hold(KeyCode.LeftArrow, 1f);
			Assert.Equal("LivingRoom", InGame.Instance.Player.Room.Name);
			Assert.Contains("Before you go trick-or-treating,\ncan you carve the pumpkin and\nput it on the table outside?", House.Shown());

			// Each pair is a saved carving and Mom's line for it. Each pass starts a new play, so
			// the saved carving is read.
			foreach (var (carving, line) in new[] { ("10101", "Pretty minimal carving job,\nbut ok..."), ("1111", "Nice carving job!\nJust put it on the table outside.") })
			{
				runner = Play.InBedroom(House.SaveWith(("SaidIntroText", true), ("PumpkinCarving", carving)));
				House.PutPlayer(runner, "LivingRoom", 10);
				// Half a second of walking left from 10 art pixels goes out through the front
				// door.
				runner.Hold(KeyCode.LeftArrow, 0.5f);
				Assert.Equal("FrontYard", InGame.Instance.Player.Room.Name);
				Assert.Contains(line, House.Shown());
			}
		}

		[Fact]
		public void TheHomeGateLetsThePlayerOutOnlyWithThePumpkinOnTheTableAndBothInCostume()
		{
			UnityRunner runner = Play.InBedroom(House.SaveWith(("SaidIntroText", true)));
			Player player = InGame.Instance.Player;
			House.PutPlayer(runner, "FrontYard", 2);

			runner.Press(KeyCode.E);
			Assert.Contains("I should put the pumpkin on the table\nlike Mom asked me to.", House.Shown());

			EndTable table = player.Room.RoomObjects.OfType<EndTable>().Single();
			// Puts the pumpkin straight onto the table instead of carrying it there.
			Assert.True(table.AddItem(Pumpkin.Instance, true));
			runner.Press(KeyCode.E);
			// Each press checks the next condition in turn: the pumpkin, the girl's costume, then
			// the brother's.
			Assert.Contains("It doesn't make sense\nto go trick-or-treating\nwithout a costume...", House.Shown());

			Costume.GetCostume("Witch").PutOn();
			runner.Press(KeyCode.E);
			Assert.Contains("I need a costume for\nmy brother as well.", House.Shown());
			Assert.Equal("FrontYard", player.Room.Name);

			Costume.GetCostume("Ghost").PutOn();
			runner.Press(KeyCode.E);
			// With both in costume, E goes through the gate; E again from the street side comes
			// back.
			Assert.Equal("FrontStreetRight", player.Room.Name);
			runner.Press(KeyCode.E);
			Assert.Equal("FrontYard", player.Room.Name);
		}
	}
}

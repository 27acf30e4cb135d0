/*
 * Plays the game frame by frame through UnityRunner and checks AdventureLib's rules through the
 * shared game state. Each test first runs the bedroom start until the intro lets the player move.
 * Place then sets the player down in a room and runs one frame, so the state's action and item
 * texts match the new spot. Keys drive the player: E acts on the action text, Q on the item text,
 * arrows walk, and Backspace and Tab work the voice recorder. Assertions read the state, the
 * room's objects and the text the last frame drew.
 */
using System.Linq;
using AdventureLib;
using PixelEngine;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Candy.Tests
{
	/// <summary>AdventureLib's rules as the game uses them: doors, exits, items in containers, speech.</summary>
	public class AdventureTests
	{
		/// <summary>
		/// Each read looks up the current instance, so whichever game state is current at that
		/// moment is used.
		/// </summary>
		static AdventureGameState State
		{
			get { return AdventureGameState.Instance; }
		}

		static AdventurePlayer Player
		{
			get { return AdventureGameState.Instance.Player; }
		}

		/// <summary>In the bedroom, the intro lines said: the player answers to the keys.</summary>
		static UnityRunner Playing()
		{
			// 18.5 s is 555 frames at 1/30 s. By then the intro lines are over, and the test stops
			// here unless CanMove is true.
			UnityRunner runner = Play.InBedroom();
			runner.Wait(18.5f);
			Assert.True(Player.CanMove);
			return runner;
		}

		/// <summary>Puts the player x pixels (unscaled) into the room, standing on its floor.</summary>
		static Room Place(UnityRunner runner, string roomName, float x)
		{
			Room room = State.GetRoom(roomName);
			Player.Room = room;
			// x is in art pixels: x = 11 puts the player 11 * PixelScale screen units past the
			// room's left edge.
			Player.X = room.StartX + x * PixGame.PixelScale;
			// Feet on the floor line: the top edge is FloorMid minus the player's height.
			Player.Y = room.FloorMid - Player.Height;
			// Makes the room current too, so CurrentRoom agrees with Player.Room.
			State.SetRoom(room);
			// One frame lets the game recompute ActionText and ItemText for the new spot before a
			// test reads them.
			runner.Frame();
			return room;
		}

		/// <summary>The last frame drew every line of the text.</summary>
		static bool Shown(string text)
		{
			// Each line of a multi-line text must match one drawn text item exactly; line order
			// and any other drawn text are not checked.
			return text.Split('\n').All(line => FrameRecord.Items.Any(item => item.IsText && item.Name == line));
		}

		static float ArtPixels(float x)
		{
			// Undoes the scaling Place applies, so positions compare in art pixels, e.g. 25 *
			// PixelScale gives 25.
			return x / PixGame.PixelScale;
		}

		#region Doors

		const string MomAsksForPumpkin = "Before you go trick-or-treating,\ncan you carve the pumpkin and\nput it on the table outside?";

		[Fact]
		public void StairsTakeThePlayerUpAndDown()
		{
			UnityRunner runner = Playing();
			Room kitchen = Place(runner, "Kitchen", 11);
			Assert.Equal("Go Upstairs", State.ActionText);

			// Press holds E for one frame and releases it the next, so the interaction fires once.
			runner.Press(KeyCode.E);
			Room hallway = State.GetRoom("Hallway");
			Assert.Same(hallway, Player.Room);
			Assert.Same(hallway, State.CurrentRoom);
			// Coming up the stairs puts the player 25 art pixels into the hallway, standing on its
			// floor.
			Assert.Equal(25, ArtPixels(Player.X - hallway.StartX));
			Assert.Equal(hallway.FloorMid, Player.Y + Player.Height);
			Assert.Equal("Go Downstairs", State.ActionText);

			runner.Press(KeyCode.E);
			Assert.Same(kitchen, Player.Room);
			// Going back down returns to the spot the stairs were taken from, 11 art pixels in.
			Assert.Equal(11, ArtPixels(Player.X - kitchen.StartX));
		}

		#endregion

		#region Exits

		[Fact]
		public void SideExitLeadsIntoTheNeighbouringStreetAndAnEdgeWithoutExitStopsThePlayer()
		{
			UnityRunner runner = Playing();
			Room right = Place(runner, "FrontStreetRight", 30);
			Room left = State.GetRoom("FrontStreetLeft");

			// Holding for 2 s is 60 frames with the key down plus one release frame. Walking left
			// from 30 art pixels crosses the edge into FrontStreetLeft.
			runner.Hold(KeyCode.LeftArrow, 2);
			Assert.Same(left, Player.Room);
			Assert.Same(left, State.CurrentRoom);
			// The arrival spot is checked within a band, not at one exact value.
			Assert.InRange(ArtPixels(Player.X - left.StartX), 85, 95);

			runner.Hold(KeyCode.RightArrow, 2);
			Assert.Same(right, Player.Room);
			Assert.Same(right, State.CurrentRoom);

			// FrontStreetFarRight lies beyond, but FrontStreetRight has no right exit.
			runner.Hold(KeyCode.RightArrow, 5);
			Assert.Same(right, Player.Room);
			// The walk ends with the player's right edge at the room's EndMoveX.
			Assert.Equal(right.EndMoveX - Player.Width, Player.X);
		}

		#endregion

		#region Items and containers

		[Fact]
		public void ItemComesOutOfTheCupboardGoesBackInGoesOnTheDresserAndIsCarriedIntoTheHallway()
		{
			UnityRunner runner = Playing();
			Room bedroomParents = Place(runner, "BedroomParents", 50);
			Cupboard cupboard = bedroomParents.RoomObjects.OfType<Cupboard>().Single();
			Dresser dresser = bedroomParents.RoomObjects.OfType<Dresser>().Single();
			InventoryItem scissors = cupboard.Item;
			Assert.IsType<Scissors>(scissors);
			// At 50 art pixels in the parents' bedroom no action is offered, only the cupboard's
			// item.
			Assert.Null(State.ActionText);
			Assert.Equal("Pick up Scissors", State.ItemText);

			runner.Press(KeyCode.Q);
			// Picking up clears the link both ways: cupboard.Item and scissors.Container are both
			// null.
			Assert.Same(scissors, Player.Item);
			Assert.Null(cupboard.Item);
			Assert.Null(scissors.Container);

			Assert.Equal("Put Scissors in cupboard", State.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Null(Player.Item);
			Assert.Same(scissors, cupboard.Item);
			Assert.Same(cupboard, scissors.Container);
			// Once put back, the item stays in the scene's object list.
			Assert.Contains(scissors, PixGame.Instance.Scene.Objects);

			Assert.Equal("Pick up Scissors", State.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Same(scissors, Player.Item);
			Assert.Null(cupboard.Item);

			Player.X = dresser.X;
			// The player is moved straight onto the dresser, so a frame must run before ItemText
			// offers it.
			runner.Frame();
			Assert.Equal("Put Scissors on Dresser", State.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Null(Player.Item);
			Assert.Same(scissors, dresser.Item);
			Assert.Same(dresser, scissors.Container);
			Assert.Contains(scissors, PixGame.Instance.Scene.Objects);

			Assert.Equal("Pick up Scissors", State.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Same(scissors, Player.Item);
			Assert.Null(dresser.Item);

			// Three seconds of walking left lead into the hallway; the carried item's Room follows
			// the player's.
			runner.Hold(KeyCode.LeftArrow, 3);
			Room hallway = State.GetRoom("Hallway");
			Assert.Same(hallway, Player.Room);
			Assert.Same(hallway, scissors.Room);
			Assert.Contains(scissors, PixGame.Instance.Scene.Objects);
			Assert.Equal("Drop Scissors", State.ItemText);
			runner.Press(KeyCode.Q);
			runner.Wait(1);
			Assert.Contains(scissors, hallway.RoomObjects);
			// Thirty frames after the drop, the item's bottom edge equals the player's feet to one
			// decimal place.
			Assert.Equal(Player.Y + Player.Height, scissors.Y + scissors.Height, 1);
		}

		[Fact]
		public void ClosedContainerHidesItsItemUntilOpenedAndALockedOneStaysShutWithItsText()
		{
			UnityRunner runner = Playing();
			Room hallway = Place(runner, "Hallway", 85);
			LinenCloset closet = hallway.RoomObjects.OfType<LinenCloset>().Single();
			InventoryItem sheet = closet.Item;
			Assert.NotNull(sheet);
			// The closet starts closed: it offers Open and no item, and its item is not among the
			// scene's objects.
			Assert.Equal("Open Linen Closet", State.ActionText);
			Assert.Null(State.ItemText);
			Assert.DoesNotContain(sheet, PixGame.Instance.Scene.Objects);

			// With the closet shut, Q takes nothing out.
			runner.Press(KeyCode.Q);
			Assert.Null(Player.Item);

			runner.Press(KeyCode.E);
			Assert.True(closet.Open);
			Assert.Contains(sheet, PixGame.Instance.Scene.Objects);
			Assert.Equal("Close Linen Closet", State.ActionText);
			Assert.Equal("Pick up " + sheet.Name, State.ItemText);

			runner.Press(KeyCode.Q);
			Assert.Same(sheet, Player.Item);
			Assert.Null(closet.Item);

			// The player goes straight to RoofRight, still holding the sheet.
			Room attic = Place(runner, "RoofRight", 38);
			StorageBoxDad box = attic.RoomObjects.OfType<StorageBoxDad>().Single();
			Assert.Equal("Open Storage Box", State.ActionText);
			runner.Press(KeyCode.E);
			// The storage box stays shut and shows its line; its item stays out of the scene.
			Assert.False(box.Open);
			Assert.True(Shown("Dad's sitting on it!"));
			Assert.NotNull(box.Item);
			Assert.DoesNotContain(box.Item, PixGame.Instance.Scene.Objects);
		}

		#endregion

		#region Speech

		[Fact]
		public void TextWasSaidLetsTheVoiceRecorderCatchMomsLineAndPlayItBack()
		{
			UnityRunner runner = Playing();
			Place(runner, "BackRoomBasement", 35);
			Assert.Equal("Pick up Voice Recorder", State.ItemText);
			runner.Press(KeyCode.Q);
			Assert.IsType<VoiceRecorder>(Player.Item);

			// Record (Backspace) does not open the pause menu.
			Place(runner, "LivingRoom", 20);
			runner.Press(KeyCode.Backspace);
			Assert.False(PixGame.Instance.IsPaused);

			// After one second of walking left, Mom's request and the recorder's reply are drawn
			// in the same frame.
			runner.Hold(KeyCode.LeftArrow, 1);
			Assert.True(Shown(MomAsksForPumpkin));
			Assert.True(Shown("Got it recorded!"));

			runner.Wait(2);
			runner.Press(KeyCode.Tab);
			// Playback draws the whole text with a dash on each side, so only its first and last
			// lines carry the dashes.
			Assert.True(Shown("- " + MomAsksForPumpkin + " -"));
			runner.Wait(2.8f);
			// Playback is still running 2.8 s after the press and over 0.3 s later, when the
			// framed lines are no longer drawn.
			Assert.True(Player.Speaking);
			runner.Wait(0.3f);
			Assert.False(Player.Speaking);
			Assert.False(Shown("- " + MomAsksForPumpkin + " -"));
		}

		#endregion
	}
}

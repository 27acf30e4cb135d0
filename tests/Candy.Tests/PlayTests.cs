/*
 * Plays the trial through UnityRunner, which presses and holds keys, runs frames and waits
 * seconds, and then checks the game's static singletons. Most tests start from Playing, a bedroom
 * start whose save already marks the bedroom speech as heard. PutPlayer and PutPlayerAt move the
 * player straight to a task instead of walking there. Until runs frames until a condition holds or
 * a time budget runs out. The static state these tests share is why Play turns off parallel test
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Candy.Tests
{
	/// <summary>The trial played through with the keys, the player put where each task starts.</summary>
	public class PlayTests
	{
		/// <summary>
		/// These read the live singletons on each use, so they follow whichever game the latest
		/// Play.Start created.
		/// </summary>
		static InGame Game => InGame.Instance;
		static Player Player => InGame.Instance.Player;
		static PixScene Scene => PixGame.Instance.Scene;
		/// <summary>
		/// Distances in the tests are written in art pixels times PS, which gives screen pixels.
		/// </summary>
		static float PS => PixGame.PixelScale;

		static Room GetRoom(string name) => InGame.Instance.GetRoom(name);

		/// <summary>
		/// ToList takes a snapshot of the references, so the list stays fixed while later frames
		/// change the scene.
		/// </summary>
		static List<T> InScene<T>() => Scene.Objects.OfType<T>().ToList();

		/// <summary>The last frame drew this line of text.</summary>
		static bool Shows(string line) => FrameRecord.Items.Any(item => item.IsText && item.Name == line);

		/// <summary>In the bedroom, the bedroom speech already heard.</summary>
		static UnityRunner Playing() => Play.InBedroom(House.SaveWith(("SaidIntroText", true)));

		/// <summary>The player stands in the room, its middle x (screen pixels) from the room's left edge.</summary>
		static void PutPlayer(UnityRunner runner, Room room, float x)
		{
			// The room is set first because the position is measured from its StartX; Y is the top
			// edge, so FloorMid minus Height stands the feet on the floor.
			Player.Room = room;
			Player.MidX = room.StartX + x;
			Player.Y = room.FloorMid - Player.Height;
			// Two frames run after the move, so the action text and room that the game works out
			// from the player's place are current when the caller checks them.
			runner.Frame();
			runner.Frame();
		}

		static void PutPlayerAt(UnityRunner runner, RoomObject thing, float dx = 0)
		{
			// This turns the object's MidX into an offset from its room's left edge, and PutPlayer
			// adds StartX back; for example, MidX 500, StartX 300 and dx -20 give 180, so the
			// player's middle ends at 480, 20 pixels left of the object.
			PutPlayer(runner, thing.Room, thing.MidX - thing.Room.StartX + dx);
		}

		static bool Until(UnityRunner runner, Func<bool> condition, float seconds)
		{
			// The budget is seconds divided by FrameSeconds, truncated; if FrameSeconds were 0.02,
			// 3 seconds would allow 150 frames. The condition is checked before each frame and
			// once more at the end, so the result is true as soon as it holds, and false if it
			// never does.
			for (int i = (int)(seconds / UnityRunner.FrameSeconds); i > 0 && !condition(); i--)
				runner.Frame();
			return condition();
		}

		[Fact]
		public void TheIntroPlaysOverTheNeighbourhoodAndThenPlayStartsInTheBedroom()
		{
			UnityRunner runner = Play.Start();
			var yard2 = Assert.IsType<Neighbor2FrontYard>(Game.CurrentRoom);
			Assert.True(Game.InIntro);
			// This is the crow's seat, before it has had time to move.
			Vector2 crowSeat = yard2.Crow2.MidPoint;

			runner.Wait(5);
			Assert.True(Shows("Brarafen Software Presents"));
			// After 5 seconds the title is drawn and the crow has not moved yet.
			Assert.Equal(crowSeat, yard2.Crow2.MidPoint);

			runner.Wait(3);
			Assert.Same(yard2, Game.CurrentRoom);
			// Screen y grows downward, so after 8 seconds the crow is more than 30 art pixels
			// right of its seat and more than 15 above it.
			Assert.True(yard2.Crow2.MidX > crowSeat.X + 30 * PS && yard2.Crow2.MidY < crowSeat.Y - 15 * PS);
			Assert.Empty(InScene<Kid>());

			runner.Wait(4);
			Room yard1 = GetRoom("FrontYardNeighbor1");
			Assert.Same(yard1, Game.CurrentRoom);
			StrayCat cat = InScene<StrayCat>().Single();
			Assert.Same(yard1, cat.Room);
			List<Kid> kids = InScene<Kid>();
			// The five kids split by their heading: three with positive DX walk right and two walk
			// left.
			Assert.Equal(3, kids.Count(kid => kid.DX > 0));
			Assert.Equal(2, kids.Count(kid => kid.DX < 0));
			float catX = cat.X;
			runner.Wait(1);
			// The cat moves more than 10 art pixels to the right in one second.
			Assert.True(cat.X > catX + 10 * PS);

			// the camera pans the street until the right street is in view; then play starts by itself
			Room street = GetRoom("FrontStreetLeft");
			Assert.True(Until(runner, () => Game.CurrentRoom == street, 10));
			float firstCameraX = Scene.CameraX, cameraX = firstCameraX;
			Assert.True(Until(runner, () =>
			{
				// The camera x is recorded only while the right street is the current room, so
				// cameraX keeps its last value from there once play starts.
				if (Game.CurrentRoom == street) cameraX = Scene.CameraX;
				return !Game.InIntro;
			}, 60));
			Assert.True(cameraX > firstCameraX);
			// The camera's right edge passes FrontStreetRight.EndX, so the far street was in view
			// before the intro ended.
			Assert.True(cameraX + PixGame.Instance.ScreenWidth > GetRoom("FrontStreetRight").EndX);
			Assert.Equal("Bedroom", Player.Room.Name);
			Assert.Same(Player.Room, Game.CurrentRoom);
			// One more frame runs so the bedroom speech is drawn and recorded.
			runner.Frame();
			Assert.True(Shows("Halloween. One of my favorite"));
		}

		[Fact]
		public void TheDoorControlOpensTheGarageDoorAndOnlyThenTheGarageLeadsOutToTheBackyard()
		{
			UnityRunner runner = Playing();
			Garage garage = (Garage)GetRoom("Garage");
			WallSwitch control = garage.RoomObjects.OfType<WallSwitch>().Single();

			// The player starts 5 art pixels left of the switch.
			PutPlayerAt(runner, control, -5 * PS);
			// With the door still closed, three seconds of walking left leave the player in the
			// garage.
			runner.Hold(KeyCode.LeftArrow, 3);
			Assert.Same(garage, Player.Room);
			Assert.Same(garage, Game.CurrentRoom);

			// The walk moved the player, so they are put back beside the switch before it is used.
			PutPlayerAt(runner, control, -5 * PS);
			Assert.Equal("Use Door Control", Game.ActionText);
			runner.Press(KeyCode.E);
			Assert.True(Until(runner, () => garage.GarageDoor.Open, 3));

			runner.Hold(KeyCode.LeftArrow, 3);
			Room backyard = GetRoom("Backyard");
			Assert.Same(backyard, Player.Room);
			Assert.Same(backyard, Game.CurrentRoom);
			runner.Hold(KeyCode.RightArrow, 2);
			Assert.Same(garage, Player.Room);
		}

		[Fact]
		public void ThePumpkinIsCarvedWithTheKnifeAndPutOnTheFrontYardTableWhereItStays()
		{
			UnityRunner runner = Playing();
			PixUserInterface ui = PixGame.Instance.UserInterface;
			Pumpkin pumpkin = Pumpkin.Instance;
			Cupboard cupboard = GetRoom("DiningRoom").RoomObjects.OfType<Cupboard>().Single();

			PutPlayerAt(runner, pumpkin);
			Assert.Equal("Carve Pumpkin", Game.ActionText);
			runner.Press(KeyCode.E);
			// With nothing in hand, E answers in speech and opens no carving popup.
			Assert.True(Shows("With what?"));
			Assert.Null(ui.TopPopup);

			PutPlayerAt(runner, cupboard);
			// Q at the dining-room cupboard takes the knife.
			runner.Press(KeyCode.Q);
			Assert.IsType<SerratedKnife>(Player.Item);
			PutPlayerAt(runner, pumpkin);
			runner.Press(KeyCode.E);
			Assert.NotNull(ui.TopPopup);
			Assert.True(PixGame.Instance.IsPaused);
			// In the carving popup these keys carve one pixel, step right, carve the next one and
			// close, so the saved carving holds two adjacent 1s.
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.RightArrow);
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.Backspace);
			Assert.Null(ui.TopPopup);
			Assert.False(PixGame.Instance.IsPaused);
			Assert.Equal(2, pumpkin.NumCarvedPixels);
			// Load reads the stored save back, so the checks see what the game wrote out and not
			// only what it holds in memory.
			PixSaveState.Load();
			string carving = null;
			Assert.True(PixSaveState.TryGetString("PumpkinCarving", ref carving));
			Assert.Equal(2, carving.Count(c => c == '1'));
			Assert.Contains("11", carving);

			// the knife back in the cupboard, the pumpkin carried to the table in the front yard
			PutPlayerAt(runner, cupboard);
			// The knife goes back so the hand is free for the pumpkin.
			runner.Press(KeyCode.Q);
			PutPlayerAt(runner, pumpkin);
			runner.Press(KeyCode.Q);
			Assert.Same(pumpkin, Player.Item);
			EndTable table = GetRoom("FrontYard").RoomObjects.OfType<EndTable>().Single();
			PutPlayerAt(runner, table);
			Assert.Equal("Put Pumpkin on table", Game.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Null(Player.Item);
			Assert.Same(table, pumpkin.Container);
			PixSaveState.Load();
			Assert.True(PixSaveState.HasKey("PumpkinOnTable"));

			// A second Q at the table leaves the pumpkin where it is and only answers in speech.
			runner.Press(KeyCode.Q);
			Assert.True(Shows("I should leave it.") && Shows("It looks good here."));
			Assert.Null(Player.Item);
			Assert.Same(table, pumpkin.Container);
		}

		[Fact]
		public void CandyGoesIntoTheBowlAndTheThirdPieceTurnsUpThePopcornBall()
		{
			UnityRunner runner = Playing();
			Room dining = GetRoom("DiningRoom");
			PutPlayerAt(runner, CandyBowl.Instance);
			Assert.Equal("Check Candy Bowl", Game.ActionText);
			runner.Press(KeyCode.E);
			Assert.True(Shows("This is where we'll put our candy.") && Shows("Gotta get some, first!"));

			void Add(int candy, int inBowl)
			{
				// The candy count is written straight into the save, and the frame that follows
				// lets the game pick it up.
				PixSaveState.SetInt("NumCandy", candy);
				PixSaveState.Save();
				runner.Frame();
				Assert.Equal("Add Candy to Bowl", Game.ActionText);
				runner.Press(KeyCode.E);
				Assert.True(Shows("In you go, my precious") && Shows("sweet treasure."));
				PixSaveState.Load();
				// All carried candy goes into the bowl; the bowl count adds up over the rounds, 2
				// and then 3.
				Assert.Equal((0, inBowl), (Player.NumCandy, Player.NumCandyInBowl));
				// Each round waits 3.5 seconds before the next one.
				runner.Wait(3.5f);
			}

			Add(2, 2);
			Assert.Empty(dining.RoomObjects.OfType<PopcornBall>());
			// The popcorn ball appears at three pieces in the bowl and not at two.
			Add(1, 3);
			Assert.Single(dining.RoomObjects.OfType<PopcornBall>());
			Assert.True(Shows("Oh, this popcorn ball was") && Shows("in with the legitimate candy."));
		}

		[Fact]
		public void TheRCSpiderDrivenIntoAStreetKidScaresHimAndHeDropsHisWaterPistol()
		{
			UnityRunner runner = Playing();
			Room bedroom = GetRoom("BedroomBrother");
			RCCarAsItem car = bedroom.RoomObjects.OfType<RCCarAsItem>().Single();
			PutPlayerAt(runner, bedroom.RoomObjects.OfType<Cupboard>().Single());
			// Q at the brother's cupboard takes the rubber spider.
			runner.Press(KeyCode.Q);
			Assert.IsType<Spider>(Player.Item);
			PutPlayerAt(runner, car);
			Assert.Equal("Put Rubber Spider on Car", Game.ItemText);
			// Q with the spider at the car puts it on the car and renames it; the next Q picks the
			// car up.
			runner.Press(KeyCode.Q);
			Assert.Equal("Remote Controlled Spider", car.Name);
			runner.Press(KeyCode.Q);
			Assert.Same(car, Player.Item);

			// the player waits in the street ahead of the kids, puts the car down and drives it at them
			List<Kid> kids = InScene<Kid>();
			// The kids move together, so the first kid's heading gives the direction for all of
			// them; kids walking right (+1) are met in the left street.
			int direction = Math.Sign(kids[0].DX);
			Room street = GetRoom(direction > 0 ? "FrontStreetLeft" : "FrontStreetRight");
			float middle = (street.StartX + street.EndX) / 2;
			Assert.True(Until(runner, () => kids.Any(kid => Math.Abs(kid.MidX - middle) < 10 * PS), 60));
			Kid first = kids.First(kid => Math.Abs(kid.MidX - middle) < 10 * PS);
			// The player stands 50 art pixels ahead of the kid nearest the middle of the street,
			// on the side the kids are walking toward.
			PutPlayer(runner, street, first.MidX - street.StartX + direction * 50 * PS);
			runner.Press(KeyCode.Q);
			runner.Wait(0.5f);
			Assert.Equal("Control Car", Game.ActionText);
			runner.Press(KeyCode.E);
			Assert.True(Player.ControllingCar);
			Assert.Empty(InScene<WaterPistol>());

			// The car is driven back toward the approaching kids for 1.5 seconds.
			runner.Hold(direction > 0 ? KeyCode.LeftArrow : KeyCode.RightArrow, 1.5f);
			// Every kid turns round at 45 art pixels a second, and one water pistol falls into the
			// world.
			Assert.All(kids, kid => Assert.Equal(-direction * 45 * PS, kid.DX));
			Assert.Single(InScene<WaterPistol>());
			Assert.True(Kid.PistolInWorld);
			// The remark about the pistol waits until the player stops controlling the car.
			Assert.False(Shows("That kid dropped his"));

			runner.Press(KeyCode.E);
			Assert.False(Player.ControllingCar);
			Assert.True(Shows("That kid dropped his") && Shows("water pisol when I scared him!"));
		}

		[Fact]
		public void TheRubberBatHangsOnTheLivingRoomHookAndBobsWhenPulled()
		{
			UnityRunner runner = Playing();
			HangingBand hook = GetRoom("LivingRoom").RoomObjects.OfType<HangingBand>().Single();
			// The bat starts on the hook.
			Bat bat = Assert.IsType<Bat>(hook.Item);
			PutPlayerAt(runner, hook);
			runner.Press(KeyCode.Q);
			Assert.Same(bat, Player.Item);
			Assert.Null(hook.Item);

			Assert.Equal("Hang Rubber Bat on Hook", Game.ItemText);
			runner.Press(KeyCode.Q);
			Assert.Same(bat, hook.Item);
			Assert.Null(Player.Item);
			Assert.Equal("BatHanging", bat.Image.Texture.name);
			// The rest height is the hook's Y plus its equilibrium length, matched to one decimal
			// place.
			float rest = hook.Y + hook.EquilibriumLength;
			Assert.Equal(rest, bat.MidY, 1);

			Assert.Equal("Pull Rubber Bat", Game.ActionText);
			runner.Press(KeyCode.E);
			float lowest = bat.MidY, highest = bat.MidY;
			for (int i = 0; i < 60; i++)
			{
				runner.Frame();
				// Since y grows downward, the largest MidY is the bat's lowest point and the
				// smallest MidY its highest.
				lowest = Math.Max(lowest, bat.MidY);
				highest = Math.Min(highest, bat.MidY);
			}
			// Within 60 frames the pull swings the bat more than 3 art pixels both below and above
			// its rest point.
			Assert.True(lowest > rest + 3 * PS);
			Assert.True(highest < rest - 3 * PS);
			runner.Wait(20);
			// After 20 seconds the bobbing has settled to within half an art pixel of rest.
			Assert.InRange(bat.MidY, rest - PS / 2, rest + PS / 2);
		}
	}
}

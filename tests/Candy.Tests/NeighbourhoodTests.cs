/*
 * Starts the game from a save that skips the intro, places the player in the street, yards or
 * rooms, and runs frames until the neighbourhood's events happen. The events are kids crossing the
 * street, trick-or-treaters at the front door, Peabody's doorbell visits, the dog chasing the cat,
 * the RC car and the trial's locked gates. Until steps frames up to a time limit and stops as soon
 * as its condition holds, so tests wait for an event without fixing its exact frame. Saved results
 * are checked after PixSaveState.Load rereads the folder, so only what the game wrote counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdventureLib;
using PixelEngine;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Candy.Tests
{
	/// <summary>The neighbourhood: trick-or-treaters, neighbours, animals, the RC car and the trial's gates.</summary>
	public class NeighbourhoodTests
	{
		/// <summary>
		/// Each read looks up the current instance, so the newest play's objects are seen.
		/// </summary>
		static Player Player => InGame.Instance.Player;
		static PixScene Scene => PixGame.Instance.Scene;
		/// <summary>
		/// Screen units per art pixel; art-pixel distances are multiplied by it.
		/// </summary>
		static float PS => PixGame.PixelScale;

		static Room GetRoom(string name) => InGame.Instance.GetRoom(name);

		/// <summary>Play starts in the bedroom with these keys saved before (and the bedroom speech already heard).</summary>
		static UnityRunner InBedroomWith(params string[] savedKeys)
		{
			string folder = Play.NewSaveFolder();
			Application.persistentDataPath = folder;
			PixSaveState.Load();
			// Saved as heard, so the bedroom speech is skipped and the player can move.
			PixSaveState.SetBool("SaidIntroText", true);
			foreach (string key in savedKeys)
				PixSaveState.SetBool(key, true);
			PixSaveState.Save();
			return Play.InBedroom(folder);
		}

		/// <summary>The player stands in the room, its middle x from the room's left edge; the camera takes the room along.</summary>
		static void PutPlayer(UnityRunner runner, string roomName, float x)
		{
			Room room = GetRoom(roomName);
			Player.Room = room;
			// x is in screen units, not art pixels, and places the player's middle, not its left
			// edge. Callers scale art-pixel offsets by PS themselves.
			Player.MidX = room.StartX + x;
			Player.Y = room.FloorMid - Player.Height;
			runner.Frame();
			runner.Frame();
		}

		static bool Until(UnityRunner runner, Func<bool> condition, float seconds)
		{
			// Checks the condition before each frame and stops once it holds. A 5 s limit allows
			// at most 150 frames, and the count is truncated, not rounded.
			for (int i = (int)(seconds / UnityRunner.FrameSeconds); i > 0 && !condition(); i--)
				runner.Frame();
			// Checked once more, so a condition met on the last allowed frame still counts.
			return condition();
		}

		/// <summary>The last frame drew this line of text.</summary>
		static bool Shows(string line) => FrameRecord.Items.Any(item => item.IsText && item.Name == line);

		/// <summary>
		/// A list taken now; later frames do not change it.
		/// </summary>
		static List<T> InScene<T>() => Scene.Objects.OfType<T>().ToList();

		static string SavedString(string key)
		{
			string value = null;
			// A missing key leaves the starting value, so SavedString gives null and SavedInt
			// gives 0.
			PixSaveState.TryGetString(key, ref value);
			return value;
		}

		static int SavedInt(string key)
		{
			int value = 0;
			PixSaveState.TryGetInt(key, ref value);
			return value;
		}

		[Fact]
		public void StreetKidsWalkOffTheFarEndOfTheStreetAndAnotherGroupComes()
		{
			var runner = InBedroomWith();
			List<Kid> group = InScene<Kid>();

			// A group has two or three kids, each with its own sprite sheet texture, all walking
			// the same way.
			Assert.InRange(group.Count, 2, 3);
			Assert.Equal(group.Count, group.Select(kid => kid.Animation.SpriteSheetImage.Texture.name).Distinct().Count());
			int direction = Math.Sign(group[0].DX);
			Assert.All(group, kid => Assert.Equal(direction, Math.Sign(kid.DX)));
			float x = group[0].X;
			runner.Wait(1);
			// One second later the first kid has moved in that direction.
			Assert.Equal(direction, Math.Sign(group[0].X - x));

			// Within 120 s the whole group has left the scene, each kid more than 60 art pixels
			// past the far end of the street on its side.
			Assert.True(Until(runner, () => !group.Any(Scene.Contains), 120));
			foreach (Kid kid in group)
			{
				if (direction < 0)
					Assert.True(kid.X < GetRoom("FrontStreetFarLeft").StartX - 60 * PS);
				else
					Assert.True(kid.X > GetRoom("FrontStreetFarRight").EndX + 60 * PS);
			}
			List<Kid> next = InScene<Kid>();
			Assert.InRange(next.Count, 2, 3);
			// The next group shares no kid with the first.
			Assert.Empty(next.Intersect(group));
		}

		[Fact]
		public void TrickOrTreatersComeToTheDoorMomGivesThemCandyAndTheyLeave()
		{
			var runner = InBedroomWith("PumpkinOnTable");
			// 60 * PS is 60 art pixels, since this PutPlayer takes screen units.
			PutPlayer(runner, "LivingRoom", 60 * PS);
			LivingRoom livingRoom = (LivingRoom)GetRoom("LivingRoom");
			Room yard = GetRoom("FrontYard");

			// With PumpkinOnTable saved, the first pair comes within 600 s, in the yard and
			// walking right.
			Assert.True(Until(runner, () => InScene<TrickOrTreatKid>().Count > 0, 600));
			List<TrickOrTreatKid> kids = InScene<TrickOrTreatKid>();
			Assert.Equal(2, kids.Count);
			Assert.All(kids, kid => Assert.True(kid.Room == yard && kid.DX > 0));

			// all at the door: Mom gets up, drops her mask, takes the house candy to the door
			Assert.True(Until(runner, () => livingRoom.MomInMotion, 30));
			// By the time Mom moves, both kids stand still at their StopX.
			Assert.All(kids, kid => Assert.True(kid.DX == 0 && kid.X == kid.StopX));
			Assert.True(Until(runner, () => Shows("What nice costumes"), 30));
			// While she greets them, Mom is her own entity, the chair figure is out of the scene
			// and one mask is in it.
			Assert.Single(InScene<Mom>());
			Assert.False(Scene.Contains(MomInLayZBoy.Instance));
			Assert.Single(InScene<MasqueradeMask>());

			Assert.True(Until(runner, () => !kids.Any(Scene.Contains), 30));
			// The kids leave past the yard's left edge: their right edge is short of StartX.
			Assert.All(kids, kid => Assert.True(kid.X + kid.Width < yard.StartX));
			Assert.True(Until(runner, () => !livingRoom.MomInMotion, 30));
			// Mom is back in the chair, and the walking Mom and the mask are gone.
			Assert.True(Scene.Contains(MomInLayZBoy.Instance));
			Assert.Empty(InScene<Mom>());
			Assert.Empty(InScene<MasqueradeMask>());

			// the next pair comes later
			Assert.True(Until(runner, () => InScene<TrickOrTreatKid>().Count == 2, 600));
		}

		/// <summary>Wears the costumes and rings, standing at the doorbell.</summary>
		static void Ring(UnityRunner runner, CandyDoorbell bell, string girl, string brother)
		{
			// The bell hangs at the yard's right edge, past its walking limit (EndMoveX): the player is put at it.
			PutPlayer(runner, "PeabodyFrontYard", bell.X - bell.Room.StartX);
			// Both costumes are put on just before E, so the doorbell sees this pair.
			Costume.GetCostume(girl).PutOn();
			Costume.GetCostume(brother).PutOn();
			runner.Press(KeyCode.E);
		}

		static void Visit(UnityRunner runner, CandyDoorbell bell, string girl, string brother)
		{
			Ring(runner, bell, girl, brother);
			// A ring with a new pair freezes the player for the visit.
			Assert.False(Player.CanMove);
			// Peabody appears within 5 s, says his line within 15, and is gone once the player can
			// move again within 30.
			Assert.True(Until(runner, () => InScene<Peabody>().Count == 1, 5));
			Assert.True(Until(runner, () => Shows("Trick or Treat!"), 15));
			Assert.True(Until(runner, () => Player.CanMove, 30));
			Assert.Empty(InScene<Peabody>());
		}

		[Fact]
		public void PeabodysDoorbellGivesCandyForEachNewPairOfCostumesUpToThreeVisits()
		{
			var runner = InBedroomWith();
			CandyDoorbell bell = GetRoom("PeabodyFrontYard").RoomObjects.OfType<PeabodyDoorbell>().Single();

			Visit(runner, bell, "Witch", "Ghost");
			Assert.Equal(1, Player.NumCandy);
			// Used costumes are saved separately for the girl and the brother.
			Assert.Equal("Witch", SavedString("PeabodyUsedGirlCostumes"));
			Assert.Equal("Ghost", SavedString("PeabodyUsedBrotherCostumes"));
			Assert.Equal(1, SavedInt("PeabodyNumVisits"));

			Ring(runner, bell, "Witch", "Bandit");
			// A reused costume is refused with a two-line reply, drawn as two text items. Either
			// costume alone is enough for a refusal.
			Assert.True(Shows("I've already worn the") && Shows("Witch costume here."));
			Ring(runner, bell, "Robot", "Ghost");
			Assert.True(Shows("We've already used the") && Shows("Ghost costume here."));
			Assert.True(Player.CanMove);
			// Refusals neither freeze the player nor count as visits.
			Assert.Equal(1, SavedInt("PeabodyNumVisits"));

			Visit(runner, bell, "Robot", "Bandit");
			Visit(runner, bell, "Pirate", "Caped Crusader");
			// After three visits even an unused pair is refused.
			Ring(runner, bell, "Girl", "Brother");
			Assert.True(Shows("I think we've gotten as much"));
			Assert.True(Player.CanMove);
			Assert.Equal(3, Player.NumCandy);

			// Rereads the folder to prove the results were saved, not only held in memory.
			PixSaveState.Load();
			// Costumes pile up in visit order, joined by '-'.
			Assert.Equal("Witch-Robot-Pirate", SavedString("PeabodyUsedGirlCostumes"));
			Assert.Equal("Ghost-Bandit-Caped Crusader", SavedString("PeabodyUsedBrotherCostumes"));
			Assert.Equal(3, SavedInt("PeabodyNumVisits"));
			Assert.Equal(3, SavedInt("NumCandy"));
			// Three visits save ReadyForDogCatChase, the key the chase test starts from.
			Assert.True(PixSaveState.HasKey("ReadyForDogCatChase"));
		}

		[Fact]
		public void AfterPeabodysCandyTheDogChasesTheCatAcrossTheStreet()
		{
			var runner = InBedroomWith("ReadyForDogCatChase");
			PutPlayer(runner, "FrontStreetLeft", 60 * PS);

			// With ReadyForDogCatChase saved, the chase is already under way when the player is
			// placed in FrontStreetLeft: the player is frozen and the cat is there.
			Assert.False(Player.CanMove);
			Assert.Single(InScene<StrayCat>());
			Assert.True(Until(runner, () => Shows("It's Mr. Pickles chasing"), 30));
			Assert.True(Until(runner, () => Player.CanMove, 30));
			// The closing line is still drawn on the frame the player is freed.
			Assert.True(Shows("And away they go!"));

			PixSaveState.Load();
			// After the chase, DogCatChase is saved, and the animals, Peabody and the cape are
			// left in their yards.
			Assert.True(PixSaveState.HasKey("DogCatChase"));
			Room derelict = GetRoom("DerelictFrontYard");
			Assert.Same(derelict, MrPickles.Instance.Room);
			Assert.Equal("GetCat", MrPickles.Instance.Animation.CurrentSequence.Name);
			Assert.Single(derelict.RoomObjects.OfType<StrayCat>());
			Room peabodyYard = GetRoom("PeabodyFrontYard");
			Assert.Single(peabodyYard.RoomObjects.OfType<Peabody>());
			Assert.Single(peabodyYard.RoomObjects.OfType<BlackCape>());
		}

		[Fact]
		public void TheRCCarIsDrivenThenPickedUpOrLeftWhereItStopped()
		{
			var runner = InBedroomWith();
			Room room = GetRoom("BedroomBrother");
			RCCarAsItem carItem = room.RoomObjects.OfType<RCCarAsItem>().Single();
			// The player's middle is set at the car's middle, where Control Car is offered.
			PutPlayer(runner, "BedroomBrother", carItem.MidX - room.StartX);
			Assert.Equal("Control Car", InGame.Instance.ActionText);

			// E swaps the car item for a drivable RCCar entity. The camera follows the car and the
			// player stands still.
			runner.Press(KeyCode.E);
			RCCar car = InScene<RCCar>().Single();
			Assert.True(Player.ControllingCar);
			Assert.False(Player.CanMove);
			Assert.Same(car, InGame.Instance.CameraFocusEntity);
			Assert.DoesNotContain(carItem, room.RoomObjects);
			Assert.True(Shows("It's fun to drive around."));
			// Pickup is offered while the car is near the player.
			Assert.Equal("Pick Up Car", InGame.Instance.ItemText);

			float carX = car.X, playerX = Player.X;
			runner.Hold(KeyCode.RightArrow, 1);
			// One second of driving right moves the car more than 30 art pixels. The player stays
			// put, and with the car away no pickup is offered.
			Assert.True(car.X > carX + 30 * PS);
			Assert.Equal(playerX, Player.X);
			Assert.Null(InGame.Instance.ItemText);

			// Driving back left for a second brings the car near enough for Q. Q ends driving and
			// turns the camera back to the player.
			runner.Hold(KeyCode.LeftArrow, 1);
			runner.Press(KeyCode.Q);
			Assert.Same(carItem, Player.Item);
			Assert.False(Player.ControllingCar);
			Assert.True(Player.CanMove);
			Assert.False(Scene.Contains(car));
			Assert.Same(Player, InGame.Instance.CameraFocusEntity);

			// dropped and driven again, Interact stops it where it is
			runner.Press(KeyCode.Q);
			// The car is dropped with Q and left for a second before E drives it again.
			runner.Wait(1);
			runner.Press(KeyCode.E);
			Assert.True(Player.ControllingCar);
			runner.Hold(KeyCode.LeftArrow, 0.5f);
			float stoppedX = car.X;
			// E while driving stops the car: the item goes back into the room at the car's X.
			runner.Press(KeyCode.E);
			Assert.False(Player.ControllingCar);
			Assert.True(Player.CanMove);
			Assert.False(Scene.Contains(car));
			Assert.Contains(carItem, room.RoomObjects);
			Assert.Equal(stoppedX, carItem.X);
		}

		[Fact]
		public void OnceTheWaterPistolIsInTheWardrobeAScaredKidDropsNoOther()
		{
			InBedroomWith("InWardrobeWater Pistol");
			// No frames run here; Scare is called directly with a new car as the cause.
			InScene<Kid>().First().Scare(new RCCar());
			Assert.Empty(InScene<WaterPistol>());
			// With the pistol saved as in the wardrobe, the scared kid drops none and the player
			// makes no remark on it.
			Assert.False(Player.DoCommentOnPistol);
		}

		[Fact]
		public void InTheTrialOnlyPeabodysGateOpensOtherGatesAndTheBasementOfferTheFullGame()
		{
			var runner = InBedroomWith();
			PixUserInterface ui = PixGame.Instance.UserInterface;

			Room street = GetRoom("FrontStreetLeft");
			// Picks the street gate that leads to FrontYardNeighbor1.
			Door gate = street.RoomObjects.OfType<NeighborGate>().Single(g => g.OtherDoor.Room.Name == "FrontYardNeighbor1");
			PutPlayer(runner, "FrontStreetLeft", gate.MidX - street.StartX);
			runner.Press(KeyCode.E);
			// A popup blocks the way and the player stays in the street; Return closes it.
			Assert.NotNull(ui.TopPopup);
			Assert.True(Shows("Uh oh, you can't go in there"));
			Assert.Same(street, Player.Room);
			runner.Press(KeyCode.Return);
			Assert.Null(ui.TopPopup);

			Room backRoom = GetRoom("BackRoomFront");
			// The player is placed at the stairs down in BackRoomFront.
			PutPlayer(runner, "BackRoomFront", backRoom.Doors.OfType<StairsDown>().Single().MidX - backRoom.StartX);
			runner.Press(KeyCode.E);
			Assert.NotNull(ui.TopPopup);
			Assert.True(Shows("Uh oh, you can't go down there"));
			Assert.Same(backRoom, Player.Room);
			float x = Player.X;
			// While the popup is up, two seconds of holding right do not move the player.
			runner.Hold(KeyCode.RightArrow, 2);
			Assert.Equal(x, Player.X);
			int opened = Application.OpenedURLs.Count;
			// Tab closes the popup and opens one URL. The game stays in trial mode and unpaused.
			runner.Press(KeyCode.Tab);
			Assert.Null(ui.TopPopup);
			Assert.Equal(opened + 1, Application.OpenedURLs.Count);
			Assert.True(PixGame.Instance.IsTrialMode);
			Assert.False(PixGame.Instance.IsPaused);

			Room streetRight = GetRoom("FrontStreetRight");
			PutPlayer(runner, "FrontStreetRight", streetRight.RoomObjects.OfType<NeighborGate>().Single().MidX - streetRight.StartX);
			// Peabody's gate opens with no popup and leads into his yard.
			runner.Press(KeyCode.E);
			Assert.Null(ui.TopPopup);
			Assert.Same(GetRoom("PeabodyFrontYard"), Player.Room);
		}
	}
}

/*
 * Rooms here share one static light level that Start derives from how much candy the player has
 * put in the bowl. Outside rooms are lit by that level, and all rooms darken their background by
 * it. Start also arms a 1.5-second countdown, and when it runs out Update asks the game to check
 * lights. When a wardrobe item is added to a room or a container, it goes into the wardrobe UI
 * instead if the save state marks it as in the wardrobe. The two street rooms set up their lights,
 * fences and pumpkins in their constructors and run one-off scripted events from Start, with save
 * flags keeping each event from repeating.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
	public class CandyRoom : Room
	{
		/// <summary>
		/// Shared by every room and overwritten by each room's Start, so it holds the value from
		/// the most recently started room; BackgroundColor and OutsideRoom.LightLevel read it.
		/// </summary>
		public static float OverallLightLevel;

		/// <summary>
		/// The base level is 1, which is full brightness; LightColor turns whatever level a
		/// subclass returns into a grey of that level.
		/// </summary>
		public virtual float LightLevel
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Seconds left before the delayed light check; anything at or below zero means no check is
		/// pending.
		/// </summary>
		float lightCheckSeconds = 0;

		public override PixColor LightColor
		{
			get
			{
				return new PixColor(LightLevel, LightLevel, LightLevel);
			}
		}

		public override PixColor BackgroundColor
		{
			get
			{
				// The fixed teal background is multiplied by a grey made from OverallLightLevel,
				// so it dims as the level falls.
				return new PixColor(24, 87, 104) * new PixColor(OverallLightLevel, OverallLightLevel, OverallLightLevel);
			}
		}

		public CandyRoom(string zone, float startX, float startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}

		/// <summary>
		/// In this overload startX and startY are room-grid cells, scaled by RoomWidth and
		/// RoomHeight; FrontStreetLeft's (-1, 0) puts it one room width left of FrontStreetRight's
		/// (0, 0). Integer literals pick this overload over the float one.
		/// </summary>
		public CandyRoom(string zone, int startX, int startY, string backdropName)
			: base(zone, startX * RoomWidth, startY * RoomHeight, backdropName)
		{
		}

		/// <summary>
		/// A light has to be both registered with the game under its group name and added to the
		/// room as an object; AddLight does both steps.
		/// </summary>
		public void AddLight(string lightGroup, RectangularLight light)
		{
			InGame.Instance.AddLight(lightGroup, light);

			AddObject(light);
		}

		public void TurnOffLights()
		{
		}

		/// <summary>
		/// inWardrobe starts false, so the item is diverted only when the save state gives true.
		/// Even then it falls through to a normal room add if the wardrobe UI does not accept it.
		/// </summary>
		public override void AddObject(RoomObject roomObject, bool addToScene)
		{
			if (roomObject is WardrobeItem)
			{
				WardrobeItem item = roomObject as WardrobeItem;
				bool inWardrobe = false;
				PixSaveState.TryGetBool("InWardrobe" + item.Name, ref inWardrobe);
				if (inWardrobe)
				{
					if (Wardrobe.WardrobeUI.AddItem(item))
					{
						return;
					}
				}
			}

			base.AddObject(roomObject, addToScene);
		}

		/// <summary>
		/// Runs the same wardrobe check for items being put into a container, so an item saved as
		/// in the wardrobe never reappears there while the wardrobe UI takes it.
		/// </summary>
		public override void AddItemToContainer(InventoryItem item, ItemContainer container)
		{
			bool inWardrobe = false;
			PixSaveState.TryGetBool("InWardrobe" + item.Name, ref inWardrobe);
			if (inWardrobe)
			{			
				if (Wardrobe.WardrobeUI.AddItem(item as WardrobeItem))
				{
					return;
				}
			}

			base.AddItemToContainer(item, container);
		}

		public override void Start()
		{
			// Casting the divisor makes the ratio floating-point. With half the needed candy the
			// level is 0.9 - 0.5 * 0.5 = 0.65, an empty bowl gives 0.9, a full one gives 0.4, and
			// overfilling goes below 0.4.
			OverallLightLevel = 0.9f - (InGame.Instance.Player.NumCandyInBowl / (float)CandyBowl.NumCandyNeeded) * 0.5f;

			// Set before base.Start so that the light check fires 1.5 seconds after every start of
			// this room.
			lightCheckSeconds = 1.5f;

			base.Start();
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			// The check fires once per Start: the first frame that takes the countdown to zero or
			// below calls CheckLights, and after that the countdown stays non-positive.
			if (lightCheckSeconds > 0)
			{
				lightCheckSeconds -= secondsElapsed;
				if (lightCheckSeconds <= 0)
				{
					InGame.Instance.CheckLights();
				}
			}
		}
	}

	public class InsideRoom : CandyRoom
	{
		public InsideRoom(string zone, float startX, float startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}

		public InsideRoom(string zone, int startX, int startY, string backdropName)
			: base(zone, startX , startY , backdropName)
		{
		}
	}

	/// <summary>
	/// Outdoor rooms take their brightness from the shared level, while InsideRoom keeps the base
	/// level of 1.
	/// </summary>
	public class OutsideRoom : CandyRoom
	{
		public override float LightLevel
		{
			get
			{
				return CandyRoom.OverallLightLevel;
			}
		}

		public OutsideRoom(string zone, float startX, float startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}

		public OutsideRoom(string zone, int startX, int startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}
	}

	public class FrontStreetRight : OutsideRoom
	{
		public FrontStreetRight()
			: base("FrontStreet", 0, 0, "FrontStreetRight")
		{
			AddLeftExit();

			// Light offsets and sizes are in art pixels times PixelScale, measured from the room's
			// StartX/StartY.
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 15, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 25, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 35, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 45, StartY + PixGame.PixelScale * 15, PixGame.PixelScale * 4, PixGame.PixelScale * 4));
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 15, StartY + PixGame.PixelScale * 34, PixGame.PixelScale * 7, PixGame.PixelScale * 4));
			AddLight("Peabody", new RectangularLight(StartX + PixGame.PixelScale * 42, StartY + PixGame.PixelScale * 34, PixGame.PixelScale * 7, PixGame.PixelScale * 4));

			AddLight("Home", new RectangularLight(StartX + PixGame.PixelScale * 83, StartY + PixGame.PixelScale * 17, PixGame.PixelScale * 4, PixGame.PixelScale * 6));
			AddLight("Home", new RectangularLight(StartX + PixGame.PixelScale * 110, StartY + PixGame.PixelScale * 35, PixGame.PixelScale * 3, PixGame.PixelScale * 4));

			var fence = new Fence("StreetFence", 3);
			// Nudges this fence's depth slightly away from the fence that overlaps it so that the
			// two sort in a fixed order.
			fence.Depth += 0.001f;
			// The x offset of -PixelScale starts the fence one art pixel left of the room edge.
			AddObject(fence, -PixGame.PixelScale, FloorBack);
			var fence2 = new Fence("StreetFence", 3);
			AddObject(fence2, PixGame.PixelScale * 36, FloorBack);
			fence.Color = fence2.Color = new PixColor(107, 155, 214);
			var fence3 = new Fence("StreetFence", 4);
			fence3.Depth += 0.001f;
			AddObject(fence3, PixGame.PixelScale * 63, FloorBack);
			var fence4 = new Fence("StreetFence", 2);
			AddObject(fence4, PixGame.PixelScale * 105, FloorBack);

			AddObject(new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall1"), PixGame.PixelScale * 70, FloorBack);
			AddObject(new PumpkinDecoration("PumpkinXTall", "PumpkinCarvingKKF2") { LookAtString = "My brother is really\ninto that game." }, PixGame.PixelScale * 78, FloorBack);
		}

		public override void Start()
		{
			// base.Start runs first so the light level and the light-check countdown are set
			// before the brother logic.
			base.Start();

			// make the brother find the player
			if (InGame.Instance.Player.Room == this &&
				Brother.Instance.Room.Zone != Zone)
			{
				// Only when the player is here and the brother is in another zone is he moved into
				// this room. He is placed 10 art pixels right of the player with his feet on
				// FloorMid, made to follow, and stopped from messing with things.
				Brother.Instance.Room = this;
				Brother.Instance.X = InGame.Instance.Player.X + PixGame.PixelScale * 10;
				Brother.Instance.Y = FloorMid - Brother.Instance.Height;
				Brother.Instance.StartFindObject(InGame.Instance.Player);
				Brother.Instance.ForceFollow = true;
				Brother.Instance.MessesWithStuff = false;
			}
		}
	}

	public class FrontStreetLeft : OutsideRoom
	{
		public FrontStreetLeft()
			: base("FrontStreet", -1, 0, "FrontStreetLeft")
		{
			AddRightExit();
			AddLeftExit();

			AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 18, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));
			AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 25, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));
			AddLight("Neighbor2", new RectangularLight(StartX + PixGame.PixelScale * 32, StartY + PixGame.PixelScale * 33, PixGame.PixelScale * 3, PixGame.PixelScale * 6));

			AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 94, StartY + PixGame.PixelScale * 32, PixGame.PixelScale * 8, PixGame.PixelScale * 6));
			AddLight("Neighbor1", new RectangularLight(StartX + PixGame.PixelScale * 108, StartY + PixGame.PixelScale * 13, PixGame.PixelScale * 3, PixGame.PixelScale * 6));

			var fence = new Fence("StreetFence", 5);
			fence.Depth += 0.001f;
			AddObject(fence, -PixGame.PixelScale, FloorBack);
			var fence2 = new Fence("StreetFence", 1);
			AddObject(fence2, PixGame.PixelScale * 46, FloorBack);
			fence.Color = fence2.Color = new PixColor(92, 50, 29);
			var fence3 = new Fence("StreetFence", 6);
			fence3.Depth += 0.001f;
			AddObject(fence3, PixGame.PixelScale * 63, FloorBack);
			var fence4 = new Fence("StreetFence", 0);
			AddObject(fence4, PixGame.PixelScale * 115, FloorBack);


			InteractableEntity hayBale = new InteractableEntity("HayBale");
			hayBale.Name = "Hay Bale";
			hayBale.LookAtString = "Nice decorations here.";
			hayBale.Depth = 0.58f;
			AddObject(hayBale, PixGame.PixelScale * 11, FloorBack);

			AddObject(new PumpkinDecoration("PumpkinMediumTall", "PumpkinCarvingMediumTall2") { Depth = 0.59f }, PixGame.PixelScale * 13, FloorBack - PixGame.PixelScale * 5);
			AddObject(new PumpkinDecoration("PumpkinMediumWide", "PumpkinCarvingMediumWide2"), PixGame.PixelScale * 72, FloorBack);
			AddObject(new PumpkinDecoration("PumpkinMedium", "PumpkinCarvingMedium1"), PixGame.PixelScale * 20, FloorBack);
			AddObject(new PumpkinDecoration("PumpkinSmall", "PumpkinCarvingSmall3"), PixGame.PixelScale * 119, FloorBack);
		}

		public override void Start() 
		{
			base.Start();
			// The chase needs the ReadyForDogCatChase key and runs only until the DogCatChase key
			// exists, which is written only at the very end of the sequence.
			if (PixSaveState.HasKey("ReadyForDogCatChase") &&
				!PixSaveState.HasKey("DogCatChase"))
				{
					PlayDogCatChase();
				}

			// Crows are added once, on the first start of this room after the neighbor's front
			// yard has been visited; the flag is saved right away so the addition is not repeated.
			if (!PixSaveState.HasKey("HaveCrows") && (InGame.Instance.GetRoom("FrontYardNeighbor2") as Neighbor2FrontYard).NumVisits > 0)
			{
				(InGame.Instance.GetRoom("FrontYardNeighbor2") as Neighbor2FrontYard).AddCrows();
				PixSaveState.SetBool("HaveCrows", true);
				PixSaveState.Save();
			}
		}

		private void PlayDogCatChase()
		{
			// The player stays frozen through the whole nested callback chain and is unfrozen only
			// in the last callback.
			InGame.Instance.Player.Freeze();

			StrayCat cat = new StrayCat();
			// The cat appears at door 1 of the room to the right and later leaves through door 0
			// of the room to the left.
			cat.MidX = GetRoomToRight().Doors[1].MidX;
			cat.Y = FloorMid - cat.Height;
			cat.Room = this;

			scene.AddObject(cat);

			MrPickles pickles = new MrPickles();

			// Each step starts inside the previous GoToX callback: the cat walks 80 art pixels,
			// Mr. Pickles then appears and walks 40, barks, walks 10 more, and finally chases off
			// left.
			cat.GoToX(cat.X - PixGame.PixelScale * 80, () =>
				{
					// cat runs off left
					cat.GoToX(GetRoomToLeft().Doors[0].MidX, () =>
						{
							scene.RemoveObject(cat);
						});
					cat.SayText("Meeow!");

					// pickles comes out
					pickles.MidX = GetRoomToRight().Doors[1].MidX;
					pickles.Y = FloorMid - pickles.Height;
					pickles.Room = this;

					scene.AddObject(pickles);

					pickles.GoToX(pickles.X - PixGame.PixelScale * 40, () =>
						{
							pickles.PlaySound("DogBark");

							pickles.GoToX(pickles.X - PixGame.PixelScale * 10, () =>
								{
									InGame.Instance.Player.SayText("It's Mr. Pickles chasing\nafter that cat!");
									pickles.GoToX(GetRoomToLeft().Doors[0].MidX, () =>
										{
											scene.RemoveObject(pickles);
											InGame.Instance.Player.Unfreeze();
											InGame.Instance.Player.SayText("And away they go!");

											// The completion flag is saved before the other rooms
											// are changed, so later Starts of this room skip the
											// chase.
											PixSaveState.SetBool("DogCatChase", true);
											PixSaveState.Save();
											(InGame.Instance.GetRoom("DerelictFrontYard") as DerelictFrontYard).AddDogAndCat();
											(InGame.Instance.GetRoom("PeabodyFrontYard") as PeabodyFrontYard).AddPeabodySearching();
											(InGame.Instance.GetRoom("PeabodyFrontYard") as PeabodyFrontYard).AddCape();
										});
								});
						});
				});
		}
	}
}

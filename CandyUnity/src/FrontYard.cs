/*
 * Builds the front yard and, each time it starts, may pull the brother in from the street and
 * voice a one-time candy reminder. The fence and dog house sit on NextYardGroundLevel, a line four
 * scaled pixels above EndY, while the bushes and end table use the floor lines. A pumpkin appears
 * on the table only when the save state holds "PumpkinOnTable".
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class FrontYard : OutsideRoom {
		public SideDoor SideDoor { get; private set; }
		public float NextYardGroundLevel { get; private set; }

		public FrontYard() : base("HouseFront", -1, 0, "FrontYard") {
			NextYardGroundLevel = EndY - (PixGame.PixelScale * 4);

			Fence fence = new Fence("FrontFence", 19);
			fence.Depth = 0.91f;
			AddObject(fence, 0, NextYardGroundLevel);

			SimpleObject bush = new SimpleObject("FallBush");
			bush.X = StartX + (PixGame.PixelScale * 4);
			bush.Y = FloorBack - bush.Height;
			bush.Depth = 0.94f;
			AddObject(bush);

			bush = new SimpleObject("FallBush");
			bush.X = StartX + (PixGame.PixelScale * 55);
			bush.Y = FloorBack - bush.Height;
			bush.Depth = 0.94f;
			AddObject(bush);

			EndTable table = new EndTable();
			AddObject(table, PixGame.PixelScale * 80, FloorMid);

			if (PixSaveState.HasKey("PumpkinOnTable")) {
				AddItemToContainer(new Pumpkin(), table);
			}

			InteractableEntity dogHouse = new InteractableEntity();
			dogHouse.InitializeFromSimpleImage("DogHouse");
			dogHouse.Name = "Dog House";
			dogHouse.LookAtString = "Mr. Pickles doesn't seem\nto be there right now.";
			dogHouse.X = StartX + (PixGame.PixelScale * 95);
			dogHouse.Y = NextYardGroundLevel - dogHouse.Height;
			dogHouse.Depth = 0.95f;
			AddObject(dogHouse);
		}


		public override void Start() {
			base.Start();

			// Only when the player is here and the brother is somewhere in the "FrontStreet" zone
			// is he moved in, placed ten scaled pixels right of the player on the middle floor,
			// and set to seek the player without forced following.
			if (InGame.Instance.Player.Room == this && Brother.Instance.Room != null && Brother.Instance.Room.Zone == "FrontStreet") {
				Brother.Instance.Room = this;
				Brother.Instance.X = InGame.Instance.Player.X + (PixGame.PixelScale * 10);
				Brother.Instance.Y = FloorMid - Brother.Instance.Height;
				Brother.Instance.StartFindObject(InGame.Instance.Player);
				Brother.Instance.ForceFollow = false;
				Brother.Instance.MessesWithStuff = true;
			}

			if (InGame.Instance.Player.CommentOnCandy) {
				InGame.Instance.Player.SayText("We should put the candy we've\ncollected into our candy bowl.");
				InGame.Instance.Player.CommentOnCandy = false;
			}
		}
	}
}

/*
 * Builds the brother's bedroom: a bed exposed through a public property, a belt, an RC car, a
 * cupboard, a dirty sheet and a poster, with a spider stored in the cupboard until the
 * "SpiderOnCar" key is saved.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class BedroomBrother : InsideRoom {
		public BrotherBed BrotherBed { get; private set; }

		public BedroomBrother() : base("HouseBack", -Room.RoomWidth, -29 * PixGame.PixelScale, "BedroomBrother") {
			BrotherBed = new BrotherBed();
			BrotherBed.X = StartX + (PixGame.PixelScale * 10);
			BrotherBed.Y = FloorMid - BrotherBed.Height;
			AddObject(BrotherBed);

			var belt = new Belt();
			AddObject(belt, PixGame.PixelScale * 18, FloorMid);

			AddObject(new RCCarAsItem(), PixGame.PixelScale * 60, FloorMid);

			var cupboard = new Cupboard();
			// The cupboard stands with its bottom edge on FloorBack, while the bed rests on
			// FloorMid.
			cupboard.X = StartX + (PixGame.PixelScale * 100);
			cupboard.Y = FloorBack - cupboard.Height;
			AddObject(cupboard);

			if (!PixSaveState.HasKey("SpiderOnCar")) {
				AddItemToContainer(new Spider(), cupboard);
			}

			// These props are given only a name and look-at text, with no container or item.
			InteractableEntity sheet = new InteractableEntity("ClothesBasket");
			sheet.Name = "Dirty Sheet";
			sheet.LookAtString = "No way. I am Not going to do\nmy brother's laundry again.";
			AddObject(sheet, PixGame.PixelScale * 114, FloorMid);

			InteractableEntity poster = new InteractableEntity("DragonPoster");
			poster.Name = "Poster";
			poster.LookAtString = "It's promoting my brother's\nmost recent game obsession.\nIt's pretty cute.";
			AddObject(poster, PixGame.PixelScale * 40, FloorMid - (PixGame.PixelScale * 10));
		}
	}
}

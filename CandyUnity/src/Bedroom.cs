/*
 * Builds the bedroom with a bed, a mirror and a wardrobe.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class Bedroom : InsideRoom {
		public Bedroom() : base("HouseFront", 0f, -29 * PixGame.PixelScale, "Bedroom") {
			var bed = new Bed();
			// Setting Y to FloorMid minus the height rests the bed's bottom edge on the middle
			// floor line.
			bed.X = StartX + (PixGame.PixelScale * 10);
			bed.Y = FloorMid - bed.Height;
			AddObject(bed);

			AddObject(new Mirror(), PixGame.PixelScale * 75, FloorBack);

			var wardrobe = new Wardrobe();
			AddObject(wardrobe, PixGame.PixelScale * 50, FloorMid);
		}
	}
}

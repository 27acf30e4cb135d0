/*
 * Builds the left attic room: it opens only to the right, keeps the walk start a little in from
 * the wall, and stocks three containers with one item each plus a plain crates prop.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class AtticLeft : AtticRoom {
		public AtticLeft() : base("HouseFront", 0, -77 * PixGame.PixelScale, "RoofLeft") {
			AddRightExit();
			StartMoveX = StartX + (PixGame.PixelScale * 7);

			var box = new StorageBox();
			AddObject(box, PixGame.PixelScale * 15, FloorMid);
			AddItemToContainer(new BlackUnitard(), box);

			var shelves = new ShelvesOutside();
			AddObject(shelves, PixGame.PixelScale * 24, FloorMid);
			AddItemToContainer(new SmallBox(), shelves);

			AddObject(new SimpleObject("Crates"), PixGame.PixelScale * 85, FloorBack);

			var boxHoliday = new StorageBoxHoliday();
			AddObject(boxHoliday, PixGame.PixelScale * 63, FloorMid);
			AddItemToContainer(new SantaHat(), boxHoliday);
		}
	}
}

/*
 * Builds the outside back wall holding a single outside window, placed 25 scaled pixels in from
 * the right end and 23 below StartY.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class WallOutsideBack : OutsideRoom {
		public OutsideWindow Window { get; private set; }


		public WallOutsideBack() : base("HouseBack", -2, -1, "HouseWallBack") {
			Window = new OutsideWindow();
			Window.X = EndX - Window.Width - (PixGame.PixelScale * 25);
			Window.Y = StartY + (PixGame.PixelScale * 23);
			Window.DoorEntityYOffset = PixGame.PixelScale * 3;

			AddObject(Window);
		}
	}
}

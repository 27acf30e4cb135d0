/*
 * Builds the parents' bedroom: an inside window exposed as a property, a cupboard holding
 * scissors, a dresser, the parents' bed near the right end and a red sash.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class BedroomParents : InsideRoom {
		public InsideWindow Window { get; private set; }


		public BedroomParents() : base("HouseFront", 2, -1, "BedroomParents") {
			Window = new InsideWindow();
			Window.X = StartX + (PixGame.PixelScale * 25);
			Window.Y = StartY + (PixGame.PixelScale * 23);
			AddObject(Window);

			var cupboard = new Cupboard();
			cupboard.X = StartX + (PixGame.PixelScale * 50);
			cupboard.Y = FloorBack - cupboard.Height;
			AddObject(cupboard);
			AddItemToContainer(new Scissors(), cupboard);

			Dresser dresser = new Dresser();
			dresser.X = StartX + (PixGame.PixelScale * 70);
			dresser.Y = FloorBack - dresser.Height;
			AddObject(dresser);

			var bedParents = new BedParents();
			// The bed's right edge sits ten scaled pixels short of EndX, since its left X
			// subtracts both its width and that margin.
			bedParents.X = EndX - bedParents.Width - (PixGame.PixelScale * 10);
			bedParents.Y = FloorMid - bedParents.Height;
			AddObject(bedParents);

			var sash = new RedSash();
			AddObject(sash, PixGame.PixelScale * 115, FloorMid);
			sash.FloorLevel = FloorMid - 20;
		}
	}
}

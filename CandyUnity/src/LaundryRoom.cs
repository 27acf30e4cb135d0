/*
 * Builds the laundry room with a furnace, a toolbox holding a screwdriver, a washing machine and a
 * dryer holding a bandana.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class LaundryRoom : InsideRoom {
		public LaundryRoom() : base("HouseFront", 2, 1, "LaundryRoom") {
			// The walk start moves 33 scaled pixels further in, and the floor is set 19 scaled
			// pixels above StartY.
			StartMoveX += PixGame.PixelScale * 33;
			Floor = StartY - (PixGame.PixelScale * 19);

			Furnace furnace = new Furnace();
			furnace.X = StartX + (PixGame.PixelScale * 20);
			furnace.Y = FloorFront - furnace.Height;
			AddObject(furnace);

			var toolbox = new Toolbox();
			AddObject(toolbox, PixGame.PixelScale * 37, FloorBack);
			AddItemToContainer(new ScrewDriver(), toolbox);

			WashingMachine wMachine = new WashingMachine();
			wMachine.X = StartX + (PixGame.PixelScale * 60);
			wMachine.Y = FloorMid - wMachine.Height;
			AddObject(wMachine);

			var dryer = new ClothesDryer();
			dryer.X = StartX + (PixGame.PixelScale * 85);
			dryer.Y = FloorMid - dryer.Height;
			AddObject(dryer);
			AddItemToContainer(new Bandana(), dryer);
		}
	}
}

/*
 * Builds the porch with a fence at each side, outdoor shelves holding black paint, and a window
 * set 15 scale units in from EndX and 22 past StartY.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Porch : OutsideRoom
    {
        public Porch()
            : base("HouseBack", 0, 0, "Porch")
        {
            Fence fenceL = new Fence("PorchFence", 19);
            fenceL.Depth = 0.01f;
            // The left fence uses the porch sprite at depth 0.01. The right fence sits one scale
            // unit inside RoomWidth.
            AddObject(fenceL, 0, EndY);

            Fence fenceR = new Fence("FrontFence", 19);
            AddObject(fenceR, AdventureLib.Room.RoomWidth - PixGame.PixelScale, EndY);

            var shelves = new ShelvesOutside();
            AddObject(shelves, PixGame.PixelScale * 42, FloorMid);
            AddItemToContainer(new BlackPaint(), shelves);

            var outsideWindow = new OutsideWindow();
            outsideWindow.X = EndX - outsideWindow.Width - PixGame.PixelScale * 15;
            outsideWindow.Y = StartY + PixGame.PixelScale * 22;
            AddObject(outsideWindow);
        }
    }
}

/*
 * Sets up three rooms: an inside room whose EndMoveX is 55 scale units past StartX, and two
 * outdoor rooms along the front fence. Each outdoor room lays a Fence("FrontFence", 11) at depth
 * 0.91 with both of its own end drawings turned off. Each also places a separate blocked fence
 * piece at that same depth.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class BackRoomFront : InsideRoom
    {
        public BackRoomFront()
            : base("HouseFront", 3, 0, "BackRoomFront")
        {
            EndMoveX = StartX + PixGame.PixelScale * 55;
        }
    }

    public class BackRoomBack : OutsideRoom
    {
        public BackRoomBack()
            : base("HouseBack", -3, 0, "BackRoomBack")
        {
            AddRightExit();

            SimpleObject blockedStart = new SimpleObject("FrontFenceStartBlocked");
            blockedStart.Depth = 0.91f;
            // The blocked piece goes at x of minus one scale unit, to the left of the fence that
            // is added at 5 scale units.
            AddObject(blockedStart, -PixGame.PixelScale, FloorFront);

            Fence fence = new Fence("FrontFence", 11);
            fence.Depth = 0.91f;
            fence.DrawEnd = false;
            fence.DrawStart = false;
            AddObject(fence, PixGame.PixelScale * 5, FloorBack);

            SimpleObject bush = new SimpleObject("FallBush");
            // The bush's bottom rests on FloorBack, 45 scale units in from EndX.
            bush.X = EndX - PixGame.PixelScale * 45;
            bush.Y = FloorBack - bush.Height;
            AddObject(bush);
        }
    }

    public class BackerYardFront : OutsideRoom
    {
        public BackerYardFront()
            : base("HouseFront", AdventureLib.Room.RoomWidth * 3 + PixGame.PixelScale * 57, 0, "FrontYard")
        {
            Fence fence = new Fence("FrontFence", 11);
            fence.Depth = 0.91f;
            fence.DrawStart = false;
            fence.DrawEnd = false;
            SimpleObject blockedEnd = new SimpleObject("FrontFenceEndBlocked");
            blockedEnd.Depth = 0.91f;
            AddObject(blockedEnd, PixGame.PixelScale * 66, FloorFront);

            AddObject(fence, 0, FloorBack);
        }
    }
}

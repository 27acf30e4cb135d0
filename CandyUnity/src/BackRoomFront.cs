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
            AddObject(blockedStart, -PixGame.PixelScale, FloorFront);

            Fence f2 = new Fence("FrontFence", 11);
            f2.Depth = 0.91f;
            f2.DrawEnd = false;
            f2.DrawStart = false;
            AddObject(f2, PixGame.PixelScale * 5, FloorBack);

            SimpleObject unreachableDestination = new SimpleObject("FallBush");
            unreachableDestination.X = EndX - PixGame.PixelScale * 45;
            unreachableDestination.Y = FloorBack - unreachableDestination.Height;
            AddObject(unreachableDestination);
        }
    }

    public class BackerYardFront : OutsideRoom
    {
        public BackerYardFront()
            : base("HouseFront", AdventureLib.Room.RoomWidth * 3 + PixGame.PixelScale * 57, 0, "FrontYard")
        {
            Fence f2 = new Fence("FrontFence", 11);
            f2.Depth = 0.91f;
            f2.DrawStart = false;
            f2.DrawEnd = false;
            SimpleObject blockedEnd = new SimpleObject("FrontFenceEndBlocked");
            blockedEnd.Depth = 0.91f;
            AddObject(blockedEnd, PixGame.PixelScale * 66, FloorFront);

            AddObject(f2, 0, FloorBack);
        }
    }
}

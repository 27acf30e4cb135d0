/*
 * Builds a basement room with a left exit, a Floor 19 scale units less than StartY, EndMoveX 55
 * units past StartX, and an end table holding a voice recorder.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class BackRoomBasement : InsideRoom
    {
        public BackRoomBasement()
            : base("HouseFront",3,1, "BackRoomBasement")
        {
            AddLeftExit();

            Floor = StartY - PixGame.PixelScale * 19;
            EndMoveX = StartX + PixGame.PixelScale * 55;

            EndTable et = new EndTable();
            AddObject(et,PixGame.PixelScale*35,FloorMid);
            AddItemToContainer(new VoiceRecorder(),et);
        }
    }
}

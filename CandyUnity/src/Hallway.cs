/*
 * Builds the hallway with a linen closet holding a white sheet, a kitty bed, and a ladder exposed
 * through the Ladder property. Start and Stop only defer to the base room.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Hallway : InsideRoom
    {
        public Ladder Ladder { get; private set; }

        public Hallway()
            : base("HouseFront", AdventureLib.Room.RoomWidth, -29 * PixGame.PixelScale, "Hallway")
        {
            LinenCloset cc = new LinenCloset();
            AddObject(cc, PixGame.PixelScale * 85, FloorMid);
            AddItemToContainer(new WhiteSheet(), cc);

            Ladder = new Ladder();
            AddObject(Ladder, PixGame.PixelScale * 109, FloorMid);

            KittyBed kb = new KittyBed();
            kb.X = StartX + PixGame.PixelScale * 68;
            kb.Y = FloorMid - kb.Height;
            AddObject(kb);
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }
    }
}

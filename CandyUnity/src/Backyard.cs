/*
 * Builds a yard whose right exit depends on the Garage room's door being open. It holds two bushes
 * on FloorBack, a stuck storage bin with a utility belt, and a broom.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Backyard : OutsideRoom
    {
        public override bool HasRightExit
        {
            // Looks the Garage up by name on every read. The cast throws if the room returned is
            // not a Garage.
            get { return ((Garage)AdventureGameState.Instance.GetRoom("Garage")).GarageDoor.Open; }
        }

        public Backyard()
            : base("HouseBack", -2, 0, "Backyard")
        {
            AddLeftExit();

            SimpleObject bush = new SimpleObject("FallBush");
            bush.X = StartX + PixGame.PixelScale * 40;
            bush.Y = FloorBack - bush.Height;
            AddObject(bush);

            bush = new SimpleObject("FallBush");
            bush.X = StartX + PixGame.PixelScale * 90;
            bush.Y = FloorBack - bush.Height;
            AddObject(bush);

            StorageBinStuck bin = new StorageBinStuck();
            AddObject(bin, PixGame.PixelScale * 53, FloorMid);
            AddItemToContainer(new UtilityBelt(), bin);

            AddObject(new Broom(), PixGame.PixelScale * 77, FloorMid);
        }

        public override bool HasObjectRight(float y)
        {
            // Ignores y and reports the same door state as HasRightExit.
            return HasRightExit;
        }
    }
}

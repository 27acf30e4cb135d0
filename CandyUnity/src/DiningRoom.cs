/*
 * Furnishes the dining room with a grandfather clock, a table that refuses items, a candy bowl on
 * it, four chairs, a cupboard holding a serrated knife, and a painting. Most objects stand on
 * FloorMid by setting Y to FloorMid minus their height. The bowl and chairs are positioned from
 * the table's X, Y, Width and Depth, so the table must be set up before them. A popcorn ball is
 * added only when a save-state condition holds at construction.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class DiningRoom : InsideRoom
    {
        public GrandfatherClock Clock { get; private set; }

        public DiningRoom()
            : base("HouseFront", 2, 0, "DiningRoom")
        {
            //add room objects
            Clock = new GrandfatherClock();
            Clock.X = StartX + PixGame.PixelScale * 10;
            Clock.Y = FloorMid - Clock.Height;
            AddObject(Clock);

            var table = new DiningTable();
            table.AcceptsItems = false;
            table.X = StartX + PixGame.PixelScale * 35;
            table.Y = FloorMid - table.Height;
            AddObject(table);

            CandyBowl candyBowl = new CandyBowl();
            // The bowl's depth is just under the table's while the chairs sit just over it, so the
            // bowl and chairs are ordered on opposite sides of the table.
            candyBowl.Depth = table.Depth-0.001f;
            AddObject(candyBowl, PixGame.PixelScale*37, table.Y+PixGame.PixelScale);

            //chair
            var chairLeft = new SimpleObject("ChairLeft");
            chairLeft.Depth = table.Depth + 0.01f;
            chairLeft.X = table.X - PixGame.PixelScale * 2;
            chairLeft.Y = FloorMid - chairLeft.Height;
            AddObject(chairLeft);

            var chairRight = new SimpleObject("ChairRight");
            chairRight.Depth = table.Depth + 0.01f;
            // The right chair overlaps the table's right edge by 4 scale units.
            chairRight.X = table.X + table.Width - PixGame.PixelScale * 4;
            chairRight.Y = FloorMid - chairRight.Height;
            AddObject(chairRight);

            var chairCenter = new SimpleObject("ChairCenter");
            chairCenter.Depth = table.Depth + 0.01f;
            chairCenter.X = table.X + PixGame.PixelScale * 10;
            chairCenter.Y = FloorMid - chairCenter.Height;
            AddObject(chairCenter);

            // This is a second copy of the ChairCenter sprite, 10 units further right than the
            // first.
            var chairEndLeft = new SimpleObject("ChairCenter");
            chairEndLeft.Depth = table.Depth + 0.01f;
            chairEndLeft.X = table.X + PixGame.PixelScale * 20;
            chairEndLeft.Y = FloorMid - chairEndLeft.Height;
            AddObject(chairEndLeft);

            //china cabinet
            var cupboard = new Cupboard();
            cupboard.X = StartX + PixGame.PixelScale * 85;
            cupboard.Y = FloorMid - cupboard.Height;
            AddObject(cupboard);

            var painting = new InteractableEntity("PaintingFallTrees");
            painting.Name = "Painting";
            AddObject(painting, PixGame.PixelScale * 44, FloorMid - PixGame.PixelScale * 18);

            // This needs at least three candies in the bowl and no GotRidOfCrows key. With two
            // candies, no ball is added.
            if ((InGame.Instance.Player.NumCandyInBowl >= 3)&& !PixSaveState.HasKey("GotRidOfCrows"))
                AddObject(new PopcornBall(), PixGame.PixelScale * 50, FloorMid);

            AddItemToContainer(new SerratedKnife(), cupboard);
        }
    }
}

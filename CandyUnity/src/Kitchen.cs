/*
 * Builds the kitchen: a table, a chair, a wall shelf with three jars, and a sink, oven and fridge
 * row at the right end. Save-state keys decide whether Dad is present and whether the pumpkin is
 * on the table. Jar and appliance positions are chained off the object placed just before them, so
 * their order matters.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class Kitchen : InsideRoom
    {
        Table table;
        public Door StairsUp { get; private set; }
        public Sink Sink { get; private set; }
        public SimpleObject Chair { get; private set; }

        public Kitchen()
            : base("HouseFront", 1, 0, "Kitchen")
        {
            //add room objects
            table = new Table();
            table.X = StartX + PixGame.PixelScale * 24;
            table.Y = FloorMid - table.Height;
            AddObject(table);

            Chair = new SimpleObject("ChairKitchen");
            AddObject(Chair, PixGame.PixelScale * 50, FloorMid);

            // Dad appears only once GaveDadMagazine is in the save state.
            if (PixSaveState.HasKey("GaveDadMagazine"))
            {
                Dad dad = new Dad();
                dad.Depth = 0.35f;
                AddObject(dad, PixGame.PixelScale * 46, FloorMid);
            }

            // The pumpkin is added only while PumpkinOnTable is absent from the save state.
            if (!PixSaveState.HasKey("PumpkinOnTable"))
            {
                AddItemToContainer(new Pumpkin(), table);
            }

            var shelf = new SimpleObject("KitchenShelf");
            shelf.X = StartX + PixGame.PixelScale * 50;
            shelf.Y = StartY + PixGame.PixelScale * 20;
            AddObject(shelf);

            var jarRice = new JarRice();
            jarRice.X = shelf.X + PixGame.PixelScale * 3;
            // Puts the jar's bottom at shelf.Y plus one scale unit.
            jarRice.Y = shelf.Y - jarRice.Height + PixGame.PixelScale;
            AddObject(jarRice);

            var jarFlour = new JarFlour();
            jarFlour.X = jarRice.BoundingBox.Right + PixGame.PixelScale * 5;
            jarFlour.Y = shelf.Y - jarFlour.Height + PixGame.PixelScale;
            AddObject(jarFlour);

            var jarSugar = new JarSugar();
            jarSugar.X = jarFlour.BoundingBox.Right + PixGame.PixelScale * 5;
            jarSugar.Y = shelf.Y - jarSugar.Height + PixGame.PixelScale;
            AddObject(jarSugar);

            var fridge = new Fridge();
            // The fridge's right edge sits 8 units before EndX. The oven and then the sink each go
            // one unit left of the appliance placed before them.
            fridge.X = EndX - fridge.Width - PixGame.PixelScale * 8;
            fridge.Y = FloorBack - fridge.Height;
            AddObject(fridge);

            var oven = new Oven();
            oven.X = fridge.X - oven.Width - PixGame.PixelScale;
            oven.Y = FloorBack - oven.Height;
            AddObject(oven);

            Sink = new Sink();
            Sink.X = oven.X - Sink.Width - PixGame.PixelScale;
            Sink.Y = FloorBack - Sink.Height;
            AddObject(Sink);
        }
    }
}

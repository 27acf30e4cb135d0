/*
 * Builds the street in front of the derelict yard with a right exit, two runs of grey fence and
 * two runs of green fence. A gate between them is an item container that is set open but has
 * AcceptsItems false, and it can hold a No Trespassing sign.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy {
    public class FrontStreetDerelict : OutsideRoom {

        public FrontStreetDerelict()
            : base("FrontStreet", -2, 0, "FrontStreetDerelict") {
                AddRightExit();

                Fence fence1 = new Fence("StreetFence", 5);
                // Only fence1 and fence2 get 0.001 more depth than their constructor gives them,
                // so their draw order differs from fence4 and fence3.
                fence1.Depth += 0.001f;
                AddObject(fence1, -PixGame.PixelScale, FloorBack);

                Fence fence4 = new Fence("StreetFence", 1);
                AddObject(fence4, PixGame.PixelScale * 46, FloorBack);

                fence1.Color = fence4.Color = new PixColor(167, 167, 167);

                ItemContainer gate = new ItemContainer();
                gate.Name = "Gate";
                gate.Image = PixGame.Instance.GetImage("GateFront");
                gate.Open = true;
                gate.Depth = 0.9f;
                gate.LookAtString = "It's locked shut.\nNothing in there anyway.";
                gate.ItemYOffset = PixGame.PixelScale * 7;
                gate.AcceptsItems = false;
                AddObject(gate, PixGame.PixelScale * 36, FloorBack);
                // Once NoTrespassing is in the save, the sign is left out and the gate loads
                // empty.
                if (!PixSaveState.HasKey("NoTrespassing")) {
                    AddItemToContainer(new NoTrespassingSign(), gate);
                }

                Fence fence2 = new Fence("StreetFence", 4);
                fence2.Depth += 0.001f;
                AddObject(fence2, PixGame.PixelScale * 63, FloorBack);
                Fence fence3 = new Fence("StreetFence", 2);
                AddObject(fence3, PixGame.PixelScale * 105, FloorBack);
                fence2.Color = fence3.Color = new PixColor(87, 122, 122);
            }
    }
}

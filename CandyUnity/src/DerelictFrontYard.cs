/*
 * Builds a derelict front yard with a fence, a broken fence section, a debris pile, a big box and
 * a crowbar. While the save has DogCatChase but not ReturnedPickles, the constructor also places
 * Mr. Pickles and a stray cat. Start tests the same pair of keys, so the player remarks on Pickles
 * exactly when he is present.
 */
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace Candy {
    public class DerelictFrontYard : OutsideRoom {
        public MrPickles Pickles { get; set; }
        private StrayCat cat;

        public DerelictFrontYard()
            : base("Derelict", 0, 0, "DerelictFrontYard") {

            // The player's walking limit on the right is 55 scaled pixels past the room start.
            EndMoveX = StartX + PixGame.PixelScale * 55;

            Fence fence1 = new Fence("FrontFence", 6);
            fence1.Depth = 0.91f;
            fence1.DrawEnd = false;
            fence1.Color = new PixColor(87, 122, 122);
            AddObject(fence1, 0, FloorBack);

            SimpleObject brokenFence = new SimpleObject("FrontFenceBroken");
            brokenFence.Color = new PixColor(87, 122, 122);
            AddObject(brokenFence, PixGame.PixelScale * 44, FloorBack);

            AddObject(new DebrisPile(), PixGame.PixelScale * 50, FloorFront);

            BigBox box = new BigBox();
            AddObject(box, PixGame.PixelScale * 30, FloorMid);

            CrowBar crowbar = new CrowBar();
            AddObject(crowbar, PixGame.PixelScale * 28, FloorMid);

            if (PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles")) {
                AddDogAndCat();
            }
        }

        public override void Start() {
            base.Start();
            if(PixSaveState.HasKey("DogCatChase") && !PixSaveState.HasKey("ReturnedPickles")) {
                InGame.Instance.Player.SayText("There's Mr. Pickles!");
            }
        }
        
        public void AddDogAndCat() {
            Pickles = new MrPickles();
            Pickles.Animation.PlaySequence("GetCat");
            // Pickles goes into the game scene directly instead of through AddObject, so his X
            // includes StartX here and his Room is set by hand. Subtracting his Height puts his
            // feet on FloorMid.
            Pickles.X = StartX + PixGame.PixelScale * 90;
            Pickles.Y = FloorMid - Pickles.Height;
            Pickles.Room = this;
            InGame.Instance.Scene.AddObject(Pickles);
            cat = new StrayCat();
            AddObject(cat, PixGame.PixelScale * 104, EndY - PixGame.PixelScale * 26);
        }
    }
}

/*
 * Builds the treehouse with its kid (until ScaredTreehouseKid is saved), candy, and a first aid
 * kit holding an eye patch. It also uses the hanging band owned by the Neighbor1 front yard. While
 * the band holds an item, this room updates it every frame and draws both the band and the item.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace Candy {
    public class Treehouse : OutsideRoom {
        public Treehouse()
            : base("Treehouse", 0, 0, "TreehouseBackdrop") {
            FloorBackOffset = FloorMidOffset = FloorFrontOffset = PixGame.PixelScale * 8;

            StartMoveX = StartX + PixGame.PixelScale * 2;
            EndMoveX = EndX - PixGame.PixelScale * 6;

            if (!PixSaveState.HasKey("ScaredTreehouseKid")) {
                AddObject(new TreeHouseKid(), PixGame.PixelScale * 3, FloorMid);
            }
            AddObject(new TreehouseCandy(), PixGame.PixelScale * 4, FloorMid);
            FirstAidKit firstAidKit = new FirstAidKit();
            AddObject(firstAidKit, PixGame.PixelScale * 34, FloorMid - PixGame.PixelScale * 4);
            AddItemToContainer(new EyePatch(), firstAidKit);
        }

        public override void Update(float secondsElapsed) {
            base.Update(secondsElapsed);

            // The band belongs to another room, so this call keeps it updating while the player is
            // here.
            HangingBand hanger = (InGame.Instance.GetRoom("FrontYardNeighbor1") as Neighbor1FrontYard).Hanger;
            if (hanger.Item != null) {
                hanger.Update(secondsElapsed);
            }
        }

        public override void Draw() {
            base.Draw();

            HangingBand hanger = (InGame.Instance.GetRoom("FrontYardNeighbor1") as Neighbor1FrontYard).Hanger;
            if (hanger.Item != null) {
                // The band is drawn with a rectangle of its width and EquilibriumLength at a fixed
                // spot near the top left. The item uses its Down frame, keeps its X offset from
                // the band, and is centred on the band's end: with EquilibriumLength 40 and Height
                // 10, its top sits 35 below hangerY.
                Rectangle hangerRectangle = new Rectangle(0, 0, (int)hanger.Width, (int)hanger.EquilibriumLength);
                float hangerX = StartX + PixGame.PixelScale * 11;
                float hangerY = StartY + PixGame.PixelScale * 12;
                scene.DrawImage(hanger.Image, hangerX, hangerY, 0.989f, ref hangerRectangle);
                Rectangle itemRectangle = hanger.Item.Animation.GetFrameRectangle("Down");
                scene.DrawImage(hanger.Item.Image, hangerX + (hanger.Item.X - hanger.X), hangerY + (hanger.EquilibriumLength - hanger.Item.Height / 2), 0.989f, ref itemRectangle);
            }
        }
    }
}

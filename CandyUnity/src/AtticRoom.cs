/*
 * Defines a CandyRoom with a fixed light level of 0.8, a camera Y offset of 20 scale units, and
 * front, mid and back floor offsets of 0, 1 and 2 scale units.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class AtticRoom : CandyRoom
    {
        public override float LightLevel
        {
            get { return 0.8f; }
        }

        public AtticRoom(string zone, float startX, float startY, string backdropName)
            : base(zone, startX, startY, backdropName)
        {
            CameraYOffset = PixGame.PixelScale * 20;

            FloorFrontOffset = 0 * PixGame.PixelScale;
            FloorMidOffset = PixGame.PixelScale;
            FloorBackOffset = PixGame.PixelScale * 2;
        }
    }
}

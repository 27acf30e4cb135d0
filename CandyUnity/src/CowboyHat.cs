/*
 * Cowboy hat item whose bounding box reaches three scaled pixels below its drawn height, and which
 * trims its bottom pixel on pickup.
 */
using Microsoft.Xna.Framework;

using PixelEngine;
using AdventureLib;

namespace Candy
{
	public class CowboyHat : WardrobeItem
	{
		public override Rectangle BoundingBox {
			get {
				return new Rectangle ((int)(X), (int)(Y), (int)(Width), (int)(Height) + PixGame.PixelScale * 3);
			}
		}

		public CowboyHat ()
			: base("CowboyHat")
		{
			Name = "Cowboy Hat";
			LookAtString = "We need this Hat more\nthan Mr. Scarecrow.";

			CutOffBottomPixelOnPickup = true;
		}
	}
}

/*
 * Coat item shown hanging until picked up, when its sprite becomes the flat image; the wardrobe
 * keeps the hanging one.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class BlackCoat : WardrobeItem
	{
		public BlackCoat ()
			: base("BlackCoatHanging")
		{
			Name = "Black Coat";
			LookAtString = "It's Dad's black overcoat.";
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("BlackCoatFlat");
			base.DoExtraPickupStuff ();
		}
	}
}

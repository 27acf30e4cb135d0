/*
 * Shorter cape whose sprite changes to ShortBlackCape2 on pickup, keeping its constructed wardrobe
 * image.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class ShortBlackCape : WardrobeItem
	{
		public ShortBlackCape ()
			: base("ShortBlackCape")
		{
			Name = "Short Black Cape";
			LookAtString = "That cape will fit much better.";
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("ShortBlackCape2");
			base.DoExtraPickupStuff ();
		}
	}
}

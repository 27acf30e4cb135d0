/*
 * Eye patch item drawn with a small sprite in the room, but using the full EyePatch image in the
 * wardrobe and after pickup.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class EyePatch : WardrobeItem
	{
		public EyePatch ()
			: base("EyePatchSmall")
		{
			Name = "Eye Patch";
			LookAtString = "Arrr, Matey!";

			InWardrobeImage = PixGame.Instance.GetImage ("EyePatch");
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("EyePatch");
			base.DoExtraPickupStuff ();
		}
	}
}

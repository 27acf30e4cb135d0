/*
 * Cape item whose sprite changes to BlackCape2 on pickup, while its wardrobe image stays the one
 * captured at construction.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class BlackCape : WardrobeItem
	{
		public BlackCape ()
			: base("BlackCape")
		{
			Name = "Mr. Peabody's Cape";
			LookAtString = "It's a really long Cape. I don't\nthink Mr. Peabody needs it anymore.";
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("BlackCape2");
			base.DoExtraPickupStuff ();
		}
	}
}

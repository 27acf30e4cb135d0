/*
 * Sash that NPCs can't take while it hangs; the player's pickup swaps to the flat image and allows
 * NPC pickup.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class RedSash : WardrobeItem
	{
		public RedSash ()
			: base("RedSashHanging")
		{
			Name = "Red Sash";
			LookAtString = "Mom's 'silk' sash.\nVery flamboyant";

			NPCCanPickup = false;
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("RedSashFlat");
			NPCCanPickup = true;
			base.DoExtraPickupStuff ();
		}
	}
}

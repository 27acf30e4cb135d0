/*
 * Mask item NPCs can't pick up; each construction overwrites the static Instance with the new
 * mask.
 */
using AdventureLib;

namespace Candy
{
	public class MasqueradeMask : WardrobeItem
	{
		public static MasqueradeMask Instance { get; set; }

		public MasqueradeMask ()
			: base("Mask")
		{
			Instance = this;
			Name = "Masquerade Mask";
			LookAtString = "I'm not sure if it's supposed\nto be a bat or a cat.";

			NPCCanPickup = false;
		}
	}
}

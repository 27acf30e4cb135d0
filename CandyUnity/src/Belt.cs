/*
 * Tool belt that NPCs can't pick up until it has been dropped once; that first drop also switches
 * its look-at text.
 */
using AdventureLib;

namespace Candy
{
	public class Belt : WardrobeItem
	{
		public Belt ()
			: base("LeatherBelt")
		{
			Name = "Leather Tool Belt";
			NPCCanPickup = false;
		}

		/// <summary>
		/// Cleared by Drop; picks which of the two look-at texts is returned.
		/// </summary>
		private bool isUnderBed = true;

		public override string LookAtString {
			get {
				return !isUnderBed ? "It's a Tool Belt, but my brother\nlikes to pretend it's a holster." : "My brother likes to pretend that Tool Belt\nis a holster... He's quite good at pretending.";
			}
		}

		public override void Drop (RoomObject entity, bool useMomentum)
		{
			base.Drop (entity, useMomentum);
			isUnderBed = false;
			NPCCanPickup = true;
		}
	}
}

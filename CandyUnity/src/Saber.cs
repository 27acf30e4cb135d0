/*
 * Toy saber that starts with the SaberDown sprite and its pumpkin look-at text; pickup switches to
 * the Saber image already used in the wardrobe, and any Drop switches to the plain look-at text.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Saber : WardrobeItem
	{
		private bool inPumpkin = true;

		public Saber ()
			: base("SaberDown")
		{
			Name = "Toy Saber";
			InWardrobeImage = PixGame.Instance.GetImage ("Saber");
		}

		public override string LookAtString {
			get {
				return !inPumpkin ? "My trusty sword!" : "That plastic sword is stuck in\na pumpkin. It's a bit freaky.";
			}
		}

		public override void DoExtraPickupStuff ()
		{
			Image = PixGame.Instance.GetImage ("Saber");
			base.DoExtraPickupStuff ();
		}

		public override void Drop (RoomObject entity, bool useMomentum)
		{
			base.Drop (entity, useMomentum);
			inPumpkin = false;
		}
	}
}

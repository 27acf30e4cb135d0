/*
 * Sign item that refuses pickup while its container is named Gate or while OnHouse is set. Holding
 * a crowbar or screwdriver while it is on the gate offers a pry action, but only the crowbar frees
 * it, removing it from the gate and dropping it in the player's room at its current position. The
 * screwdriver only produces a remark.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class NoTrespassingSign : WardrobeItem
	{
		public bool OnHouse{ get; set;}

		public NoTrespassingSign ()
			: base("NoTrespassing")
		{
			Name = "Sign";

			IsItemInteractable = true;

			LookAtString = "\"No Trespassing\"";
			CutOffBottomPixelOnPickup = true;
		}

		public override bool CanItemInteract (InventoryItem item)
		{
			return Container != null && Container.Name == "Gate" && (item is CrowBar || item is ScrewDriver);
		}

		public override string GetItemInteractText (InventoryItem item)
		{
			return "Pry Sign off of Gate";
		}

		public override void ItemInteract (InventoryItem item)
		{
			if (item is CrowBar) {
				InGame.Instance.Player.SayText ("Who would want to\ntrespass anyway?");
				// Pickup refuses signs held by the gate, so the pickup-time changes are applied
				// directly before the sign is dropped.
				Container.RemoveItem (this, true);
				DoExtraPickupStuff ();
				Drop (X, Y, InGame.Instance.Player.Room);
			} else if (item is ScrewDriver) {
				InGame.Instance.Player.SayText ("It's a Screwdriver,\nnot a nailpuller.");
			}
		}

		public override InventoryItem Pickup (PixEntity entity)
		{
			if (Container != null && Container.Name == "Gate") {
				InGame.Instance.Player.SayText ("It is nailed to the gate.");
				return null;
			} else if (OnHouse) {
				InGame.Instance.Player.SayText ("I think I'll leave it\nto keep the kids away.");
				return null;
			} else {
				return base.Pickup (entity);
			}
		}
	}
}

/*
 * Hay bale the player can stand on. Interacting toggles between placing the player on its top,
 * with movement limited to three scaled pixels past each side, and returning the player to the
 * room floor. While occupied, CanPickup is false, the player's pickup is refused with a remark,
 * and the action text offers climbing down.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class SturdyHayBale : InventoryItem
	{
		public override string ActionString {
			get {
				return playerOnBale ? "Climb down" : "Climb on Hay Bale";
			}
		}

		private bool playerOnBale = false;

		public SturdyHayBale () : base("HayBale")
		{
			Name = "Hay Bale";
			NPCCanPickup = false;
		}

		public override bool CanPickup ()
		{
			return !playerOnBale;
		}

		public override InventoryItem Pickup (PixEntity entity)
		{
			if (playerOnBale) {
				if (entity is Player) {
					InGame.Instance.Player.SayText ("Not while I'm standing on it!");
					return null;
				}
			}
			return base.Pickup (entity);
		}

		public override void Interact (RoomObject entity)
		{
			if (entity is Player) {
				// A moving bale is first stopped and set on the floor, so the player stands on its
				// resting position.
				if (DX != 0 || DY != 0) {
					Y = FloorLevel - Height;
					DX = DY = 0;
				}
				if (playerOnBale) {
					InGame.Instance.Player.Y = Room.FloorMid - InGame.Instance.Player.Height;
					InGame.Instance.Player.ClearForceStart ();
					playerOnBale = false;
				} else {
					// The player's feet end one scaled pixel below the bale's top edge.
					InGame.Instance.Player.Y = BoundingBox.Top - InGame.Instance.Player.Height + PixGame.PixelScale;
					InGame.Instance.Player.ForceStartMoveX = BoundingBox.Left - PixGame.PixelScale*3;
					InGame.Instance.Player.ForceEndMoveX = BoundingBox.Right + PixGame.PixelScale*3;
					playerOnBale = true;
				}

				this.PlaySound ("DefaultItem");
			}
		}
	}
}

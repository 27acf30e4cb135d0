using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class SturdyHayBale : InventoryItem
	{
		public override string ActionString {
			get {
				return playerOnCrate ? "Climb down" : "Climb on Hay Bale";
			}
		}

		private bool playerOnCrate = false;

		public SturdyHayBale () : base("HayBale")
		{
			Name = "Hay Bale";
			NPCCanPickup = false;
		}

		public override bool CanPickup ()
		{
			return !playerOnCrate;
		}

		public override InventoryItem Pickup (PixEntity entity)
		{
			if (playerOnCrate) {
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
				if (DX != 0 || DY != 0) {
					Y = FloorLevel - Height;
					DX = DY = 0;
				}
				if (playerOnCrate) {
					InGame.Instance.Player.Y = Room.FloorMid - InGame.Instance.Player.Height;
					InGame.Instance.Player.ClearForceStart ();
					playerOnCrate = false;
				} else {
					InGame.Instance.Player.Y = BoundingBox.Top - InGame.Instance.Player.Height + PixGame.PixelScale;
					InGame.Instance.Player.ForceStartMoveX = BoundingBox.Left - PixGame.PixelScale*3;
					InGame.Instance.Player.ForceEndMoveX = BoundingBox.Right + PixGame.PixelScale*3;
					playerOnCrate = true;
				}

				this.PlaySound ("DefaultItem");
			}
		}
	}
}

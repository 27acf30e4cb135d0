/*
 * Remote-control car item that can wear a spider or bat costume and, when used outside a
 * container, is swapped for a drivable RCCar. The costume is read from saved keys at construction
 * and sets both name and sprite; later checks compare the name to decide which rubber item to give
 * back or whether to show the costume hint. Interacting copies the item's image, name, position
 * and room onto the car, adds the car to the scene and removes the item from its room.
 */
using PixelEngine;
using AdventureLib;
using Microsoft.Xna.Framework;

namespace Candy
{
	public class RCCarAsItem : WardrobeItem
	{
		/// <summary>
		/// Offered only while the car is loose, not held in a container.
		/// </summary>
		public override string ActionString {
			get {
				return Container == null ? "Control Car" : null;
			}
		}

		private RCCar car;

		public RCCarAsItem () : base()
		{
			if (PixSaveState.HasKey ("SpiderOnCar")) {
				Name = "Remote Controlled Spider";
				Image = PixGame.Instance.GetImage ("RCSpider");
			} else if (PixSaveState.HasKey ("BatOnCar")) {
				Name = "Remote Controlled Bat";
				Image = PixGame.Instance.GetImage ("RCBat");
			} else {
				Name = "Remote Controlled Car";
				Image = PixGame.Instance.GetImage ("RCCar");
			}

			car = new RCCar ();
			car.CarAsItem = this;

			IsItemInteractable = true;
		}

		public override bool CanItemInteract (InventoryItem item)
		{
			return item is Spider || item is Bat;
		}

		public override string GetItemInteractText (InventoryItem item)
		{
			return "Put " + item.Name + " on Car";
		}

		public override void ItemInteract (InventoryItem item)
		{
			if (item is Spider) {
				// Swapping costumes gives the previous rubber bat back to the player as a new
				// item.
				if (Name == "Remote Controlled Bat") {
					new Bat().Drop (InGame.Instance.Player, false);
				}

				Image = PixGame.Instance.GetImage ("RCSpider");
				Name = "Remote Controlled Spider";

				PixSaveState.SetBool ("SpiderOnCar", true);
				PixSaveState.DeleteKey ("BatOnCar");
				PixSaveState.Save ();
			} else if (item is Bat) {
				if (Name == "Remote Controlled Spider") {
					new Spider().Drop (InGame.Instance.Player, false);
				}

				Image = PixGame.Instance.GetImage ("RCBat");
				Name = "Remote Controlled Bat";

				PixSaveState.SetBool ("BatOnCar", true);
				PixSaveState.DeleteKey ("SpiderOnCar");
				PixSaveState.Save ();
			}

			// The costume item is used up by clearing the player's held item.
			AdventureGameState.Instance.Player.Item = null;
		}

		public override void Interact (RoomObject entity)
		{
			if (entity is AdventurePlayer) {
				if (Container == null) {
					if (Name == "Remote Controlled Car") {
						if (!PixSaveState.HasKey ("RCCarHint")) {
							InGame.Instance.Player.SayText ("It's fun to drive around.\nMaybe we could give it a costume?");
							PixSaveState.SetBool ("RCCarHint", true);
						}
					}

					if (AdventureGameState.Instance.Player.Item != null) {
						AdventureGameState.Instance.Player.DropItem ();
					}

					car.Animation.SpriteSheetImage = car.Image = Image;
					car.Name = Name;
					car.X = X;
					// Stands the car on the floor so its bottom edge meets FloorLevel.
					car.Y = FloorLevel - car.Height;
					car.DX = 0;
					car.DY = 0;
					car.Room = Room;
					Scene.AddObject (car, true);
					Room.RemoveObject (this);
					PixGameBase.InputManager.ClearPressed ();
				}
			}
		}

		public override void Update (float secondsElapsed)
		{
			base.Update (secondsElapsed);
		}
	}
}

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// The actor the player steers: MoveLeft/MoveRight walk, Interact acts on the object in reach,
	/// Item picks an item up, uses the held item on the object in reach, puts it in a container or drops it.
	/// </summary>
	public class AdventurePlayer : MovingActor
	{
		InventoryItem item;
		bool frozen;

		public AdventurePlayer()
		{
			RunSpeed = 300 * PixGame.PixelScale;
		}

		/// <summary>
		/// The item the player holds; it is shown at the player.
		/// </summary>
		public InventoryItem Item
		{
			get { return item; }
			set
			{
				if (item == value)
					return;
				InventoryItem old = item;
				item = value;
				if (old != null && old.holder == this)
				{
					old.holder = null;
					old.RestoreDepth();
					if (!old.IsPlaced)
						PixGame.Instance.Scene.RemoveObject(old);
				}
				if (value != null)
				{
					value.holder = this;
					value.DX = 0;
					value.DY = 0;
					CarryItem();
					if (PixGame.Instance.Scene.Contains(this))
						PixGame.Instance.Scene.AddObject(value);
				}
			}
		}

		/// <summary>
		/// How fast the player gets to walking speed, in pixels per second squared.
		/// </summary>
		public float RunSpeed { get; set; }

		public bool CanMove
		{
			get { return !frozen; }
		}

		internal override float Acceleration
		{
			get { return RunSpeed; }
		}

		/// <summary>
		/// The player no longer answers to the inputs (scripts can still move it).
		/// </summary>
		public void Freeze()
		{
			frozen = true;
		}

		public void Unfreeze()
		{
			frozen = false;
		}

		internal override float InputDirection()
		{
			if (frozen)
				return 0;
			PixInputManager input = PixGameBase.InputManager;
			float direction = 0;
			if (input.IsDown("MoveLeft"))
				direction -= 1;
			if (input.IsDown("MoveRight"))
				direction += 1;
			return direction;
		}

		public virtual void DropItem()
		{
			if (item != null)
				item.Drop(this, true);
		}

		/// <summary>
		/// A footstep.
		/// </summary>
		public void Step()
		{
			PlaySound("Step");
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (item != null)
				CarryItem();

			AdventureGameState state = AdventureGameState.Instance;
			if (frozen || Room == null)
			{
				state.SetActionContext(null, null);
				return;
			}

			List<RoomObject> inReach = ObjectsInReach();
			RoomObject target = inReach.Find(CanInteract);
			string itemText = ItemAction(inReach, false);
			state.SetActionContext(target == null ? null : target.ActionString, itemText);

			PixInputManager input = PixGameBase.InputManager;
			if (target != null && input.WasClicked("Interact"))
				target.Interact(this);
			else if (itemText != null && input.WasClicked("Item"))
				ItemAction(inReach, true);
		}

		/// <summary>
		/// Things to use, items, and other objects that have something to look at.
		/// </summary>
		static bool CanInteract(RoomObject roomObject)
		{
			return roomObject.ActionString != null
				&& (roomObject is InteractableEntity || roomObject is InventoryItem || roomObject.LookAtString != null);
		}

		void CarryItem()
		{
			item.Room = Room;
			item.MidX = MidX;
			item.MidY = MidY;
			item.SetPlacedDepth(Depth - 0.001f);
		}

		/// <summary>
		/// The objects of the player's room (and its doors) in the scene that are side by side with the player, within
		/// Reach art pixels of its left or right edge:
		/// higher CollisionPriority first, then the nearest to the player's middle along the floor.
		/// </summary>
		static float Reach { get { return 5 * PixGame.PixelScale; } }

		List<RoomObject> ObjectsInReach()
		{
			List<RoomObject> objects = new List<RoomObject>();
			Rectangle box = BoundingBox;
			foreach (PixEntity entity in PixGame.Instance.Scene.Objects)
			{
				RoomObject roomObject = entity as RoomObject;
				if (roomObject == null || roomObject == this || roomObject == item)
					continue;
				if (roomObject.Room != Room && !Room.Doors.Contains(roomObject as Door))
					continue;
				Rectangle other = roomObject.BoundingBox;
				if (other.Right > box.Left - Reach && other.Left < box.Right + Reach)
					objects.Add(roomObject);
			}

			float middle = MidX;
			objects.Sort((a, b) => a.CollisionPriority != b.CollisionPriority
				? b.CollisionPriority.CompareTo(a.CollisionPriority)
				: Math.Abs(a.MidX - middle).CompareTo(Math.Abs(b.MidX - middle)));
			return objects;
		}

		/// <summary>
		/// The label of the Item input here; if execute, also does it. Without an item: pick up the first item in
		/// reach (loose or in an open container). With one: use it on the first object that takes it, put it in the
		/// first open container that accepts it, or else drop it.
		/// </summary>
		string ItemAction(List<RoomObject> inReach, bool execute)
		{
			if (item == null)
			{
				foreach (RoomObject roomObject in inReach)
				{
					InventoryItem found = roomObject as InventoryItem;
					ItemContainer container = roomObject as ItemContainer;
					if (found == null && container != null && container.Open)
						found = container.Item;
					if (found == null || (found.Container != null && !found.Container.Open) || !found.CanPickup())
						continue;

					string text = "Pick up " + found.Name;
					if (execute)
					{
						InventoryItem picked = found.Pickup(this);
						if (picked != null)
						{
							Item = picked;
							PixGame.Instance.PlaySound(picked.Sound);
						}
					}
					return text;
				}
				return null;
			}

			InventoryItem held = item;
			foreach (RoomObject roomObject in inReach)
			{
				InventoryItem other = roomObject as InventoryItem;
				bool usable = other != null
					? other.IsItemInteractable && other.CanItemInteract(held)
					: roomObject.CanItemInteract(held);
				if (usable)
				{
					string text = roomObject.GetItemInteractText(held) ?? "Use " + held.Name + " on " + roomObject.Name;
					if (execute)
						roomObject.ItemInteract(held);
					return text;
				}

				ItemContainer container = roomObject as ItemContainer ?? (other != null ? other.Container : null);
				if (container != null && container.AcceptsItems && container.Open && container.Item == null
					&& held.Width <= container.MaxItemWidth && held.Height <= container.MaxItemHeight)
				{
					string text = container.GetItemInteractText(held) ?? "Put " + held.Name + " in " + container.Name;
					if (execute)
						container.AddItem(held, false);
					return text;
				}
			}

			string dropText = "Drop " + held.Name;
			if (execute)
				DropItem();
			return dropText;
		}
	}
}

using System;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// An item the player can pick up, carry, use on things, put into containers and drop. Loose in a room it
	/// falls until it stands on its FloorLevel.
	/// </summary>
	public class InventoryItem : MovingActor
	{
		internal AdventurePlayer holder;
		bool dropped;
		float restDepth;
		bool depthSaved;

		public InventoryItem()
		{
			Gravity = 100 * PixGame.PixelScale;
			Depth = 0.35f;
			CollisionPriority = 1;
			Sound = "DefaultItem";
		}

		public InventoryItem(string imageName)
			: this()
		{
			Image = PixGame.Instance.GetImage(imageName);
		}

		public InventoryItem(float width, float height, PixSprite sprite)
			: this()
		{
			SetSize(width, height);
			Sprite = sprite ?? new PixSprite { Height = height };
		}

		/// <summary>
		/// The container holding the item, or null.
		/// </summary>
		public ItemContainer Container { get; internal set; }

		/// <summary>
		/// The line the item stands on (where it lands when dropped).
		/// </summary>
		public float FloorLevel { get; set; }

		/// <summary>
		/// Played when the item is picked up or put somewhere.
		/// </summary>
		public string Sound { get; }

		public bool NPCCanPickup { get; set; } = true;
		public bool IsNamePlural { get; set; }
		public bool IsDivisible { get; set; }

		/// <summary>
		/// Another item can be used on this one (see CanItemInteract).
		/// </summary>
		public bool IsItemInteractable { get; set; }

		/// <summary>
		/// The bottom pixel row is not shown once the item was picked up (e.g. the nails of a sign).
		/// </summary>
		public bool CutOffBottomPixelOnPickup { get; set; }

		internal override bool Falls
		{
			get { return base.Falls && Container == null && holder == null; }
		}

		internal override float FloorY
		{
			get { return FloorLevel; }
		}

		/// <summary>
		/// In a container (as its item) or in a room's list of objects.
		/// </summary>
		internal bool IsPlaced
		{
			get { return (Container != null && Container.Item == this) || (Room != null && Room.RoomObjects.Contains(this)); }
		}

		public virtual bool CanPickup()
		{
			return true;
		}

		/// <summary>
		/// Takes the item out of its container or its room and returns it (null: it stays where it is).
		/// </summary>
		public virtual InventoryItem Pickup(PixEntity entity)
		{
			if (Container != null)
			{
				if (!Container.RemoveItem(this, false))
					return null;
			}
			else if (Room != null)
			{
				Room.RemoveObject(this);
			}

			DX = 0;
			DY = 0;
			if (CutOffBottomPixelOnPickup && Image != null)
				SrcRectangle = new Rectangle(0, 0, Image.Width, Image.Height - PixGame.PixelScale);
			return this;
		}

		/// <summary>
		/// Called when the item goes into a container.
		/// </summary>
		public virtual bool PutInContainer(ItemContainer container)
		{
			Container = container;
			return true;
		}

		/// <summary>
		/// Drops the item at the entity's feet, into the entity's room.
		/// </summary>
		public void Drop(RoomObject entity)
		{
			Drop(entity, false);
		}

		/// <summary>
		/// Drops the item from the entity's middle into its room; with momentum it keeps the entity's speed.
		/// </summary>
		public virtual void Drop(RoomObject entity, bool useMomentum)
		{
			Release();
			MidX = entity.MidX;
			Y = entity.MidY - Height;
			entity.Room.AddObject(this);
			MovingActor actor = entity as MovingActor;
			DX = useMomentum && actor != null ? actor.WalkVelocity : 0;
			Fall(entity.Y + entity.Height);
		}

		/// <summary>
		/// Drops the item from x, y (its top-left corner) to the floor of the room.
		/// </summary>
		public void Drop(float x, float y, Room room)
		{
			Release();
			X = x;
			Y = y;
			room.AddObject(this);
			Fall(room.FloorMid);
		}

		/// <summary>
		/// Called when a dropped item lands.
		/// </summary>
		public virtual void Hit()
		{
		}

		internal override void Landed()
		{
			if (dropped)
			{
				dropped = false;
				Hit();
			}
		}

		/// <summary>
		/// Out of its container and out of the hands of whoever holds it.
		/// </summary>
		void Release()
		{
			if (Container != null)
			{
				if (Container.Item == this)
					Container.RemoveItem(this, true);
				Container = null;
			}
			if (holder != null && holder.Item == this)
				holder.Item = null;
		}

		void Fall(float floorLevel)
		{
			FloorLevel = floorLevel;
			DY = 0;
			if (Gravity != 0 && Y + Height < floorLevel)
			{
				dropped = true;
			}
			else
			{
				dropped = false;
				Hit();
			}
		}

		/// <summary>
		/// Draws the item in front of what holds it; the item's own depth comes back when it is put down.
		/// </summary>
		internal void SetPlacedDepth(float depth)
		{
			if (!depthSaved)
			{
				restDepth = Depth;
				depthSaved = true;
			}
			Depth = depth;
		}

		internal void RestoreDepth()
		{
			if (depthSaved)
			{
				Depth = restDepth;
				depthSaved = false;
			}
		}
	}
}

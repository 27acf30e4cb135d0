using System;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// An object that holds one item (a table, a shelf, a hook...). The item stands at X + ItemXOffset with its
	/// bottom at Y + ItemYOffset and is shown while the container is open and in the scene.
	/// </summary>
	public class ItemContainer : InteractableEntity
	{
		bool open;

		public ItemContainer()
		{
			AcceptsItems = true;
			MaxItemWidth = float.MaxValue;
			MaxItemHeight = float.MaxValue;
		}

		public bool Open
		{
			get { return open; }
			set
			{
				open = value;
				SyncItem();
			}
		}

		/// <summary>
		/// The player can put items in.
		/// </summary>
		public bool AcceptsItems { get; set; }

		public float ItemXOffset { get; set; }
		public float ItemYOffset { get; set; }
		public float MaxItemWidth { get; set; }
		public float MaxItemHeight { get; set; }

		public InventoryItem Item { get; private set; }

		/// <summary>
		/// Puts the item in (out of wherever it was, out of the player's hands). False if the container is full,
		/// or, unless forced, closed or too small for the item.
		/// </summary>
		public virtual bool AddItem(InventoryItem item, bool force)
		{
			if (Item != null)
				return false;
			if (!force && (!Open || item.Width > MaxItemWidth || item.Height > MaxItemHeight))
				return false;

			if (item.Container != null && item.Container.Item == item)
				item.Container.RemoveItem(item, true);
			else if (item.Room != null && item.Room.RoomObjects.Contains(item))
				item.Room.RemoveObject(item);

			Item = item;
			if (!item.PutInContainer(this))
			{
				Item = null;
				return false;
			}
			item.Container = this;
			if (item.holder != null && item.holder.Item == item)
			{
				item.holder.Item = null;
				PixGame.Instance.PlaySound(item.Sound);
			}

			item.Room = Room;
			item.X = X + ItemXOffset;
			item.Y = Y + ItemYOffset - item.Height;
			item.DX = 0;
			item.DY = 0;
			item.SetPlacedDepth(Depth - 0.001f);
			SyncItem();
			return true;
		}

		/// <summary>
		/// Takes the item out; false if it is not in here, or, unless forced, the container is closed.
		/// </summary>
		public virtual bool RemoveItem(InventoryItem item, bool force)
		{
			if (item == null || item != Item)
				return false;
			if (!force && !Open)
				return false;

			Item = null;
			item.Container = null;
			PixGame.Instance.Scene.RemoveObject(item);
			return true;
		}

		/// <summary>
		/// The item is in the scene while the container is open and in the scene.
		/// </summary>
		internal void SyncItem()
		{
			if (Item == null)
				return;
			PixScene scene = PixGame.Instance.Scene;
			if (Open && scene.Contains(this))
				scene.AddObject(Item);
			else
				scene.RemoveObject(Item);
		}
	}

	/// <summary>
	/// A container with a lid or door: Interact opens it (unless Locked: the one who tries says LockedText)
	/// and closes it again.
	/// </summary>
	public class OpenableContainer : ItemContainer
	{
		public OpenableContainer()
		{
			OpenAnimationSequence = "Open";
		}

		public OpenableContainer(string imageName)
			: this()
		{
			Image = PixGame.Instance.GetImage(imageName);
		}

		public bool Locked { get; set; }
		public string LockedText { get; set; }

		/// <summary>
		/// The animation sequence played when it opens.
		/// </summary>
		public string OpenAnimationSequence { get; set; }

		internal override string DefaultActionString
		{
			get { return (Open ? "Close " : "Open ") + Name; }
		}

		public virtual bool OpenContainer(RoomObject entity)
		{
			if (Locked)
			{
				Speaker speaker = entity as Speaker;
				if (speaker != null && !string.IsNullOrEmpty(LockedText))
					speaker.SayText(LockedText);
				return false;
			}

			Open = true;
			if (Animation != null && OpenAnimationSequence != null)
				Animation.PlaySequence(OpenAnimationSequence);
			return true;
		}

		public override void Interact(RoomObject entity)
		{
			if (!Open)
			{
				OpenContainer(entity);
				return;
			}

			Open = false;
			if (Animation != null)
				Animation.PlaySequence("Closed");
		}
	}
}

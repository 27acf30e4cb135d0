using System;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// An object that belongs to a room: it has a name, a text to look at, an action text (the label of the
	/// Interact input) and may react to the player and to the item the player holds.
	/// </summary>
	public class RoomObject : PixEntity
	{
		string lookAtString;
		string actionString;

		public RoomObject()
		{
			Depth = 0.5f;
			VolumeDecayFactor = 1;
			CollisionPriority = 1;
			IsLit = true;
		}

		public Room Room { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// What the player says when looking at this object.
		/// </summary>
		public virtual string LookAtString
		{
			get { return lookAtString; }
			set { lookAtString = value; }
		}

		/// <summary>
		/// The label of the Interact input at this object; null: nothing to do here.
		/// </summary>
		public virtual string ActionString
		{
			get { return actionString ?? DefaultActionString; }
			set { actionString = value; }
		}

		internal virtual string DefaultActionString
		{
			get { return Name == null || string.IsNullOrEmpty(LookAtString) ? null : "Look at " + Name; }
		}

		/// <summary>
		/// 1 in the player's room; elsewhere it falls off with the distance to the player
		/// (to 0 at VolumeDecayFactor = 1 two rooms away).
		/// </summary>
		public float Volume
		{
			get
			{
				AdventurePlayer player = AdventureGameState.Instance == null ? null : AdventureGameState.Instance.Player;
				if (player == null || player.Room == Room)
					return 1;
				float dx = MidX - player.MidX;
				float dy = MidY - player.MidY;
				float distance = (float)Math.Sqrt(dx * dx + dy * dy);
				return Math.Max(0, 1 - VolumeDecayFactor * distance / (2 * Room.RoomWidth));
			}
		}

		public float VolumeDecayFactor { get; set; }

		/// <summary>
		/// Among the objects in the player's reach, those with a higher priority come first.
		/// </summary>
		public float CollisionPriority { get; set; }

		/// <summary>
		/// True if the room's light colour tints this object.
		/// </summary>
		public bool IsLit { get; set; }

		public void InitializeFromSimpleImage(string imageName)
		{
			Image = PixGame.Instance.GetImage(imageName);
		}

		public void PlaySound(string soundName)
		{
			PixGame.Instance.PlaySound(soundName, Volume);
		}

		/// <summary>
		/// Called when the object is added to a room.
		/// </summary>
		public virtual void AddedToRoom()
		{
		}

		/// <summary>
		/// Someone (usually the player) interacts with this object: by default they say its LookAtString.
		/// </summary>
		public virtual void Interact(RoomObject entity)
		{
			string text = LookAtString;
			if (string.IsNullOrEmpty(text))
				return;
			Speaker speaker = entity as Speaker ?? AdventureGameState.Instance.Player;
			if (speaker != null)
				speaker.SayText(text);
		}

		public virtual bool CanItemInteract(InventoryItem item)
		{
			return false;
		}

		/// <summary>
		/// The label of the Item input when the item can be used on this object.
		/// </summary>
		public virtual string GetItemInteractText(InventoryItem item)
		{
			return null;
		}

		public virtual void ItemInteract(InventoryItem item)
		{
		}

		public override void Draw()
		{
			if (InOtherZone)
				return;
			if (!IsLit || Room == null)
			{
				base.Draw();
				return;
			}
			PixColor color = Color;
			Color = color * Room.LightColor;
			base.Draw();
			Color = color;
		}

		/// <summary>
		/// Zones have their own coordinates: objects of another zone than the current room's are not drawn.
		/// </summary>
		internal bool InOtherZone
		{
			get
			{
				Room current = AdventureGameState.Instance == null ? null : AdventureGameState.Instance.CurrentRoom;
				return Room != null && current != null && Room.Zone != current.Zone;
			}
		}

		/// <summary>
		/// Puts the object into another room, moving it to that room's list if it was in its old room's list.
		/// </summary>
		internal void MoveToRoom(Room room)
		{
			if (Room == room)
				return;
			if (Room != null && Room.RoomObjects.Remove(this))
				room.RoomObjects.Add(this);
			Room = room;
		}
	}
}

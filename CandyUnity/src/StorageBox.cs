/*
 * StorageBox is a container with its own image and item layout. StorageBoxEmpty says "It's empty."
 * on a player's first open of each instance. Holiday and Dad variants use the StorageBox image and
 * shift items to x 5. The Dad box is locked unless GaveDadMagazine exists when it is constructed.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class StorageBox : OpenableContainer
	{
		public StorageBox() : base("StorageBox2")
		{
			Name = "Storage Box";
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 7;
			MaxItemWidth = PixGame.PixelScale * 9;
			MaxItemHeight = PixGame.PixelScale * 10;
			Depth = 0.39f;
		}
	}

	public class StorageBoxEmpty : StorageBox
	{
		/// <summary>
		/// This flag is per instance and not saved.
		/// </summary>
		bool firsttime = true;

		public StorageBoxEmpty() : base()
		{
		}

		public override bool OpenContainer(RoomObject entity)
		{
			if (entity is Player && firsttime)
			{
				InGame.Instance.Player.SayText("It's empty.");
				firsttime = false;
			}

			return base.OpenContainer(entity);
		}
	}

	public class StorageBoxHoliday : StorageBox
	{
		public StorageBoxHoliday()
		{
			Image = PixGame.Instance.GetImage("StorageBox");
			ItemXOffset = PixGame.PixelScale * 5;
		}
	}

	public class StorageBoxDad : StorageBox
	{
		public static StorageBoxDad Instance { get; private set; }
		public StorageBoxDad()
		{
			Instance = this;
			Image = PixGame.Instance.GetImage("StorageBox");
			ItemXOffset = PixGame.PixelScale * 5;

			// The key is read only in the constructor, so setting it later does not unlock this
			// instance.
			if (!PixSaveState.HasKey("GaveDadMagazine"))
			{
				Locked = true;
				LockedText = "Dad's sitting on it!";
			}
		}

		public override void Interact(RoomObject entity)
		{
			base.Interact(entity);
		}
	}
}

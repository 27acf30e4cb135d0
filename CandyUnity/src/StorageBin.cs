/*
 * Three openable containers differ only in image and item layout. StorageBinStuck cannot be opened
 * until the save key StorageBinUnstuck exists. Using a ScrewDriver on it creates that key and
 * saves.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class StorageBin : OpenableContainer
	{
		public StorageBin() : base("StorageBin")
		{
			Name = "Storage Bin";
			ItemYOffset = PixGame.PixelScale * 10;
			MaxItemWidth = PixGame.PixelScale * 14;
			MaxItemHeight = PixGame.PixelScale * 3;
		}
	}

	public class StorageBinStuck : StorageBin
	{
		public StorageBinStuck()
		{
			Name = "Old Storage Bin";
			LookAtString = "Dad keeps random things in there.";
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			// The ScrewDriver is accepted only while the bin is stuck, in addition to whatever the
			// base accepts.
			return base.CanItemInteract(item) || (!PixSaveState.HasKey("StorageBinUnstuck") && item is ScrewDriver);
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (!PixSaveState.HasKey("StorageBinUnstuck") && item is ScrewDriver)
			{
				return "Force latch with Screw Driver";
			}

			return "Put " + item.Name + " in Bin";
		}

		public override void ItemInteract(InventoryItem item)
		{
			if (!PixSaveState.HasKey("StorageBinUnstuck") && item is ScrewDriver)
			{
				// Only the key's presence is checked elsewhere, so storing false still unlocks the
				// bin.
				PixSaveState.SetBool("StorageBinUnstuck", false);
				PixSaveState.Save();

				PlaySound("DefaultItem");
				InGame.Instance.Player.SayText("That did it.");
			}
			else
			{
				base.ItemInteract(item);
			}
		}

		public override void Interact(RoomObject entity)
		{
			// Interactions from anything other than the Player do nothing.
			if (entity is Player)
			{
				if (!PixSaveState.HasKey("StorageBinUnstuck"))
				{
					PlaySound("DefaultItem");
					InGame.Instance.Player.SayText("The latch is stuck. I need to\nfind something to pry it open with.");
				}
				else
				{
					base.Interact(entity);
				}
			}
		}
	}

	public class Toolbox : OpenableContainer
	{
		public Toolbox() : base("Toolbox")
		{
			Name = "Dad's Toolbox";
			ItemYOffset = PixGame.PixelScale * 4;
			MaxItemWidth = PixGame.PixelScale * 9;
			MaxItemHeight = PixGame.PixelScale * 7;
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Dad. He sits on his storage box in the attic until he gets
	/// something to read, then he reads it in the kitchen.
	/// </summary>
	public class Dad : Speaker
	{
		public Dad()
		{
			Name = "Dad";
			Image = PixGame.Instance.GetImage("Dad");
			// No gravity, so he stays where he is placed.
			Gravity = 0;
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			// Only the fishing magazine can be given to him.
			return item is FishingMag;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Give " + item.Name + " to Dad";
		}

		public override void ItemInteract(InventoryItem item)
		{
			// The item is taken and the flags saved before the speech, so the unlock holds even if
			// the speech is cut short.
			InGame.Instance.Player.Item = null;
			PixSaveState.SetBool("GaveDadMagazine", true);
			PixSaveState.Save();
			StorageBoxDad.Instance.Locked = false;

			SayText("Thanks, kiddo! I've been\nlooking for that.", 3, () =>
			{
				// He leaves the room once the 3-second line ends.
				Room.RemoveObject(this);
			});
		}
	}
}

/*
 * Bowl of candy in the house that Mom gives up only once the NoTrespassing save key exists. When
 * the bowl is added to a room, its Full or Empty sequence is chosen from the HaveLeftoverCandy
 * save key. Interact runs a chained dialog whose last callback grants one candy, empties the bowl
 * and saves.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
	public class HouseCandy : InteractableEntity
	{
		public HouseCandy() : base("HouseCandy")
		{
			Name = "House Candy";
			Animation = new PixAnimation("HouseCandy");
			Animation.AddSequence("Full", new int[] { 0 });
			Animation.AddSequence("Empty", new int[] { 1 });
		}

		/// <summary>
		/// The action text exists only while the Full sequence plays; after that it is null.
		/// </summary>
		public override string ActionString => Animation.CurrentSequence.Name == "Full" ? "Ask Mom for left-over candy" : null;

		public override void Interact(RoomObject entity)
		{
            if (entity is AdventurePlayer)
            {
				// The player stays frozen through the dialog, and each branch of the callback
				// unfreezes them at its end.
				InGame.Instance.Player.Freeze();
				InGame.Instance.Player.Animation.PlaySequence("WalkRight");
				InGame.Instance.Player.SayText("Mom, can I have this candy?",3, delegate
				{
					// Only the key's presence is checked, not its stored value.
					if (PixSaveState.HasKey("NoTrespassing"))
					{
						MomInLayZBoy.Instance.SayText("Sure, honey. The trick-or-treaters\nseem to have stopped.", 4, delegate 
						{
							InGame.Instance.Player.SayText("I'll just help myself, then!");
							InGame.Instance.Player.NumCandy += 1;
							InGame.Instance.Player.PlaySound("DefaultItem");
							Animation.PlaySequence("Empty");
							PixSaveState.SetBool("HaveLeftoverCandy", true);
							PixSaveState.Save();
							MomInLayZBoy.Instance.GoToSleep();
							InGame.Instance.Player.Unfreeze();
						});
					}
					else
					{
						MomInLayZBoy.Instance.SayText("No dear, I'm still giving it out\nto the kids coming by.");
						InGame.Instance.Player.Unfreeze();
					}
				});
			}
		}
		public override void AddedToRoom()
		{
            // Reading the save key here lets the emptied bowl carry over between visits and loads.
            if (PixSaveState.HasKey("HaveLeftoverCandy"))
            {
				Animation.PlaySequence("Empty");
			}
            else
            {
				Animation.PlaySequence("Full");
			}
			base.AddedToRoom();
		}
	}
}

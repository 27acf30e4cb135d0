/*
 * Bag of candy whose response depends on two save keys. Before ScaredTreehouseKid exists, the
 * player is walked to the kid and a two-line exchange plays, and the player stays frozen until the
 * last line ends. After that, the first interaction grants one candy and sets TookTreehouseCandy,
 * and later ones only get a refusal line.
 */
using PixelEngine;
using AdventureLib;

namespace Candy
{
	public class TreehouseCandy : InteractableEntity
	{
		public TreehouseCandy() : base("TreehouseCandy")
		{
			Name = "Bag of Candy";
			ActionString = "Take some Candy";
			Depth = 0.45f;
		}

		public override void Interact(RoomObject entity)
		{
			if (entity is AdventurePlayer)
			{
				// scared him?
				if (!PixSaveState.HasKey("ScaredTreehouseKid"))
				{
					InGame.Instance.Player.Freeze();
					// GoToX targets the right edge of the kid's bounding box, and its callback
					// turns the player to face left.
					InGame.Instance.Player.GoToX(TreeHouseKid.Instance.BoundingBox.Right, delegate
					{
						InGame.Instance.Player.Animation.PlaySequence("WalkLeft");
					});
					TreeHouseKid.Instance.SayText("Hey! I probably won't eat it all,\nbut that's *my* candy!",4,
						delegate
						{
							InGame.Instance.Player.SayText("Hmmm.. I don't think he\nneeds all that candy...",4, 
								delegate
								{
									InGame.Instance.Player.Unfreeze();
								});
						});
					return;
				}
				else
				{
					if (PixSaveState.HasKey("TookTreehouseCandy"))
					{
						InGame.Instance.Player.SayText("I already took enough\nof his candy.");
						return;
					}
					else
					{
						InGame.Instance.Player.SayText("I'll just take a bit.\nHe won't even miss it.");
						PlaySound("DefaultItem");
						InGame.Instance.Player.NumCandy += 1;
						PixSaveState.SetBool("TookTreehouseCandy", true);
						PixSaveState.Save();
					}
				}
			}
		}
	}
}

/*
 * Base for items that can hang from a HangingBand. While hanging, interacting stops the item,
 * snaps it to a fixed drop below the band and scares every scarable entity. Hang swaps in a
 * two-frame animation with a pull action; UnHang restores the plain image and clears both.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class HangableItem : WardrobeItem
	{
		private PixImage unHungImage;
		private bool hanging = false;
		private PixAnimation hangAnimation;
		private HangingBand band;

		public HangableItem (string imageName, string hangingImageName)
		{
			Image = unHungImage = PixGame.Instance.GetImage (imageName);
			InWardrobeImage = unHungImage;

			hangAnimation = new PixAnimation (hangingImageName);
			hangAnimation.AddSequence ("Down",new int[]{0},0,false);
			hangAnimation.AddSequence ("Up",new int[]{1},0,false);
		}

		public override void Interact (RoomObject entity)
		{
			base.Interact (entity);
			if (hanging) {
				DY = 0;
				// Places the item's middle four scaled pixels below the band's resting length, so
				// each pull lands at the same height.
				MidY = band.Y + band.EquilibriumLength + PixGame.PixelScale*4;
				foreach (IScarableEntity scarable in InGame.Instance.ScarableEntities) scarable.Scare(this);
			}
		}

		public void Hang (HangingBand band)
		{
			this.band = band;
			Animation = hangAnimation;
			ActionString = "Pull " + Name;
			hanging = true;
		}

		public void UnHang ()
		{
			Animation = null;
			Image = unHungImage;
			ActionString = null;
			hanging = false;
		}
	}
}

/*
 * A hook holds one HangableItem on a vertical spring. When an item is added, it is placed
 * EquilibriumLength below the hook and the image becomes a band. Each Update pulls the item's DY
 * toward rest and picks an Up or Down animation from its speed. Draw crops the band at the item's
 * midpoint, and removing the item restores the hook image.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class HangingBand : ItemContainer
	{
		public float EquilibriumLength { get; set; }
		public float SpringConstant { get; set; }

		public override Rectangle BoundingBox
		{
			get
			{
				// The clickable area reaches 10 scaled pixels below the image.
				return new Rectangle((int)X, (int)Y, (int)Width, (int)Height + PixGame.PixelScale * 10);
			}
		}

		public HangingBand()
		{
			Image = PixGame.Instance.GetImage("HangingHook");
			Open = true;
			SpringConstant = 30;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Hang " + item.Name + " on Hook";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();

			if (Item != null)
			{
				Item.MidPoint = new Vector2(MidX, Y + EquilibriumLength);
				Item.Animation.PlaySequence ("Down");
			}
		}

		public override bool AddItem(InventoryItem item, bool force)
		{
			// Items that are not HangableItem are refused with a spoken line.
			if (!(item is HangableItem))
			{
				InGame.Instance.Player.SayText("That won't work!");
				return false;
			}

			// The base is always called with force true, whatever the caller passed.
			if (base.AddItem(item, true))
			{
				((HangableItem)Item).Hang(this);
				Item.MidPoint = new Vector2(MidX, Y + EquilibriumLength);
				Item.Animation.PlaySequence ("Down");
				Image = PixGame.Instance.GetImage("HangingBand");
				return true;
			}

			return false;
		}

		public override bool RemoveItem(InventoryItem item, bool force)
		{
			if (base.RemoveItem(item, force))
			{
				Image = PixGame.Instance.GetImage("HangingHook");
				((HangableItem)item).UnHang();
				ActionString = null;
				return true;
			}

			return false;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (Item != null)
			{
				// dist is positive when the item sits below its rest point. For example,
				// SpringConstant 30, dist 4 and 1/60 s lower DY by 2.
				float dist = Item.MidY - (Y + EquilibriumLength);
				Item.DY += -SpringConstant * dist * secondsElapsed;
				// Friction or something
				Item.DY *= 0.99f;

				// Speeds within one scaled pixel of zero fall through to Down.
				if (Item.DY <= -PixGame.PixelScale)
				{
					if (Item.Animation.CurrentSequence.Name != "Down")
					{
						Item.Animation.PlaySequence("Down");
					}
				}
				else if (Item.DY >= PixGame.PixelScale)
				{
					if (Item.Animation.CurrentSequence.Name != "Up")
					{
						Item.Animation.PlaySequence("Up");
					}
				}
				else
				{
					Item.Animation.PlaySequence("Down");
				}
			}
		}

		public override void Draw()
		{
			if (Item != null)
			{
				// Slice off the bottom of the band at Item.MidY
				SrcRectangle = new Rectangle(0, 0, (int)Width, (int)(Item.MidY - Y));
			}

			base.Draw();
		}
	}
}

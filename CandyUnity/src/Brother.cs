/*
 * Every time a countdown runs out, the brother either drops the item he carries or picks a random
 * item in his room, walks to it and carries it off, then wanders. The countdown pauses while
 * messing is off, while he is forced to follow or while he speaks. Turning MessesWithStuff off
 * drops any carried item at once.
 */
using System.Collections.Generic;
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The little brother. He wanders around, follows the player outside,
	/// and at home he now and then carries stuff off somewhere else.
	/// </summary>
	public class Brother : MovingActor
	{
		public static Brother Instance { get; private set; }

		Costume costume;
		public Costume Costume
		{
			get { return costume; }
			set
			{
				costume = value;
				Animation = new CostumeAnimation(value);
			}
		}

		bool messesWithStuff = true;
		public bool MessesWithStuff
		{
			get { return messesWithStuff; }
			set
			{
				messesWithStuff = value;
				if (!value)
				{
					DropCarriedItem();
				}
			}
		}

		InventoryItem carriedItem;
		float messSeconds = 30;

		public Brother()
		{
			Instance = this;
			Name = "Brother";
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (!MessesWithStuff || ForceFollow || Speaking)
				return;

			messSeconds -= secondsElapsed;
			if (messSeconds > 0)
				return;
			// The countdown is reset before acting, so a round that finds nothing still waits; a
			// draw of 0.5 gives 20 + 10 = 30 seconds.
			messSeconds = 20 + PixGame.Random.Next() * 20;

			if (carriedItem != null)
			{
				DropCarriedItem();
				return;
			}

			List<InventoryItem> items = new List<InventoryItem>();
			foreach (RoomObject roomObject in Room.RoomObjects)
			{
				InventoryItem item = roomObject as InventoryItem;
				if (item != null && item.NPCCanPickup && item.Container == null && item.CanPickup())
				{
					items.Add(item);
				}
			}

			if (items.Count > 0)
			{
				InventoryItem target = items[PixGame.Random.Next(items.Count)];
				StartFindObject(target, () =>
				{
					// The item may have left the room during the walk, or messing may have been
					// switched off meanwhile.
					if (MessesWithStuff && Room.RoomObjects.Contains(target))
					{
						carriedItem = target.Pickup(this);
					}
					StartWander();
				});
			}
		}

		void DropCarriedItem()
		{
			if (carriedItem != null)
			{
				carriedItem.Drop(this, false);
				carriedItem = null;
			}
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Mom in her chair, watching her horror show. She has the Masquerade Mask
	/// with her and drops it when she gets up.
	/// </summary>
	public class MomInLayZBoy : Speaker
	{
		/// <summary>
		/// Set by each constructor call, so it refers to the latest chair.
		/// </summary>
		public static MomInLayZBoy Instance { get; private set; }

		MasqueradeMask mask;
		bool hasMask;
		bool asleep;
		/// <summary>
		/// Seconds until the next TV comment; the first one comes after 10.
		/// </summary>
		float commentSeconds = 10;

		public MomInLayZBoy()
		{
			Instance = this;
			Name = "Mom";
			Animation = new PixAnimation("MomInLayZBoy");
			Animation.AddSequence("Watch", new int[] { 0 });
			Animation.AddSequence("Sleep", new int[] { 1 });
			Animation.PlaySequence("Watch");

			// A mask kept in the wardrobe goes back there; a used one is gone.
			mask = new MasqueradeMask();
			bool inWardrobe = false;
			PixSaveState.TryGetBool("InWardrobe" + mask.Name, ref inWardrobe);
			// The wardrobe AddItem runs only when the save says the mask is in the wardrobe.
			hasMask = !(inWardrobe && Wardrobe.WardrobeUI.AddItem(mask)) && !PixSaveState.HasKey("Removed" + mask.Name);

			// Once the save records leftover candy, she starts asleep and never comments.
			if (PixSaveState.HasKey("HaveLeftoverCandy"))
			{
				GoToSleep();
			}
		}

		public void GoToSleep()
		{
			asleep = true;
			Animation.PlaySequence("Sleep");
		}

		public void DropMask()
		{
			if (hasMask)
			{
				hasMask = false;
				mask.X = X;
				mask.Y = Room.FloorMid - mask.Height;
				Room.AddObject(mask);
			}
		}

		public void PickupMask()
		{
			// Only a mask still lying in the living room is taken back; otherwise she stays
			// without it.
			if (mask.Room is LivingRoom && mask.Room.RoomObjects.Contains(mask))
			{
				mask.Room.RemoveObject(mask);
				hasMask = true;
			}
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			commentSeconds -= secondsElapsed;
			if (commentSeconds <= 0)
			{
				// The timer resets even when she stays silent, so a skipped comment waits for the
				// next interval.
				commentSeconds = 10 + PixGame.Random.Next() * 10;
				if (!asleep && !Speaking && InGame.Instance.Player.Room == Room)
				{
					SayText(TV.Instance.TVSound.CommentBucket.Choose());
				}
			}
		}
	}
}

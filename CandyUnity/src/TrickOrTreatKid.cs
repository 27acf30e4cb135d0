using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// A kid who comes through the front yard to the house for candy
	/// </summary>
	public class TrickOrTreatKid : Kid
	{
		public float StopX { get; set; }

		public TrickOrTreatKid(string costumeName)
			: base(costumeName)
		{
		}

		protected override void CheckWalk()
		{
			LivingRoom livingRoom = InGame.Instance.GetRoom("LivingRoom") as LivingRoom;

			// A kid walking right stops exactly at StopX and never overshoots.
			if (DX > 0 && X >= StopX)
			{
				X = StopX;
				DX = 0;
				Animation.PlaySequence("Stand");
			}

			// A standing kid calls Mom once no kid in the scene still walks right and Mom is not
			// already moving. This is checked every frame.
			if (DX == 0)
			{
				// everybody is at the door: ring for Mom
				if (!livingRoom.MomInMotion && !Scene.Objects.Exists(o => o is TrickOrTreatKid && o.DX > 0))
				{
					Mom.TreatusInterruptus = false;
					livingRoom.MomGiveCandy();
				}
			}
			else if (DX < 0 && X + Width < Room.StartX)
			{
				// A departing kid is removed only when fully past the room's left edge.
				livingRoom.RemoveTrickOrTreatKid(this);
			}
		}

		protected override void RunAway(RoomObject scaringEntity)
		{
			Mom.TreatusInterruptus = true;
			// The kid runs left at 45 art pixels per second.
			DX = -PixGame.PixelScale * 45;
			Animation.PlaySequence("WalkLeft");
		}
	}
}

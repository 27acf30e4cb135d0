/*
 * A ladder acts as its own door between the room at its base and the room at its top. When added,
 * it finds both rooms by point lookup and registers itself in each room's Doors once. Interact
 * moves the actor to the other end, sets or clears forced movement limits, reassigns the room and
 * keeps X inside the actor's movement range.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class Ladder : AdventureLib.Door
	{
		public float BottomOffset { get; set; }
		public float TopOffset { get; set; }

		// Used to make people sitting in window fit on top
		public float TopStartMoveX { get; set; }
		public float TopEndMoveX { get; set; }

		Room bottomRoom;
		Room topRoom;

		public Ladder()
		{
			Image = PixGame.Instance.GetImage("Ladder");
			Name = "Ladder";
			// Going down sets actor.Y = Y - actor.Height + BottomOffset, so with the default of
			// Height the actor's feet land at the ladder's bottom.
			BottomOffset = Height;
			TopOffset = PixGame.PixelScale * 8;
			CollisionPriority -= 0.01f;
			// The extreme defaults mean no forced limit at the top unless these are set.
			TopStartMoveX = float.MinValue;
			TopEndMoveX = float.MaxValue;
			ActionString = "Climb Ladder";
			OtherDoor = this;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// The rooms are found at the ladder's centre X, one at its bottom edge and one at its
			// top Y.
			bottomRoom = InGame.Instance.GetContainingRoom (Room.Zone, MidX, BoundingBox.Bottom);
			topRoom = InGame.Instance.GetContainingRoom (Room.Zone, MidX, Y);

			if (!bottomRoom.Doors.Contains(this))
			{
				bottomRoom.Doors.Add (this);
			}

			if (!topRoom.Doors.Contains(this))
			{
				topRoom.Doors.Add(this);
			}
		}

		public override Room GetOtherRoom(Room fromRoom)
		{
			// Any room other than bottomRoom leads to the bottom.
			return fromRoom == bottomRoom ? topRoom : bottomRoom;
		}

		public override void Interact(RoomObject entity)
		{
			MovingActor actor = entity as MovingActor;

			// An actor whose top is above Y + TopOffset is taken to be at the top, so it goes
			// down.
			if (actor.Y < Y + TopOffset)
			{
				// Go down
				actor.Y = Y - actor.Height + BottomOffset;
				actor.ClearForceStart();
			}
			else
			{
				// Go up
				actor.Y = Y - actor.Height + TopOffset;
				actor.ForceStartMoveX = TopStartMoveX;
				actor.ForceEndMoveX = TopEndMoveX;
			}

			actor.Room = InGame.Instance.GetContainingRoom (actor);

			// After the move, X is clamped between StartMoveX and EndMoveX - Width.
			if (actor.X < actor.StartMoveX)
			{
				actor.X =	actor.StartMoveX;
			}

			if (actor.BoundingBox.Right > actor.EndMoveX)
			{
				actor.X = actor.EndMoveX - actor.Width;
			}

			PlaySound("Ladder");
		}
	}
}

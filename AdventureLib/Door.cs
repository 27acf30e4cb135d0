using System;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// A door to OtherDoor: interacting takes the entity through (if OpenAction is null or says yes) into the
	/// other door's room, at the other door's X + DoorEntityXOffset, standing on that room's floor (raised with
	/// the other door if it hangs above the back floor line) + DoorEntityYOffset.
	/// </summary>
	public class Door : InteractableEntity
	{
		internal string closeSound;
		bool keptOpen;
		float openUntil;

		public Door()
		{
			Depth = 0.6f;
			ForceStartMoveX = float.MinValue;
			ForceEndMoveX = float.MaxValue;
		}

		public Door(string imageName)
			: this()
		{
			Image = PixGame.Instance.GetImage(imageName);
		}

		public Door OtherDoor { get; set; }

		/// <summary>
		/// Asked with the entity that wants to go through; false keeps the door shut.
		/// </summary>
		public Func<PixEntity, bool> OpenAction { get; set; }

		/// <summary>
		/// True for a moment after someone went through (a window stays open once opened).
		/// </summary>
		public bool Open
		{
			get { return keptOpen || AdventureGameState.Instance.Clock < openUntil; }
		}

		/// <summary>
		/// Going through needs no fade.
		/// </summary>
		public bool InstantTransport { get; set; }

		public float DoorEntityXOffset { get; set; }
		public float DoorEntityYOffset { get; set; }

		/// <summary>
		/// Walking limits given to an actor that comes out of this door (the defaults clear them).
		/// </summary>
		public float ForceStartMoveX { get; set; }
		public float ForceEndMoveX { get; set; }

		public string DoorSound { get; set; }

		internal override string DefaultActionString
		{
			get { return "Open Door"; }
		}

		public virtual Room GetOtherRoom(Room fromRoom)
		{
			return OtherDoor.Room;
		}

		public override void Interact(RoomObject entity)
		{
			if (OtherDoor == null)
			{
				base.Interact(entity);
				return;
			}
			if (OpenAction != null && !OpenAction(entity))
				return;

			Door other = OtherDoor;
			Room room = GetOtherRoom(entity.Room);
			float floor = room.FloorMid + Math.Min(0, other.Y + other.Height - room.FloorBack) + other.DoorEntityYOffset;
			entity.X = other.X + other.DoorEntityXOffset;
			entity.Y = floor - entity.Height;
			entity.MoveToRoom(room);
			if (entity is MovingActor)
				((MovingActor)entity).Stop();
			Passed(entity, other);

			AdventureGameState state = AdventureGameState.Instance;
			if (!InstantTransport && state.CameraFocusEntity == entity)
				state.FadeFromBlack(0.5f);
			if (DoorSound != null)
				PlaySound(DoorSound);
			if (closeSound != null)
				other.PlaySound(closeSound);
		}

		/// <summary>
		/// Both doors are open for a moment; an actor takes the walking limits of the door it came out of.
		/// </summary>
		internal void Passed(RoomObject entity, Door exit)
		{
			openUntil = AdventureGameState.Instance.Clock + 1;
			exit.openUntil = openUntil;
			MovingActor actor = entity as MovingActor;
			if (actor != null)
			{
				actor.ForceStartMoveX = exit.ForceStartMoveX;
				actor.ForceEndMoveX = exit.ForceEndMoveX;
			}
		}

		internal void KeepOpen()
		{
			keptOpen = true;
		}

		/// <summary>
		/// A door without a picture gets the size of a doorway, so that it can be reached.
		/// </summary>
		internal void SizeAsDoorway()
		{
			if (Image == null && Animation == null)
				SetSize(12 * PixGame.PixelScale, 24 * PixGame.PixelScale);
		}
	}

	public class Stairs : Door
	{
		public Stairs(string imageName)
			: base(imageName)
		{
		}
	}

	/// <summary>
	/// A window: the first interaction opens it, then it is a door like any other.
	/// </summary>
	public class Window : Door
	{
		internal override string DefaultActionString
		{
			get { return !Open ? "Open Window" : OtherDoor != null ? "Climb Through Window" : null; }
		}

		public virtual void OpenWindow()
		{
			KeepOpen();
		}

		public override void Interact(RoomObject entity)
		{
			if (!Open)
				OpenWindow();
			else if (OtherDoor != null)
				base.Interact(entity);
		}
	}

	/// <summary>
	/// The passage between the right edge of one room and the left edge of the next: an actor walking past the
	/// edge goes through when OpenAction allows it (the player always tries, other actors only with
	/// EActorBehavior.OpenDoors).
	/// </summary>
	public class SideDoor : Door
	{
		internal Room leftRoom;
		internal Room rightRoom;
		internal float offset;

		public override Room GetOtherRoom(Room fromRoom)
		{
			return fromRoom == leftRoom ? rightRoom : leftRoom;
		}

		public override void Interact(RoomObject entity)
		{
			GoThrough(entity);
		}

		/// <summary>
		/// Puts the entity just inside the other room's edge (offset further in), at the same height above the floor.
		/// False if OpenAction keeps it shut.
		/// </summary>
		internal bool GoThrough(RoomObject entity)
		{
			if (OpenAction != null && !OpenAction(entity))
				return false;

			Room from = entity.Room;
			Room to = GetOtherRoom(from);
			if (to == rightRoom)
				entity.X = to.StartMoveX + offset;
			else
				entity.X = to.EndMoveX - entity.Width - offset;
			entity.Y += to.FloorMid - from.FloorMid;
			entity.MoveToRoom(to);
			Passed(entity, this);
			if (DoorSound != null)
				PlaySound(DoorSound);
			return true;
		}
	}
}

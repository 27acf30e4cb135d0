using System;
using PixelEngine;

namespace AdventureLib
{
	public enum EActorBehavior
	{
		Normal,

		/// <summary>
		/// The actor goes through side doors on its way (other actors stop at them).
		/// </summary>
		OpenDoors
	}

	/// <summary>
	/// A speaker that walks: to an X (GoToX), to an object (StartFindObject, also into other rooms) or around
	/// its room (StartWander). It walks within StartMoveX..EndMoveX, past a room edge only where the room has an
	/// exit on that side (then it is in the next room), or through a side door there.
	/// </summary>
	public class MovingActor : Speaker
	{
		float walkVelocity;
		float? targetX;
		Action onArrived;
		RoomObject findTarget;
		Action onFound;
		bool wandering;
		float? wanderX;
		float wanderSeconds;
		Door pushedDoor;
		float walkedDistance;
		int pose;

		public MovingActor()
		{
			Gravity = 0;
			CollisionPriority = 0.5f;
			Behavior = EActorBehavior.Normal;
			Sprite = new PixSprite();
			ClearForceStart();
		}

		public PixSprite Sprite { get; internal set; }
		public EActorBehavior Behavior { get; set; }

		/// <summary>
		/// Limits of its walking set by a door, a ladder or a script; they narrow the room's limits.
		/// </summary>
		public float ForceStartMoveX { get; set; }
		public float ForceEndMoveX { get; set; }

		public float StartMoveX
		{
			get { return Room == null ? ForceStartMoveX : Math.Max(Room.StartMoveX, ForceStartMoveX); }
		}

		/// <summary>
		/// The right limit of its bounding box.
		/// </summary>
		public float EndMoveX
		{
			get { return Room == null ? ForceEndMoveX : Math.Min(Room.EndMoveX, ForceEndMoveX); }
		}

		/// <summary>
		/// Follows the object it finds into other rooms, and keeps following it.
		/// </summary>
		public bool ForceFollow { get; set; }

		/// <summary>
		/// Walks past its limits and room edges.
		/// </summary>
		public bool IgnoreBounds { get; set; }

		internal RoomObject FindTarget
		{
			get { return findTarget; }
		}

		internal float WalkVelocity
		{
			get { return walkVelocity; }
		}

		static float WalkSpeed
		{
			get { return 30 * PixGame.PixelScale; }
		}

		/// <summary>
		/// How fast it gets to its walking speed, in pixels per second squared.
		/// </summary>
		internal virtual float Acceleration
		{
			get { return float.MaxValue; }
		}

		/// <summary>
		/// -1 or 1 while someone steers the actor left or right, else 0.
		/// </summary>
		internal virtual float InputDirection()
		{
			return 0;
		}

		public void ClearForceStart()
		{
			ForceStartMoveX = float.MinValue;
			ForceEndMoveX = float.MaxValue;
		}

		public void GoToX(float x, Action onArrived = null)
		{
			ClearTargets();
			targetX = x;
			this.onArrived = onArrived;
		}

		public void StartFindObject(RoomObject target, Action onFound = null)
		{
			ClearTargets();
			findTarget = target;
			this.onFound = onFound;
		}

		public void StartWander()
		{
			ClearTargets();
			wandering = true;
			wanderSeconds = 1 + PixGameBase.Random.Next() * 2;
		}

		public void Stop()
		{
			ClearTargets();
			walkVelocity = 0;
		}

		/// <summary>
		/// Shows the other frame of its "Stand" sequence.
		/// </summary>
		public void SwitchPose()
		{
			pose = 1 - pose;
			if (Animation != null)
				Animation.PlaySequence("Stand", pose, true);
		}

		void ClearTargets()
		{
			targetX = null;
			onArrived = null;
			findTarget = null;
			onFound = null;
			wandering = false;
			wanderX = null;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (Room == null)
				return;

			float direction = InputDirection();
			if (direction != 0)
			{
				ClearTargets();
				StepTowards(direction, null, secondsElapsed);
			}
			else if (targetX.HasValue)
			{
				if (StepTowards(0, targetX, secondsElapsed))
				{
					Action arrived = onArrived;
					targetX = null;
					onArrived = null;
					if (arrived != null)
						arrived();
				}
			}
			else if (findTarget != null)
			{
				UpdateFinding(secondsElapsed);
			}
			else if (wandering)
			{
				UpdateWandering(secondsElapsed);
			}
			else
			{
				walkVelocity = 0;
				pushedDoor = null;
			}
		}

		void UpdateFinding(float secondsElapsed)
		{
			RoomObject target = findTarget;
			if (target.Room != null && target.Room != Room && !SameRow(target.Room))
				AppearBeside(target);

			float reach = (Width + target.Width) / 2 + (ForceFollow ? 10 : 2) * PixGame.PixelScale;
			if (Math.Abs(target.MidX - MidX) > reach)
			{
				if (!StepTowards(0, target.MidX - Width / 2, secondsElapsed))
					return;
				if (target.Room != null && target.Room != Room)
				{
					// stopped at the edge of its room: it gets there another way
					AppearBeside(target);
					return;
				}
			}
			else
			{
				walkVelocity = 0;
			}

			Action found = onFound;
			onFound = null;
			if (!ForceFollow && findTarget == target)
				findTarget = null;
			if (found != null)
				found();
		}

		void UpdateWandering(float secondsElapsed)
		{
			if (wanderX.HasValue)
			{
				if (StepTowards(0, wanderX, secondsElapsed))
				{
					wanderX = null;
					wanderSeconds = 2 + PixGameBase.Random.Next() * 4;
				}
				return;
			}

			walkVelocity = 0;
			wanderSeconds -= secondsElapsed;
			if (wanderSeconds <= 0)
			{
				float left = StartMoveX;
				float right = EndMoveX - Width;
				wanderX = left + PixGameBase.Random.Next() * Math.Max(0, right - left);
			}
		}

		bool SameRow(Room room)
		{
			return Room != null && room.Zone == Room.Zone && Math.Abs(room.StartY - Room.StartY) < 1;
		}

		/// <summary>
		/// Puts the actor next to the target, in the target's room, standing where the target stands.
		/// </summary>
		void AppearBeside(RoomObject target)
		{
			MoveToRoom(target.Room);
			ClearForceStart();
			float gap = (Width + target.Width) / 2 + 4 * PixGame.PixelScale;
			MidX = target.MidX - gap;
			if (X < StartMoveX)
				MidX = target.MidX + gap;
			Y = target.Y + target.Height - Height;
			walkVelocity = 0;
		}

		/// <summary>
		/// Moves the actor into the room when the one it follows went there.
		/// </summary>
		internal void FollowInto(Room room)
		{
			if (SameRow(room))
				MoveToRoom(room);
			else
				AppearBeside(findTarget);
		}

		/// <summary>
		/// One step in the direction, or towards the goal X. True when the goal is reached, or the actor cannot go on.
		/// </summary>
		bool StepTowards(float direction, float? goal, float secondsElapsed)
		{
			if (goal.HasValue)
			{
				float distance = goal.Value - X;
				if (Math.Abs(distance) < 0.5f)
				{
					X = goal.Value;
					walkVelocity = 0;
					pushedDoor = null;
					return true;
				}
				direction = Math.Sign(distance);
			}

			float speed = Math.Abs(walkVelocity);
			if (Math.Sign(walkVelocity) != Math.Sign(direction))
				speed = 0;
			speed = Math.Min(WalkSpeed, speed + Acceleration * secondsElapsed);
			walkVelocity = direction * speed;

			float step = walkVelocity * secondsElapsed;
			bool arrived = false;
			if (goal.HasValue && Math.Abs(step) >= Math.Abs(goal.Value - X))
			{
				step = goal.Value - X;
				arrived = true;
			}

			float newX = X + step;
			bool pushing = false;
			if (!IgnoreBounds)
			{
				float left = StartMoveX;
				float right = EndMoveX - Width;
				int side = step < 0 && newX < left ? -1 : step > 0 && newX > right ? 1 : 0;
				if (side != 0)
				{
					pushing = true;
					int passage = Passage(side);
					if (passage == 2)
						return false;
					if (passage == 0)
					{
						newX = side < 0 ? Math.Max(newX, Math.Min(X, left)) : Math.Min(newX, Math.Max(X, right));
						walkVelocity = 0;
						arrived = true;
					}
				}
			}
			if (!pushing)
				pushedDoor = null;

			X = newX;
			FollowRoomEdges();
			Animate(direction, Math.Abs(step));
			return arrived;
		}

		/// <summary>
		/// What lies past the room's edge on that side: 0 nothing to go through, 1 an exit to walk on into,
		/// 2 a side door the actor just went through.
		/// </summary>
		int Passage(int side)
		{
			Room next = side < 0 ? Room.GetRoomToLeft() : Room.GetRoomToRight();
			float floor = Y + Height;
			bool exit = side < 0 ? Room.HasObjectLeft(floor) : Room.HasObjectRight(floor);
			if (exit && next != null)
				return 1;

			SideDoor door = side < 0 ? Room.leftSideDoor : Room.rightSideDoor;
			if (door == null || pushedDoor == door)
				return 0;
			pushedDoor = door;
			if (!(this is AdventurePlayer) && Behavior != EActorBehavior.OpenDoors)
				return 0;
			if (!door.GoThrough(this))
				return 0;
			pushedDoor = null;
			return 2;
		}

		/// <summary>
		/// Walking past an edge of its room into the room next to it puts the actor in that room.
		/// </summary>
		void FollowRoomEdges()
		{
			Room next = null;
			if (MidX < Room.StartX)
				next = Room.GetRoomToLeft();
			else if (MidX >= Room.EndX)
				next = Room.GetRoomToRight();
			if (next != null)
				MoveToRoom(next);
		}

		/// <summary>
		/// Plays the walk sequence of the direction and shows its next frame every few pixels walked.
		/// </summary>
		void Animate(float direction, float distance)
		{
			if (Animation == null || direction == 0)
				return;
			string name = direction < 0 ? "WalkLeft" : "WalkRight";
			if (Animation.CurrentSequence == null || Animation.CurrentSequence.Name != name)
			{
				Animation.PlaySequence(name);
				walkedDistance = 0;
				return;
			}
			walkedDistance += distance;
			if (walkedDistance >= 6 * PixGame.PixelScale)
			{
				walkedDistance = 0;
				Animation.PlaySequence(name, Animation.CurrentFrame + 1, true);
			}
		}
	}
}

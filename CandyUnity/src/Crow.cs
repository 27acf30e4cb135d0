/*
 * Moves a crow between its perch and targets: FlyTo sets a point, FlyToTarget follows a moving
 * object, and Update steps the crow straight toward it, snapping on arrival and then running the
 * callback. FlyBack returns to the remembered perch and resumes the perch animation. A grabbed
 * object hangs under the crow each frame until released, and a caw shows for half a second.
 */
using System;
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// A crow sitting on the scarecrow in Neighbor 2's yard
	/// </summary>
	public class Crow : RoomObject
	{
		// flying speed in art pixels per second
		const float FlySpeed = 40;

		public bool IsAgressive { get; set; }

		bool flying = false;
		bool sitting = true;
		Vector2 target;
		Vector2 home;
		RoomObject targetObject;
		RoomObject grabbedObject;
		Action onArrived;
		float cawSeconds = 0;

		public Crow()
		{
			Animation = new PixAnimation("Crow");
			Animation.AddSequence("MovingOnScareCrow", new int[] { 0, 1 }, 2, true);
			Animation.AddSequence("Caw", new int[] { 2 });
			Animation.AddSequence("Fly", new int[] { 3, 4 }, 8, true);
			Animation.PlaySequence("MovingOnScareCrow");
		}

		public void Caw()
		{
			PlaySound("Crow");
			Animation.PlaySequence("Caw");
			cawSeconds = 0.5f;
		}

		/// <summary>
		/// Flies in a straight line until its middle is at the target
		/// </summary>
		public void FlyTo(Vector2 target, Action onArrived = null)
		{
			if (sitting)
			{
				// Only the first flight from sitting stores home, so retargeting in mid-air keeps
				// the perch.
				home = MidPoint;
				sitting = false;
			}
			this.target = target;
			this.onArrived = onArrived;
			targetObject = null;
			flying = true;
			Animation.PlaySequence("Fly");
		}

		public void FlyToTarget(RoomObject target, Action onArrived)
		{
			FlyTo(target.MidPoint, onArrived);
			// Set after FlyTo, which clears it.
			targetObject = target;
		}

		/// <summary>
		/// Flies back to where it sat
		/// </summary>
		public void FlyBack(Action onArrived)
		{
			FlyTo(home, () =>
			{
				sitting = true;
				Animation.PlaySequence("MovingOnScareCrow");
				onArrived();
			});
		}

		public void GrabObject(RoomObject target)
		{
			grabbedObject = target;
		}

		public void ReleaseObject()
		{
			grabbedObject = null;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (cawSeconds > 0)
			{
				cawSeconds -= secondsElapsed;
				if (cawSeconds <= 0)
				{
					Animation.PlaySequence(flying ? "Fly" : "MovingOnScareCrow");
				}
			}

			if (flying)
			{
				if (targetObject != null)
				{
					target = targetObject.MidPoint;
				}

				Vector2 toTarget = target - MidPoint;
				// At PixelScale 3 and 1/60 s this is 40 × 3 / 60 = 2 pixels per frame.
				float step = FlySpeed * PixGame.PixelScale * secondsElapsed;
				if (toTarget.Length() <= step)
				{
					MidPoint = target;
					flying = false;
					// Copied before the call, since the callback may start a new flight and
					// replace onArrived.
					Action arrived = onArrived;
					if (arrived != null)
					{
						arrived();
					}
				}
				else
				{
					MidPoint += Vector2.Normalize(toTarget) * step;
				}
			}

			if (grabbedObject != null)
			{
				grabbedObject.MidPoint = new Vector2(MidX, Y + Height + grabbedObject.Height / 2);
				grabbedObject.DX = 0;
				grabbedObject.DY = 0;
			}
		}
	}
}

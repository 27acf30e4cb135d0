/*
 * The driven car takes over from the player: adding it freezes the player in the ControlCar pose
 * and points the camera at the car, removing it restores both, and each Update drives it with
 * MoveLeft and MoveRight inside the room's bounds.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The remote controlled car while it is being driven
	/// </summary>
	public class RCCar : RoomObject
	{
		// driving speed in art pixels per second
		const float DriveSpeed = 40;

		public RCCarAsItem CarAsItem { get; set; }

		public RCCar()
		{
			Animation = new PixAnimation("RCCar");
			Animation.AddSequence("Default", new int[] { 0 });
			Animation.PlaySequence("Default");
		}

		public override void AddedToGame()
		{
			base.AddedToGame();

			InGame.Instance.Player.ControllingCar = true;
			InGame.Instance.Player.Freeze();
			InGame.Instance.Player.Animation.PlaySequence("ControlCar");
			AdventureGameState.Instance.CameraFocusEntity = this;
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();

			InGame.Instance.Player.ControllingCar = false;
			InGame.Instance.Player.Animation.PlaySequence("Stand");
			AdventureGameState.Instance.CameraFocusEntity = InGame.Instance.Player;
		}

		public override void Update(float secondsElapsed)
		{
			// Cleared every frame, so the car stops when no key is held; MoveLeft wins if both are
			// down.
			DX = 0;
			if (PixGameBase.InputManager.IsDown("MoveLeft"))
			{
				DX = -DriveSpeed * PixGame.PixelScale;
			}
			else if (PixGameBase.InputManager.IsDown("MoveRight"))
			{
				DX = DriveSpeed * PixGame.PixelScale;
			}

			base.Update(secondsElapsed);

			// Keeps the whole car within the room.
			X = MathHelper.Clamp(X, Room.StartX, Room.EndX - Width);

			// dressed up as a spider or a bat, the car scares whoever it touches
			if (CarAsItem.Name == "Remote Controlled Spider" || CarAsItem.Name == "Remote Controlled Bat")
			{
				foreach (IScarableEntity scarable in InGame.Instance.ScarableEntities)
				{
					RoomObject other = scarable as RoomObject;
					// Zone, not room, is compared; Kid and TreeHouseKid ignore repeat scares, so
					// touching them every frame triggers each only once.
					if (other.Room.Zone == Room.Zone && other.BoundingBox.Intersects(BoundingBox))
					{
						scarable.Scare(this);
					}
				}
			}
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// A trick-or-treater walking along the street with his group
	/// </summary>
	public class Kid : MovingRoomObject, IScarableEntity
	{
		/// <summary>
		/// Replaced by every kid built with a costume, so it always points to the most recently
		/// created one.
		/// </summary>
		public static Kid Instance { get; private set; } = new Kid();

		/// <summary>
		/// Set once a scared kid drops the water pistol, so later scares never drop a second one.
		/// </summary>
		public static bool PistolInWorld { get; set; }

		public string KeyPrefix { get { return "Kid"; } }

		bool scared = false;

		// the first instance, so that the costume prefix can be read before any kid walks
		private Kid()
		{
		}

		public Kid(string costumeName)
		{
			Animation = new PixAnimation(Costume.GetCostume(costumeName).ImageName);
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 4, true);
			Animation.AddMirroredSequence("WalkRight", "WalkLeft");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.PlaySequence("Stand");

			Instance = this;
		}

		public static string GetCostume()
		{
			// Picks one of six kid costumes, indices 0 to 5.
			return Costume.GetForKid(PixGameBase.Random.Next(6)).Name;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// A kid can be scared only while it is in the game; RemovedFromGame takes it off the
			// list again.
			InGame.Instance.ScarableEntities.Add(this);
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			InGame.Instance.ScarableEntities.Remove(this);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			CheckWalk();
		}

		/// <summary>
		/// Called after each step; a street kid leaves once he is past the far end of the street
		/// </summary>
		protected virtual void CheckWalk()
		{
			// A kid leaves only while walking outward: 60 scaled pixels past the far-left street
			// room when moving left, or past the far-right one when moving right.
			if ((DX < 0 && X < InGame.Instance.GetRoom("FrontStreetFarLeft").StartX - PixGame.PixelScale * 60) ||
				(DX > 0 && X > InGame.Instance.GetRoom("FrontStreetFarRight").EndX + PixGame.PixelScale * 60))
			{
				Scene.RemoveObject(this);
				InGame.Instance.RemoveKid(this);
			}
		}

		public void Scare(RoomObject scaringEntity)
		{
			// Only an RC car scares a kid, and each kid only once.
			if (scared || !(scaringEntity is RCCar))
			{
				return;
			}
			scared = true;

			WaterPistol pistol = new WaterPistol();
			// No pistol is dropped if one is already lying in the world or is stored in the
			// wardrobe.
			if (!PistolInWorld && !PixSaveState.GetBool("InWardrobe" + pistol.Name))
			{
				pistol.Drop(MidX, MidY, InGame.Instance.GetContainingRoom(this));
				PistolInWorld = true;
				InGame.Instance.Player.DoCommentOnPistol = true;
			}

			RunAway(scaringEntity);
		}

		protected virtual void RunAway(RoomObject scaringEntity)
		{
			// Runs away from the scarer at 45 scaled pixels: left if its middle is left of the
			// scarer's middle, otherwise right.
			DX = (MidX < scaringEntity.MidX ? -1 : 1) * PixGame.PixelScale * 45;
			Animation.PlaySequence(DX < 0 ? "WalkLeft" : "WalkRight");
		}
	}
}

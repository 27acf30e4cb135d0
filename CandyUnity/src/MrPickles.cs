/*
 * Sets up the dog's sprite sequences, starting on Stand, and records the newest dog in Instance;
 * IsFollowingPlayer is only stored here.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Mr. Peabody's dog
	/// </summary>
	public class MrPickles : MovingActor
	{
		public static MrPickles Instance { get; private set; }

		public bool IsFollowingPlayer { get; set; }

		public MrPickles()
		{
			Animation = new PixAnimation("MrPickles");
			// Zero frames per second keeps the walk on its first frame.
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
			Animation.AddMirroredSequence("WalkRight", "WalkLeft");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.AddSequence("GetCat", new int[] { 2, 3 }, 4, true);
			Animation.PlaySequence("Stand");

			Instance = this;
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The brother at the end, eating the candy until he falls asleep.
	/// </summary>
	public class BrotherEatingCandy : RoomObject
	{
		/// <summary>
		/// Set by the most recently constructed instance.
		/// </summary>
		public static BrotherEatingCandy Instance { get; private set; }

		public BrotherEatingCandy()
		{
			Instance = this;
			Animation = new PixAnimation("BrotherEatingCandy");
			// Frames 0 and 1 repeat for eating. The Left sequences are mirrored copies, so the
			// sheet only holds right-facing art.
			Animation.AddSequence("EatCandyRight", new int[] { 0, 1 }, 2, true);
			Animation.AddMirroredSequence("EatCandyLeft", "EatCandyRight");
			Animation.AddSequence("SleepRight", new int[] { 2 });
			Animation.AddMirroredSequence("SleepLeft", "SleepRight");
		}
	}
}

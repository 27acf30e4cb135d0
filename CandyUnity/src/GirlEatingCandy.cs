using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The girl at the end, eating the candy until she falls asleep.
	/// </summary>
	public class GirlEatingCandy : RoomObject
	{
		public static GirlEatingCandy Instance { get; private set; }

		public GirlEatingCandy()
		{
			Instance = this;
			Animation = new PixAnimation("GirlEatingCandy");
			Animation.AddSequence("EatCandyRight", new int[] { 0, 1 }, 2, true);
			Animation.AddMirroredSequence("EatCandyLeft", "EatCandyRight");
			Animation.AddSequence("SleepRight", new int[] { 2 });
			Animation.AddMirroredSequence("SleepLeft", "SleepRight");
		}
	}
}

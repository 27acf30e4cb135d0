using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Mr. Peabody, who gives candy at his door and looks for Mr. Pickles
	/// </summary>
	public class Peabody : CandyNeighbor
	{
		public Peabody()
		{
			Animation = new PixAnimation("Peabody");
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
			Animation.AddMirroredSequence("WalkRight", "WalkLeft");
			Animation.AddSequence("Stand", new int[] { 0 });
			// Oowoo loops frames 2 and 3 while he howls at the door.
			Animation.AddSequence("Oowoo", new int[] { 2, 3 }, 4, true);
			Animation.PlaySequence("Stand");
		}
	}
}

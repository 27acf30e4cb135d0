using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The neighbour who opens the door of Neighbor 1's house
	/// </summary>
	public class NeighborMan : CandyNeighbor
	{
		public NeighborMan()
		{
			Animation = new PixAnimation("NeighborMan");
			Animation.AddSequence("Stand", new int[] { 0 });
			// Has only standing sequences and no walk, so he stays where he is placed.
			Animation.AddSequence("Wait", new int[] { 1 });
			Animation.PlaySequence("Stand");
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The neighbour who opens the door of Neighbor 2's house
	/// </summary>
	public class NeighborLady : CandyNeighbor
	{
		public NeighborLady()
		{
			Animation = new PixAnimation("NeighborLady");
			Animation.AddSequence("Stand", new int[] { 0 });
			// Has only standing sequences and no walk, so she stays where she is placed.
			Animation.AddSequence("Wait", new int[] { 1 });
			Animation.PlaySequence("Stand");
		}
	}
}

using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The neighbour who opens the door of Neighbor 2's house
	/// </summary>
	public class NeighborLady : Speaker
	{
		float busySeconds = 0;

		public bool Busy { get { return busySeconds > 0; } }

		public NeighborLady()
		{
			Animation = new PixAnimation("NeighborLady");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.AddSequence("Wait", new int[] { 1 });
			Animation.PlaySequence("Stand");
		}

		public void GiveCandy()
		{
			PlaySound("DefaultItem");
			InGame.Instance.Player.NumCandy += 1;
			busySeconds = 1;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			busySeconds -= secondsElapsed;
		}
	}
}

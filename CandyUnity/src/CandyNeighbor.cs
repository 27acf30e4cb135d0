using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// A neighbour who answers the doorbell: each GiveCandy hands the player one candy and keeps him busy a moment.
	/// </summary>
	public class CandyNeighbor : MovingActor
	{
		float busySeconds = 0;

		/// <summary>
		/// True for one second after each GiveCandy.
		/// </summary>
		public bool Busy { get { return busySeconds > 0; } }

		public void GiveCandy()
		{
			PlaySound("DefaultItem");
			InGame.Instance.Player.NumCandy += 1;
			busySeconds = 1;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			// Keeps counting below zero. Busy only tests > 0, and GiveCandy resets it to 1.
			busySeconds -= secondsElapsed;
		}
	}
}

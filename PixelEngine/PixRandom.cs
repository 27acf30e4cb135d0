using System;

namespace PixelEngine
{
	public class PixRandom
	{
		readonly Random random = new Random();

		/// <summary>
		/// A float in [0, 1).
		/// </summary>
		public float Next()
		{
			return random.NextSingle();
		}

		/// <summary>
		/// An int from 0 to maxValue - 1.
		/// </summary>
		public int Next(int maxValue)
		{
			return random.Next(maxValue);
		}
	}
}

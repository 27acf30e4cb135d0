using System;

namespace PixelEngine
{
	public static class PixUtil
	{
		public static float Lerp(float from, float to, float amount)
		{
			return from + (to - from) * amount;
		}

		/// <summary>
		/// The remainder, always between 0 and modulus - 1 (also for negative values).
		/// </summary>
		public static int Mod(int value, int modulus)
		{
			return ((value % modulus) + modulus) % modulus;
		}
	}

	public static class FloatExtensions
	{
		public static float Lerp(this float from, float to, float amount)
		{
			return PixUtil.Lerp(from, to, amount);
		}
	}

	/// <summary>
	/// Pixel access in colour data laid out row by row from the top.
	/// </summary>
	public static class PixImageGen
	{
		public static PixColor GetTexturePixel(ref PixColor[] data, int width, int x, int y)
		{
			return data[x + y * width];
		}

		public static void SetTexturePixel(ref PixColor[] data, int width, int x, int y, PixColor color)
		{
			data[x + y * width] = color;
		}
	}
}

using System;

namespace PixelEngine
{
	/// <summary>
	/// A colour with 8-bit red, green, blue and alpha parts. Int constructors take 0-255, float constructors 0-1.
	/// </summary>
	public struct PixColor
	{
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public PixColor(int r, int g, int b)
			: this(r, g, b, 255)
		{
		}

		public PixColor(int r, int g, int b, int a)
		{
			R = ToByte(r);
			G = ToByte(g);
			B = ToByte(b);
			A = ToByte(a);
		}

		public PixColor(float r, float g, float b)
			: this(r, g, b, 1f)
		{
		}

		public PixColor(float r, float g, float b, float a)
		{
			R = ToByte(r);
			G = ToByte(g);
			B = ToByte(b);
			A = ToByte(a);
		}

		public static PixColor White { get { return new PixColor(255, 255, 255); } }
		public static PixColor Black { get { return new PixColor(0, 0, 0); } }
		public static PixColor Orange { get { return new PixColor(255, 165, 0); } }
		public static PixColor Transparent { get { return new PixColor(0, 0, 0, 0); } }

		/// <summary>
		/// Tints one colour by another, part by part.
		/// </summary>
		public static PixColor operator *(PixColor a, PixColor b)
		{
			return new PixColor(a.R * b.R / 255, a.G * b.G / 255, a.B * b.B / 255, a.A * b.A / 255);
		}

		/// <summary>
		/// Scales every part, alpha included.
		/// </summary>
		public static PixColor operator *(PixColor a, float scale)
		{
			return new PixColor((int)Math.Round(a.R * scale), (int)Math.Round(a.G * scale), (int)Math.Round(a.B * scale), (int)Math.Round(a.A * scale));
		}

		internal UnityEngine.Color ToUnityColor()
		{
			return new UnityEngine.Color(R / 255f, G / 255f, B / 255f, A / 255f);
		}

		static byte ToByte(int value)
		{
			return (byte)Math.Clamp(value, 0, 255);
		}

		static byte ToByte(float value)
		{
			return (byte)Math.Clamp((int)Math.Round(value * 255f), 0, 255);
		}
	}
}

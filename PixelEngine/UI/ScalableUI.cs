using System;

namespace PixelEngine
{
	/// <summary>
	/// Screen pixels per pixel of UI art and text: a quarter of the game's PixelScale, at least 1.
	/// </summary>
	public static class ScalableUI
	{
		public static float Scale { get { return Math.Max(1, PixGame.PixelScale / 4); } }
	}
}

/*
 * Flat tinted rectangle made by stretching the single white pixel image to width by height, drawn
 * at depth 0.979 and unlit.
 */
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class RectangularLight : RoomObject
	{
		public RectangularLight(float x, float y, int width, int height)
		{
			Image = PixGame.Instance.SingleWhitePixelImage;
			X = x;
			Y = y;
			SrcRectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, width, height);
			Depth = 0.979f;
			Color = new PixelEngine.PixColor(140, 140, 40);
			IsLit = false;
		}
	}
}

/*
 * A linen closet container places items 2 scaled pixels across and 18 down, limits them to 8 by 6
 * scaled pixels and takes its collision mask from its animation.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class LinenCloset : OpenableContainer
	{
		public LinenCloset() : base("LinenCloset")
		{
			Name = "Linen Closet";
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 18;
			MaxItemWidth = PixGame.PixelScale * 8;
			MaxItemHeight = PixGame.PixelScale * 6;

			GenerateCollisionMaskFromAnimation();
		}
	}
}

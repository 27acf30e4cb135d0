/*
 * Costume item base that keeps a wardrobe image, by default the sprite loaded at construction.
 */
using AdventureLib;
using Microsoft.Xna.Framework;

using PixelEngine;

namespace Candy
{
	public partial class WardrobeItem : InventoryItem
	{
		public PixImage InWardrobeImage { get; set; }

		public WardrobeItem ()
		{
		}

		public WardrobeItem (string imageName)
			:base(imageName)
		{
			InWardrobeImage = Image;
		}
	}
}

/*
 * Open container with the coat rack image that refuses items and shows held items at a fixed
 * offset.
 */
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class CoatRack : ItemContainer
	{
		public CoatRack()
		{
			Image = PixGame.Instance.GetImage("CoatRack");
			Name = "Coat Rack";
			Open = true;
			AcceptsItems = false;

			ItemXOffset = PixGame.PixelScale * 6;
			ItemYOffset = PixGame.PixelScale * 12;
		}
	}
}

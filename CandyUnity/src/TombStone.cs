/*
 * Open container with the TombStone1 image that refuses items and shows held items at -1 and 12
 * pixel-scale units.
 */
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class TombStone : ItemContainer
	{
		public TombStone()
		{
			Image = PixGame.Instance.GetImage("TombStone1");
			Name = "Tomb Stone";
			LookAtString = "Here lies... I'm a container; set my text there.";
			Open = true;
			AcceptsItems = false;

			ItemXOffset = PixGame.PixelScale * -1;
			ItemYOffset = PixGame.PixelScale * 12;
		}
	}
}

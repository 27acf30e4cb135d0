/*
 * The scarecrow is an always-open container that accepts no new items and holds items up to 8 by 6
 * scaled pixels. Its look text changes once the GotRidOfCrows save key exists.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class ScareCrow : ItemContainer
	{
		public override string LookAtString
		{
			get { return PixSaveState.HasKey("GotRidOfCrows") ? "He wasn't very effective..." : "He isn't very scary..."; }
		}

		public ScareCrow()
		{
			Image = PixGame.Instance.GetImage("ScareCrow");
			Name = "Scarecrow";
			Open = true;
			AcceptsItems = false;
			ItemYOffset = PixGame.PixelScale * 2;
			MaxItemWidth = PixGame.PixelScale * 8;
			MaxItemHeight = PixGame.PixelScale * 6;
		}
	}

}

/*
 * A first aid kit container places items 8 scaled pixels down and accepts no new items. Its
 * collision mask comes from its animation.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class FirstAidKit : OpenableContainer
	{
		public FirstAidKit() : base("FirstAidKit")
		{
			Name = "First Aid Kit";
			ItemYOffset = PixGame.PixelScale * 8;
			AcceptsItems = false;
			LookAtString = "A first aid kit in a tree house?\nMan, he must really be accident prone.";

			GenerateCollisionMaskFromAnimation();
		}
	}
}

/*
 * Water pistol wardrobe item using the WaterPistol image, with its name and look-at text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AdventureLib;

namespace Candy
{
	public class WaterPistol : WardrobeItem
	{
		public WaterPistol ()
			: base("WaterPistol")
		{
			Name = "Water Pistol";
			LookAtString = "One of the Trick-or-Treaters dropped it.\nFinders keepers!";
		}
	}
}

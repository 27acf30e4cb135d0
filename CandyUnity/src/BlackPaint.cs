/*
 * Spray paint wardrobe item with a plural name, marked as not divisible.
 */
using AdventureLib;

namespace Candy
{
	public class BlackPaint : WardrobeItem
	{
		public BlackPaint ()
			: base("BlackSprayPaint")
		{
			Name = "Black Spray Paint";
			LookAtString = "It says:\n'World's Fastest Drying Paint'.";

			IsNamePlural = true;
			IsDivisible = false;
		}
	}
}

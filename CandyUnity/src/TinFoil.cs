/*
 * Tin foil, a plural-named wardrobe item marked as not divisible.
 */
using AdventureLib;

namespace Candy
{
	public class TinFoil : WardrobeItem
	{
		public TinFoil ()
			: base("TinFoil")
		{
			Name = "Heavy Duty Tin Foil";
			LookAtString = "Ooh, shiny.";

			IsNamePlural = true;
			IsDivisible = false;
		}
	}
}

/*
 * Scissors, a plural-named wardrobe item with no look-at text.
 */
using AdventureLib;

namespace Candy
{
	public class Scissors : WardrobeItem
	{
		public Scissors ()
			: base("Scissors")
		{
			Name = "Scissors";

			IsNamePlural = true;
		}
	}
}

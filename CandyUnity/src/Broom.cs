/*
 * Straw broom wardrobe item using the Broom image.
 */
using AdventureLib;

namespace Candy
{
	public class Broom : WardrobeItem
	{
		public Broom ()
			: base("Broom")
		{
			Name = "Broom";
			LookAtString = "It's a straw broom.";
		}
	}
}

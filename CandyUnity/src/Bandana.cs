/*
 * Red bandana wardrobe item using the RedBandana image.
 */
using AdventureLib;

namespace Candy
{
	public class Bandana : WardrobeItem
	{
		public Bandana ()
			: base("RedBandana")
		{
			Name = "Red Bandana";
			LookAtString = "It's Dad's old\nwestern-style bandana.";
		}
	}
}

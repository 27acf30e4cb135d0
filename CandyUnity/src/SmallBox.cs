/*
 * Small cardboard box wardrobe item using the BoxSmall image.
 */
using AdventureLib;

namespace Candy
{
	public class SmallBox : WardrobeItem
	{
		public SmallBox ()
			: base("BoxSmall")
		{
			Name = "Small Cardboard Box";
			LookAtString = "It's nice and clean inside.";
		}
	}
}

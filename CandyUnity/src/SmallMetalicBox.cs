/*
 * Head-sized shiny box wardrobe item using the MetalicBoxSmall image.
 */
using AdventureLib;

namespace Candy
{
	public class SmallMetalicBox : WardrobeItem
	{
		public SmallMetalicBox ()
			: base("MetalicBoxSmall")
		{
			Name = "Head-Sized Shiny Box";
			LookAtString = "Cool, it looks like metal.";
		}
	}
}

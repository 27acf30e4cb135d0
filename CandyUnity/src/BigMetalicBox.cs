/*
 * Body-sized shiny box wardrobe item using the MetalicBoxBig image.
 */
using AdventureLib;

namespace Candy
{
	public class BigMetalicBox : WardrobeItem
	{
		public BigMetalicBox ()
			: base("MetalicBoxBig")
		{
			Name = "Body-Sized Shiny Box";
			LookAtString = "Future, here we come!";
		}
	}
}

/*
 * Big cardboard box wardrobe item using the BoxBig image.
 */
using AdventureLib;

namespace Candy
{
	public class BigBox : WardrobeItem
	{
		public BigBox ()
			: base("BoxBig")
		{
			Name = "Big Cardboard Box";
			LookAtString = "I think I can fit in it.";
		}
	}
}

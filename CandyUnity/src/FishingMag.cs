/*
 * Fishing magazine wardrobe item using the FishingMag image.
 */
using AdventureLib;

namespace Candy
{
	public class FishingMag : WardrobeItem
	{
		public FishingMag ()
			: base("FishingMag")
		{
			Name = "Fishing Monthly";
			LookAtString = "At least it's not\n\"Fishing Weekly\".";
		}
	}
}

/*
 * Robot parts, a plural-named wardrobe item with no look-at text.
 */
using AdventureLib;

namespace Candy
{
	public class MetalicBoxesWithEyes : WardrobeItem
	{
		public MetalicBoxesWithEyes ()
			: base("MetalicBoxesWithEyes")
		{
			Name = "Robot Parts";
			IsNamePlural = true;
		}
	}
}

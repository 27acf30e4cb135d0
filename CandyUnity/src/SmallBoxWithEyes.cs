/*
 * Cardboard box with holes, a wardrobe item using the BoxSmallWithEyes image.
 */
using AdventureLib;

namespace Candy
{
	public class SmallBoxWithEyes : WardrobeItem
	{
		public SmallBoxWithEyes ()
			: base("BoxSmallWithEyes")
		{
			Name = "Box with Holes";
			LookAtString = "It's a cardboard box\nwith holes in it.";
		}
	}
}

/*
 * Utility belt wardrobe item using the UtilityBelt image.
 */
using AdventureLib;

namespace Candy
{
	public class UtilityBelt : WardrobeItem
	{
		public UtilityBelt ()
			: base("UtilityBelt")
		{
			Name = "Utility Belt";
			LookAtString = "It's got lots of pockets.";
		}
	}
}

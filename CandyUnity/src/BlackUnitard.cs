/*
 * Unitard wardrobe item using the BlackUnitard image, with its name and look-at text.
 */
using System.Linq;
using AdventureLib;

namespace Candy
{
	public class BlackUnitard : WardrobeItem
	{
		public BlackUnitard ()
			: base("BlackUnitard")
		{
			Name = "Full Body Unitard";
			LookAtString = "It's from a dance recital when\nI was little. I was a shadow.";
		}
	}
}

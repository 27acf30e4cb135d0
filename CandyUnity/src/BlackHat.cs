/*
 * Black hat wardrobe item using the BlackHat image.
 */
using AdventureLib;

namespace Candy
{
	public class BlackHat : WardrobeItem
	{
		public BlackHat ()
			: base("BlackHat")
		{
			Name = "Black Hat";
			LookAtString = "It's stiff and pointy now\nthat I've painted it.";
		}
	}
}

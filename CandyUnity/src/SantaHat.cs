/*
 * Santa hat wardrobe item using the SantaHat image.
 */
using AdventureLib;

namespace Candy
{
	public class SantaHat : WardrobeItem
	{
		public SantaHat ()
			: base("SantaHat")
		{
			Name = "Santa Hat";
			LookAtString = "It's my old Santa Hat\nfrom last Christmas.";
		}
	}
}

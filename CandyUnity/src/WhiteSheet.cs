/*
 * Clean white sheet wardrobe item using the WhiteSheet image, with look-at text.
 */
using AdventureLib;

namespace Candy
{
	public class WhiteSheet : WardrobeItem
	{
		public WhiteSheet ()
			: base("WhiteSheet")
		{
			Name = "Clean White Sheet";
			LookAtString = "It's almost a costume in itself.\nIt just needs a little modification.";
		}
	}
}

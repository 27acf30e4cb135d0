/*
 * Knife item; holding it is what lets the player carve the pumpkin.
 */
using AdventureLib;

namespace Candy
{
	public class SerratedKnife : WardrobeItem
	{
		public SerratedKnife ()
			: base("SerratedKnife")
		{
			Name = "Serrated Knife";
			LookAtString = "Good for cutting cardboard.\nAnd pumpkins!";
		}
	}
}

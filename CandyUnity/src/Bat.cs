/*
 * Rubber bat that can hang from a band, using the BatHanging animation.
 */
using AdventureLib;

namespace Candy
{
	public class Bat : HangableItem
	{
		public Bat ()
			: base("Bat", "BatHanging")
		{
			Name = "Rubber Bat";
			LookAtString = "Creepy.";
		}
	}
}

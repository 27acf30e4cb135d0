/*
 * Tackle box entity whose name and look-at line are set here.
 */
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class TackleBox : InteractableEntity
	{
		public TackleBox() : base("TackleBox")
		{
			Name = "Tackle Box";
			LookAtString = "I'd better keep out of\nDad's fishing stuff this time.";
		}
	}
}

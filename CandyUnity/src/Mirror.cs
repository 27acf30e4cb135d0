/*
 * Dresser-image object whose look-at text is read from the player's current costume on each look.
 */
using PixelEngine;
using AdventureLib;
using Microsoft.Xna.Framework;
namespace Candy
{
	public class Mirror : InteractableEntity
	{
		public override string LookAtString
		{
			get
			{
				return InGame.Instance.Player.Costume.MirrorText;
			}
		}
		public Mirror() : base("Dresser")
		{
			Name = "Mirror";
		}
	}
}

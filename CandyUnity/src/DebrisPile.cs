/*
 * Scene prop at depth 0.19. On every update while its pixels overlap the player, it makes the
 * player say a half-second warning line.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class DebrisPile : InteractableEntity
	{
		public DebrisPile() : base("DebrisPile")
		{
			Depth = 0.19f;
		}
		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (PixelCollision.CheckCollision(this, InGame.Instance.Player))
			{
				InGame.Instance.Player.SayText("I could get hurt going\nthrough that debris.", 0.5f);
			}
		}
	}
}

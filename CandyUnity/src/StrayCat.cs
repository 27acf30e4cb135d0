/*
 * Sets up the stray cat's sprite: a still WalkLeft and mirrored WalkRight held on frame 0, and
 * Stand, which plays first.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The cat that Mr. Pickles chases
	/// </summary>
	public class StrayCat : MovingActor
	{
		public StrayCat()
		{
			Animation = new PixAnimation("StrayCat");
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
			Animation.AddMirroredSequence("WalkRight", "WalkLeft");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.PlaySequence("Stand");
		}
	}
}

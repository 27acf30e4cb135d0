using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Mom on her feet, handing out candy at the front door.
	/// </summary>
	public class Mom : MovingActor
	{
		/// <summary>
		/// True when the trick-or-treaters ran away before getting their candy.
		/// </summary>
		public static bool TreatusInterruptus { get; set; }

		/// <summary>
		/// GiveCandy is a single still frame, index 2, held while she speaks at the front door.
		/// </summary>
		public Mom()
		{
			Name = "Mom";
			Animation = new PixAnimation("Mom");
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0, true);
			Animation.AddMirroredSequence("WalkRight", "WalkLeft");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.AddSequence("GiveCandy", new int[] { 2 });
			Animation.PlaySequence("Stand");
		}
	}
}

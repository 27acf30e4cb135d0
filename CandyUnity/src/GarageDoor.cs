/*
 * The garage door's state is read from the frame on screen. Frame 0 is closed, frame 2 is open and
 * frame 1 is shown during the 0.6-second transitions. Toggle starts the opposite transition with a
 * sound only from a resting frame.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class GarageDoor : RoomObject
	{
		/// <summary>
		/// During either transition the frame is 1, so Open reports false.
		/// </summary>
		public bool Open { get { return Animation.CurrentSequence.Frames[Animation.CurrentFrame] == 2; } }

		public GarageDoor()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("GarageDoor"));

			Animation.AddSequence("Closed", new []{ 0 });
			Animation.AddSequence("Close", new []{ 1, 0 }, 0.6f);
			Animation.AddSequence("Opened", new []{ 2 });
			Animation.AddSequence("Open", new []{ 1, 2 }, 0.6f);

			Depth = 0.3f;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// The resting sequence is chosen from whatever frame is current when the door is
			// added.
			Animation.PlaySequence(Open ? "Opened" : "Closed");
		}

		public void Toggle()
		{
			int currFrame = Animation.CurrentSequence.Frames[Animation.CurrentFrame];
			// Frame 1 matches neither branch, so Toggle does nothing while the door is moving.
			if (currFrame == 0)
			{
				Animation.PlaySequence("Open");
				PixGame.Instance.PlaySound("GarageDoor");
			}
			else if (currFrame == 2)
			{
				Animation.PlaySequence("Close");
				PixGame.Instance.PlaySound("GarageDoor");
			}
		}
	}
}

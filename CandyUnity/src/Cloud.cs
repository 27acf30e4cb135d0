/*
 * A background cloud picks Cloud1 or Cloud2 at construction, weighted 1 to 2. Each update it wraps
 * X back to MinX once it passes MaxX, and its tint follows CandyRoom.OverallLightLevel.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class Cloud : PixEntity
	{
		public float MinX { get; set; }
		public float MaxX { get; set; }

		RandomBucket<string> cloudBucket = new RandomBucket<string>(PixGame.Random).Add("Cloud1", 1f).Add("Cloud2", 2f);

		public Cloud()
		{
			PixImage cloudImage = PixGame.Instance.GetImage(cloudBucket.Choose());
			Animation = new PixAnimation(cloudImage, cloudImage.Width, cloudImage.Height);
			Animation.AddSequence("Default", new []{ 0 }, 0);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (X > MaxX)
			{
				X = MinX;
			}
		}

		public override void Draw()
		{
			base.Draw();
			// Color is set after base.Draw, so the tint takes effect on the following draw.
			Color = new PixelEngine.PixColor(CandyRoom.OverallLightLevel, CandyRoom.OverallLightLevel, CandyRoom.OverallLightLevel);
		}
	}
}

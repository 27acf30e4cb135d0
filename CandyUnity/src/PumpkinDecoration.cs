/*
 * A pumpkin draws a carving overlay that flickers. It sometimes picks a new target brightness
 * between the room-based floor and MaxStrength, then eases toward it by 10% each update. The
 * overlay is drawn at that strength just offset in depth from the pumpkin.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
 public class PumpkinDecoration : InteractableEntity
	{
		float desiredLightStrength;
		float lightStrength;
		public float MinStrength { get; set; }
		public float MaxStrength { get; set; }
		PixImage overlayImage;

		public PumpkinDecoration(string pumpkinImage, string carvingImage) : base(pumpkinImage)
		{
			Name = "Pumpkin";
			overlayImage = PixGame.Instance.GetImage(carvingImage);
			MinStrength = 0.5f;
			MaxStrength = 1.0f;
			desiredLightStrength = lightStrength = MaxStrength;
			Depth = 0.57f;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			// Only flicker if room is kind of dark
			if (PixGame.Random.Next() < 0.1f)
			{
				// Make it 90% max
				float roomLight = System.Math.Min(System.Math.Max(MinStrength, ((CandyRoom) Room).LightLevel), 0.9f);
				desiredLightStrength = roomLight + (PixGame.Random.Next() * (MaxStrength - roomLight));
			}

			lightStrength = lightStrength.Lerp(desiredLightStrength, 0.1f);
		}

		public override void Draw()
		{
			base.Draw();
			Scene.DrawImage(overlayImage, X, Y, Depth - 0.001f, PixColor.White * lightStrength, PixGame.PixelScale);
		}
	}
}

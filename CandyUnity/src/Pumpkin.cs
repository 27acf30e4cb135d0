/*
 * Carvable pumpkin with a flickering light overlay. The constructor samples one pixel per scaled
 * block of the sprite and builds an overlay marking every block whose red channel is 222. Draw
 * paints that overlay just in front of the pumpkin, tinted by a strength that Update eases toward
 * a random target. Interacting opens the carving popup if the player holds a serrated knife, and
 * putting it on an end table saves a flag and awards an achievement.
 */
using System;
using System.Linq;
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class Pumpkin : InventoryItem
	{
		private float desiredLightStrength;
		private float lightStrength;
		private PumpkinCarvingUI carvingUI;

		public static Pumpkin Instance { get; private set; }
		public PixImage OverlayImage { get; private set; }
		public float MinStrength { get; set; }
		public float MaxStrength { get; set; }
		public bool IsCarved {
			get {
				return carvingUI.NumCarvedPixels > 0;
			}
		}
		public int NumCarvedPixels {
			get {
				return carvingUI.NumCarvedPixels;
			}
		}

		public Pumpkin ()
			: base("Pumpkin")
		{
			Instance = this;
			Name = "Pumpkin";
			ActionString = "Carve Pumpkin";

			// Set up overlay
			PixColor[] data = Image.GetData ();
			PixColor[] overlayData = new PixColor[(Image.Width / PixGame.PixelScale) * (Image.Height / PixGame.PixelScale)];
			for (int y = 0; y < Image.Height / PixGame.PixelScale; y++) {
				for (int x = 0; x < Image.Width / PixGame.PixelScale; x++) {
					// Reads the top-left pixel of each block; with a PixelScale of 4, block (2,1)
					// reads source x 8 and y 4, plus the image offsets, in rows ActualWidth wide.
					PixColor actual = data [x * PixGame.PixelScale + Image.XOffset + (y*PixGame.PixelScale+Image.YOffset) * Image.ActualWidth];
					overlayData [x + y * (Image.Width / PixGame.PixelScale)] = actual.R == 222 ? new PixColor (255, 255, 255, 1) : PixColor.Transparent;
				}
			}
			OverlayImage = PixImage.FromColorData (overlayData, Image.Width / PixGame.PixelScale, Image.Height / PixGame.PixelScale);

			MinStrength = 0.50f;
			MaxStrength = 1.0f;
			desiredLightStrength = lightStrength = MaxStrength;
			carvingUI = new PumpkinCarvingUI ();
		}

		public override InventoryItem Pickup (PixEntity entity)
		{
			if (!(entity is AdventurePlayer))
				return null;
			
			if (Container is EndTable) {
				InGame.Instance.Player.SayText ("I should leave it.\nIt looks good here.");
				return null;
			}

			return base.Pickup (entity);
		}

		/// <summary>
		/// Accepts every container; only an end table sets the saved flag and awards the
		/// achievement.
		/// </summary>
		public override bool PutInContainer (ItemContainer container)
		{
			if (container is EndTable) {
				PixSaveState.SetBool ("PumpkinOnTable", true);
				PixSaveState.Save ();

				if (AppStore.AchievementInterface != null) {
					AppStore.AchievementInterface.AwardAchievement ("PumpkinCarved");
				}
			}
			return true;
		}

		public override void Interact (RoomObject entity)
		{
			if (entity is AdventurePlayer) {
				if (InGame.Instance.Player.Item is SerratedKnife) {
					PixGame.Instance.PauseGame ();
					InGame.Instance.ShowPopup (carvingUI);
				} else {
					InGame.Instance.Player.SayText ("With what?");
				}
			}
		}

		public override void Update (float secondsElapsed)
		{
			base.Update (secondsElapsed);

			if (PixGameBase.Random.Next () < 0.10f) {
				// The floor is the room's light level, clamped to at least MinStrength and at most
				// 0.9; a light level of 0.3 gives 0.5, so targets fall between 0.5 and 1.0.
				float min = Math.Min (Math.Max (MinStrength, (Room as CandyRoom).LightLevel), 0.9f);
				desiredLightStrength = min + PixGameBase.Random.Next () * (MaxStrength - min);
			}
			// Closes a tenth of the gap to the target each frame, smoothing the flicker.
			lightStrength = PixUtil.Lerp (lightStrength, desiredLightStrength, 0.10f);
		}

		public override void Draw ()
		{
			base.Draw ();
			Scene.DrawImage (OverlayImage, X, Y, Depth-0.00001f, PixColor.White*lightStrength, PixGame.PixelScale);
		}
	}
}

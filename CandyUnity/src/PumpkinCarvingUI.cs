/*
 * Popup dock for carving a pumpkin by toggling single pixels of the pumpkin's overlay image. The
 * constructor builds the instructions, the pumpkin and overlay images, a cursor and a back button.
 * It also replays the saved carving from a string of '1' and '0' characters, one per pixel in
 * imageData order. A button press moves the cursor by one pixel, and a tap is mapped to a pixel;
 * both paths go through TogglePixel, which edits imageData and pushes it back to the image.
 * MenuBack encodes imageData into the same string form, saves it, closes the popup and resumes the
 * game.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;
namespace Candy
{
	public class PumpkinCarvingUI : Dock
	{
		PixImage pumpkinImage;
		ImageElement pumpkinImageElement;
		/// <summary>
		/// Working copy of the overlay pixels, used both to update the texture and to build the
		/// saved string.
		/// </summary>
		PixColor[] imageData;
		PixColor orangeColor, yellowColor;
		NinePatch pumpkinCursor;

		/// <summary>
		/// Cursor position in image pixels rather than screen units; DrawContents converts it for
		/// drawing.
		/// </summary>
		int cursorXOffset, cursorYOffset;

		public PumpkinCarvingUI()
		{
			orangeColor = new PixColor(222, 123, 50);
			yellowColor = new PixColor(236, 200, 32);
			// controls text instructions
			var instructionStack = new HorizontalStack { HorizontalAlignment = EHorizontalAlignment.Center };

			if (PixGameBase.InputManager.UseControllerAsPrimaryInput())
            {
				instructionStack.Children.Add(new TextBlock("D-pad and "));
				instructionStack.Children.Add(new ImageElement(PixGameBase.InputManager.GetInputImage("Continue")));
				if (PixGameBase.SupportsTouch) instructionStack.Children.Add(new TextBlock(", or touch"));

				instructionStack.Children.Add(new TextBlock(" to carve the pumpkin"));
			}
			else
            {
				instructionStack.Children.Add(new TextBlock("Tap the pumpkin to carve it"));
			}

			Children.Add(instructionStack);

			// actual pumpkin image
			var img = new ImageElement(Pumpkin.Instance.Image) { 
				HorizontalAlignment = EHorizontalAlignment.Center, 
				VerticalAlignment = EVerticalAlignment.Center,
				Scale = 4f
			};

			Children.Add(img);

			pumpkinImage = Pumpkin.Instance.OverlayImage;

			// get a copy of the data
			imageData = pumpkinImage.GetData();

			// fill with previously carved pixels if there
			string carvedPixels = null;
			if (PixSaveState.TryGetString("PumpkinCarving", ref carvedPixels))
            {
				// Index i walks imageData in the same order the back handler writes characters, so
				// character n restores pixel n. Any character other than '1' leaves its pixel as
				// loaded.
				int i = 0;
				foreach(var c in carvedPixels)
                {
					if (c == '1')
                    {
						imageData[i] = yellowColor;
						// The counter starts from the restored pixels so it matches what is shown.
						NumCarvedPixels++;
					}
					i++;
				}
				pumpkinImage.SetData(imageData);
			}

			pumpkinImageElement = new ImageElement(pumpkinImage) {
				HorizontalAlignment = EHorizontalAlignment.Center,
				VerticalAlignment = EVerticalAlignment.Center,
				Scale = 4 * PixGame.PixelScale
			};

			Children.Add(pumpkinImageElement);
			// pumpkin carving cursor
			pumpkinCursor = new NinePatch(PixGame.Instance.GetImage("PumpkinCursor"), false);

			// The cursor is four pixel-scale units wider and taller than its image.
			pumpkinCursor.Width = pumpkinCursor.Height = PixGame.PixelScale * 4 + pumpkinCursor.Image.Width;
			// The cursor is hidden on touch-only devices, where taps pick pixels directly.
			pumpkinCursor.Visible = !PixGameBase.IsTouchOnly;
			Children.Add(pumpkinCursor);
			// back button
			var backButton = new DialogButton("MenuBack", "Back")
			{
				HorizontalAlignment = EHorizontalAlignment.Right,
				VerticalAlignment = EVerticalAlignment.Top,
				HorizontalPadding = VerticalPadding = System.Math.Max(PixGame.Instance.TitleSafeArea.X, PixGame.PixelScale * 5)
			};
			Children.Add(backButton);

			// The cursor starts on the centre pixel, for example 8,8 for a 16 by 16 image.
			cursorXOffset = pumpkinImage.ActualWidth / 2;
			cursorYOffset = pumpkinImage.ActualHeight / 2;
		}

		public int NumCarvedPixels { get; private set; }

		public override void HandleInput(PixInputManager inputManager)
		{
			if (inputManager.WasClicked("MenuBack"))
			{
				string carvedPixels = "";

				foreach(var c in imageData)
                {
					// A pixel is saved as carved when its red channel equals the yellow's 236;
					// every other pixel becomes '0'.
					carvedPixels += (c.R == yellowColor.R) ? "1" : "0";
                }

				PixSaveState.SetString("PumpkinCarving", carvedPixels);
				PixSaveState.Save();

				InGame.Instance.ClosePopup();
				PixGame.Instance.ResumeGame();
			}

			if (inputManager.WasClicked("MenuLeft"))
			{
				// Each move is clamped to 0..ActualWidth-1 or 0..ActualHeight-1, and the move
				// sound plays even at the edge.
				if (cursorXOffset > 0) cursorXOffset--;
				PixGame.Instance.PlaySound("MenuMove");
			}
			if (inputManager.WasClicked("MenuRight"))
			{
				if (cursorXOffset < pumpkinImage.ActualWidth - 1) cursorXOffset++;
				PixGame.Instance.PlaySound("MenuMove");

			}
			if (inputManager.WasClicked("MenuUp"))
			{
				if (cursorYOffset > 0) cursorYOffset--;
				PixGame.Instance.PlaySound("MenuMove");
			}
			if (inputManager.WasClicked("MenuDown"))
			{
				if (cursorYOffset < pumpkinImage.ActualHeight - 1) cursorYOffset++;
				PixGame.Instance.PlaySound("MenuMove");
			}
			if (inputManager.WasClicked("Continue"))
			{
				TogglePixel(cursorXOffset, cursorYOffset);
				PixGame.Instance.PlaySound("PumpkinCut");
			}
			base.HandleInput(inputManager);
		}

		public override bool HandleGesture(PixGesture gesture)
		{
            if (gesture.GestureType == EPixGestureType.Tap)
            {

				// Each image pixel covers 4 × PixelScale screen units. With PixelScale 2, a tap 20
				// units right of the element's content offset gives floor(20/8) = 2.
				int xOff = (int)System.Math.Floor((gesture.Position.X - pumpkinImageElement.ContentLayout.Offset.X) / (4 * PixGame.PixelScale));
				int yOff = (int)System.Math.Floor((gesture.Position.Y - pumpkinImageElement.ContentLayout.Offset.Y) / (4 * PixGame.PixelScale));
				// Taps outside the image are ignored for carving, but every gesture is still
				// passed to the base dock.
				if (xOff >= 0 && xOff < pumpkinImage.Width && yOff >= 0 && yOff < pumpkinImage.Height)
				{
					TogglePixel(xOff, yOff);
					PixGame.Instance.PlaySound("PumpkinCut");
				}
			}
			return base.HandleGesture(gesture);
		}

		void TogglePixel(int xOffset, int yOffset)
		{
			// Pixels toggle between two states: an uncut pixel with alpha 1 becomes yellow, and a
			// yellow pixel is reset to white with alpha 1. Any other pixel is left alone.
			PixColor c = PixImageGen.GetTexturePixel(ref imageData, pumpkinImage.ActualWidth, xOffset, yOffset);
			// not cut
			if (c.A == 1)
			{
				PixImageGen.SetTexturePixel(ref imageData, pumpkinImage.ActualWidth, xOffset, yOffset, yellowColor);
				NumCarvedPixels++;
			}
			// cut
			else if (c.R == yellowColor.R)
			{
				PixImageGen.SetTexturePixel(ref imageData, pumpkinImage.ActualWidth, xOffset, yOffset, new PixColor(255, 255, 255, 1));
				NumCarvedPixels--;
			}
			// The whole array is written back after each toggle so the change shows at once.
			pumpkinImage.SetData(imageData);
		}

		protected override void DrawContents()
		{
			var layout = pumpkinImageElement.ContentLayout;
			// This centres the cursor image on its pixel: it shifts back by half the cursor size,
			// then forward by the cursor index times 4 × PixelScale.
			layout.Offset -= new Vector2(pumpkinCursor.Image.Width / 2, pumpkinCursor.Image.Height / 2);
			layout.Offset += new Vector2(cursorXOffset * PixGame.PixelScale * 4, cursorYOffset * PixGame.PixelScale * 4);
			pumpkinCursor.SetLayout(layout);
			
			base.DrawContents();
		}
	}
}

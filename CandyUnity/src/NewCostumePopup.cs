/*
 * Builds a vertical popup with a costume's first sprite frame, a one-pixel-scale spacer and a
 * "Created … costume!" caption. WardrobeUI shows it when a recipe makes a costume.
 */
using PixelEngine;

namespace Candy
{
	public class NewCostumePopup : VerticalStack
	{
		public NewCostumePopup(Costume costume)
		{
			var image = PixGame.Instance.GetImage(costume.ImageName);
			var img = new ImageElement(image) { HorizontalAlignment = EHorizontalAlignment.Center };
			img.SourceRectangle = PixAnimation.GetFrameRectangle(image, image.SpriteWidth, image.SpriteHeight, 0);
			Children.Add(img);
			Children.Add(new UIElement() { Height = PixGame.PixelScale });
			Children.Add(new TextBlock("Created " + costume.Name + " costume!"));
		}
	}
}

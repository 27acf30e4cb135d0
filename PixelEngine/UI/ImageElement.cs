using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// An image (or the SourceRectangle part of it; empty = the whole image) drawn at Scale screen pixels per image pixel.
	/// </summary>
	public class ImageElement : UIElement
	{
		public ImageElement()
		{
		}

		public ImageElement(PixImage image)
		{
			Image = image;
		}

		public PixImage Image { get; set; }
		public Rectangle SourceRectangle { get; set; }
		public float Scale { get; set; } = 1f;
		public PixColor Color { get; set; } = PixColor.White;

		Rectangle Source
		{
			get { return SourceRectangle.IsEmpty ? new Rectangle(0, 0, Image.Width, Image.Height) : SourceRectangle; }
		}

		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			if (Image == null) return;
			width = Source.Width * Scale;
			height = Source.Height * Scale;
		}

		protected override void DrawContents()
		{
			if (Image == null) return;
			var source = Source;
			var texture = Image.Texture;
			// Unity's source rectangle is in texture fractions, measured from the bottom.
			var uv = new UnityEngine.Rect((float)source.X / texture.width, 1f - (float)source.Bottom / texture.height,
				(float)source.Width / texture.width, (float)source.Height / texture.height);
			UnityEngine.Graphics.DrawTexture(ToRect(ContentLayout.Offset.X, ContentLayout.Offset.Y, source.Width * Scale, source.Height * Scale),
				texture, uv, ToUnityColor(Color));
		}
	}
}

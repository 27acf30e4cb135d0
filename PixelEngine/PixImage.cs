using System;

namespace PixelEngine
{
	/// <summary>
	/// An image held in a Unity texture. Sizes are in texture pixels; textures here are not padded, so the actual
	/// image is the whole texture (ActualWidth = Width, offsets 0). Colour data is laid out row by row from the top.
	/// </summary>
	public class PixImage
	{
		internal PixImage(UnityEngine.Texture2D texture)
		{
			Texture = texture;
		}

		public UnityEngine.Texture2D Texture { get; }

		public int Width { get { return Texture.width; } }
		public int Height { get { return Texture.height; } }

		/// <summary>
		/// Frame size of an image used as a sprite sheet: square frames as tall as the image.
		/// </summary>
		public int SpriteWidth { get { return Math.Min(Width, Height); } }
		public int SpriteHeight { get { return Height; } }

		public int ActualWidth { get { return Width; } }
		public int ActualHeight { get { return Height; } }
		public int XOffset { get { return 0; } }
		public int YOffset { get { return 0; } }

		public PixColor[] GetData()
		{
			UnityEngine.Color32[] pixels = Texture.GetPixels32();
			PixColor[] data = new PixColor[pixels.Length];
			for (int y = 0; y < Height; y++)
			{
				// Unity keeps the bottom row first.
				int row = (Height - 1 - y) * Width;
				for (int x = 0; x < Width; x++)
				{
					UnityEngine.Color32 p = pixels[row + x];
					data[x + y * Width] = new PixColor(p.r, p.g, p.b, p.a);
				}
			}
			return data;
		}

		public void SetData(PixColor[] data)
		{
			UnityEngine.Color32[] pixels = new UnityEngine.Color32[Width * Height];
			for (int y = 0; y < Height; y++)
			{
				int row = (Height - 1 - y) * Width;
				for (int x = 0; x < Width; x++)
				{
					PixColor c = data[x + y * Width];
					pixels[row + x] = new UnityEngine.Color32(c.R, c.G, c.B, c.A);
				}
			}
			Texture.SetPixels32(pixels);
			Texture.Apply();
		}

		public static PixImage FromColorData(PixColor[] data, int width, int height)
		{
			PixImage image = new PixImage(new UnityEngine.Texture2D(width, height) { name = "ColorData" });
			image.SetData(data);
			return image;
		}

		/// <summary>
		/// The art at screen size: each texture pixel becomes a scale x scale block.
		/// </summary>
		internal static PixImage Scaled(string name, UnityEngine.Texture2D art, int scale)
		{
			UnityEngine.Color32[] source = art.GetPixels32();
			UnityEngine.Texture2D texture = new UnityEngine.Texture2D(art.width * scale, art.height * scale) { name = name };
			UnityEngine.Color32[] pixels = new UnityEngine.Color32[texture.width * texture.height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = source[(i % texture.width) / scale + (i / texture.width) / scale * art.width];
			texture.SetPixels32(pixels);
			texture.Apply();
			return new PixImage(texture);
		}
	}
}

// Plain stand-in for Unity's Resources loader that the game calls. The game's art and sound are not shipped:
// a texture is read from "Resources/<path>.ppm" (plain PPM text, P3) next to the program if that file exists,
// otherwise it is a blank 3x3 placeholder; an audio clip is an empty clip that only carries its name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			Object result = null;
			if (typeof(T) == typeof(Texture2D))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".ppm");
				result = File.Exists(file) ? ReadPpm(file) : new Texture2D(3, 3);
			}
			else if (typeof(T) == typeof(AudioClip))
			{
				result = new AudioClip();
			}
			if (result != null)
				result.name = path;
			return (T)result;
		}

		// Plain PPM: "P3", width, height, maxval, then r g b for each pixel from the top row down; '#' starts a comment.
		private static Texture2D ReadPpm(string file)
		{
			List<string> tokens = new List<string>();
			foreach (string line in File.ReadAllLines(file))
			{
				int comment = line.IndexOf('#');
				string text = comment >= 0 ? line.Substring(0, comment) : line;
				tokens.AddRange(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			}
			if (tokens.Count < 4 || tokens[0] != "P3")
				throw new InvalidDataException(file + " is not a plain (P3) PPM file");

			int width = int.Parse(tokens[1]);
			int height = int.Parse(tokens[2]);
			int maxValue = int.Parse(tokens[3]);
			Color32[] pixels = new Color32[width * height];
			int next = 4;
			for (int y = 0; y < height; y++)
			{
				// Unity keeps the bottom row first.
				int row = (height - 1 - y) * width;
				for (int x = 0; x < width; x++)
				{
					byte r = (byte)(int.Parse(tokens[next++]) * 255 / maxValue);
					byte g = (byte)(int.Parse(tokens[next++]) * 255 / maxValue);
					byte b = (byte)(int.Parse(tokens[next++]) * 255 / maxValue);
					pixels[row + x] = new Color32(r, g, b, 255);
				}
			}
			Texture2D texture = new Texture2D(width, height);
			texture.SetPixels32(pixels);
			texture.Apply();
			return texture;
		}
	}
}

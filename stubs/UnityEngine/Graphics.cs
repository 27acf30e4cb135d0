// Plain stand-in for Unity's textures and immediate-mode drawing that the game calls. Nothing is rendered:
// Graphics.DrawTexture and GUI.Label record what was drawn (image name or text, and its screen position)
// in FrameRecord, which the player program prints; Event.current is the GUI event that OnGUI is called for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		private Color32[] pixels;

		// New textures are transparent.
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		public int width { get; }
		public int height { get; }

		// As in Unity: row by row, the bottom row first.
		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>
		/// This does nothing in this stub. In Unity it uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply()
		{
		}
	}

	public struct DrawnItem
	{
		public bool IsText;
		public string Name;		// texture name, or the text
		public float X, Y;
	}

	public static class FrameRecord
	{
		public static List<DrawnItem> Items { get; } = new List<DrawnItem>();

		public static void Clear()
		{
			Items.Clear();
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture2D texture, Rect sourceRect, Color color)
		{
			FrameRecord.Items.Add(new DrawnItem { IsText = false, Name = texture.name, X = screenRect.x, Y = screenRect.y });
		}
	}

	public enum EventType { Layout, Repaint }

	// The GUI event that OnGUI is called for.
	public class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }
	}

	public static class GUI
	{
		public static Color contentColor { get; set; } = new Color(1f, 1f, 1f);

		public static void Label(Rect position, string text)
		{
			FrameRecord.Items.Add(new DrawnItem { IsText = true, Name = text, X = position.x, Y = position.y });
		}
	}
}

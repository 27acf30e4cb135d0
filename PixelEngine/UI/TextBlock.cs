/*
 * Sizes and draws text in fixed character cells, and its static helpers are also used by other
 * elements such as DialogButton. MeasureText and DrawText split on '\n' the same way, so the
 * measured box matches where lines are drawn.
 */
using System;

namespace PixelEngine
{
	/// <summary>
	/// Text, one line per '\n'. Every character takes one fixed cell of CellWidth x CellHeight screen pixels.
	/// </summary>
	public class TextBlock : UIElement
	{
		public TextBlock()
		{
		}

		public TextBlock(string text)
		{
			Text = text;
		}

		public string Text { get; set; }

		/// <summary>
		/// Cells grow with ScalableUI.Scale: at Scale 2 a cell is 16 by 24 screen pixels.
		/// </summary>
		internal static float CellWidth { get { return 8 * ScalableUI.Scale; } }
		internal static float CellHeight { get { return 12 * ScalableUI.Scale; } }

		protected override void GetContentSize(out float width, out float height)
		{
			MeasureText(Text, out width, out height);
		}

		protected override void DrawContents()
		{
			DrawText(Text, ContentLayout.Offset.X, ContentLayout.Offset.Y);
		}

		internal static void MeasureText(string text, out float width, out float height)
		{
			width = height = 0;
			if (string.IsNullOrEmpty(text)) return;
			string[] lines = text.Split('\n');
			foreach (var line in lines)
			{
				width = Math.Max(width, line.Length * CellWidth);
			}
			// Empty lines still count, so "ab\n" measures two lines high and two cells wide.
			height = lines.Length * CellHeight;
		}

		internal static void DrawText(string text, float x, float y)
		{
			if (string.IsNullOrEmpty(text)) return;
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				// Skipped empty lines still keep their row, because i sets each line's y.
				if (lines[i].Length == 0) continue;
				UnityEngine.GUI.Label(ToRect(x, y + i * CellHeight, lines[i].Length * CellWidth, CellHeight), lines[i]);
			}
		}
	}
}

using System;

namespace PixelEngine
{
	/// <summary>
	/// Shows each line of Credits in turn for ShowSeconds at X, Y (screen coordinates; empty lines are pauses),
	/// starting when it is added to the scene.
	/// </summary>
	public class FadeCredits : PixEntity
	{
		float seconds;

		public bool RemoveFromSceneOnFinish { get; set; }
		public PixColor TextColor { get; set; }
		public float ShowSeconds { get; set; }
		public string[] Credits { get; set; }

		int LineIndex
		{
			get { return ShowSeconds > 0 ? (int)(seconds / ShowSeconds) : Credits.Length; }
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			seconds = 0;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			seconds += secondsElapsed;
			// Removal waits until every line's time has passed, and happens only if
			// RemoveFromSceneOnFinish is set and the credits are still in a scene.
			if (LineIndex >= Credits.Length && RemoveFromSceneOnFinish && Scene != null)
				Scene.RemoveObject(this);
		}

		public override void Draw()
		{
			if (LineIndex < Credits.Length)
			{
				// The GUI content color is saved and restored so the tint only affects this text.
				UnityEngine.Color color = UnityEngine.GUI.contentColor;
				UnityEngine.GUI.contentColor = TextColor.ToUnityColor();
				TextBlock.DrawText(Credits[LineIndex], X, Y);
				UnityEngine.GUI.contentColor = color;
			}
		}
	}

	/// <summary>
	/// Credits that scroll up the screen, centred, from below the bottom edge, starting when added to the scene.
	/// A null or empty entry is an empty line. Finished once the last line has left the top of the screen.
	/// </summary>
	public class ScrollingCredits : PixEntity
	{
		float scrolled;

		public bool RemoveFromSceneOnFinish { get; set; }
		public string[] Credits { get; set; }
		public bool Finished { get; private set; }

		float LineHeight { get { return TextBlock.CellHeight * 1.5f; } }
		float Speed { get { return PixGame.PixelScale * 20; } }

		public override void AddedToGame()
		{
			base.AddedToGame();
			scrolled = 0;
			Finished = false;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (Finished)
				return;

			scrolled += Speed * secondsElapsed;
			// Finished when the line after the last one has risen above the top, which means the
			// last line has scrolled off.
			if (LineY(LineCount(Credits.Length)) < 0)
			{
				Finished = true;
				if (RemoveFromSceneOnFinish && Scene != null)
					Scene.RemoveObject(this);
			}
		}

		public override void Draw()
		{
			for (int i = 0; i < Credits.Length; i++)
			{
				float y = LineY(LineCount(i));
				float width, height;
				TextBlock.MeasureText(Credits[i], out width, out height);
				// Entries that are off screen or have zero height are not drawn, but still take up
				// their line height.
				if (height > 0 && y < PixGame.Instance.ScreenHeight && y + height > 0)
					TextBlock.DrawText(Credits[i], (PixGame.Instance.ScreenWidth - width) / 2, y);
			}
		}

		/// <summary>
		/// The number of text lines in the first count entries (an entry may hold line breaks).
		/// </summary>
		int LineCount(int count)
		{
			int lines = 0;
			for (int i = 0; i < count; i++)
				lines += Credits[i] == null ? 1 : Credits[i].Split('\n').Length;
			return lines;
		}

		/// <summary>
		/// Screen y of a text line.
		/// </summary>
		float LineY(int line)
		{
			return PixGame.Instance.ScreenHeight - scrolled + line * LineHeight;
		}
	}
}

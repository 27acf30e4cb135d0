using System;
using UnityEngine;

namespace PixelEngine
{
	/// <summary>
	/// The Unity component that runs a PixGame: Unity sends it Update() every frame, and it advances the game by
	/// Time.deltaTime; Unity sends it OnGUI() after the camera has rendered, and it draws the game on the repaint.
	/// The game's screen pixels are Unity's screen pixels.
	/// </summary>
	public class UnityHost : MonoBehaviour
	{
		PixGame game;

		public bool IsTrialMode { get; set; }

		/// <summary>
		/// The game's screen size: height times screenScale, and width likewise, or (width 0) as wide as the
		/// device screen's aspect gives for that height.
		/// </summary>
		public void SetScreenScale(int width, int height, float screenScale, out int actualWidth, out int actualHeight)
		{
			// Integer arithmetic truncates: height 180 on a 1920x1080 screen gives width 320, and
			// with screenScale 2 the result is 640 by 360.
			if (width == 0)
				width = height * Screen.width / Screen.height;
			actualWidth = (int)(width * screenScale);
			actualHeight = (int)(height * screenScale);
		}

		/// <summary>
		/// Hands the trial flag to the game and starts it.
		/// </summary>
		public void StartGame(PixGame game)
		{
			this.game = game;
			game.IsTrialMode = IsTrialMode;
		}

		// Unity message, once per frame.
		private void Update()
		{
			// Frames that come before StartGame do nothing.
			if (game == null)
				return;
			game.Update(Time.deltaTime);
		}

		// Unity message, for each GUI event; immediate-mode drawing shows only when made on the repaint.
		private void OnGUI()
		{
			if (game != null && Event.current.type == EventType.Repaint)
				game.Draw();
		}
	}
}

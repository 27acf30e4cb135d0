using System;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// A game played in AdventureGameStates; it has the pause menu.
	/// </summary>
	public class AdventureGame : PixGame
	{
		public AdventureGame(int width, int height)
			: base(width, height)
		{
		}

		public static new AdventureGame Instance
		{
			get { return PixGameBase.Instance as AdventureGame; }
		}

		/// <summary>
		/// Pauses the game under a menu: "Resume", or "Visit Website" (opens WebsiteURL).
		/// </summary>
		public void ShowPauseMenu()
		{
			PauseGame();
			UserInterface.ShowPopup(new GameMenu(new GameMenuItem[]
			{
				new GameMenuItem() { Name = "Resume", ExitOnSelect = true },
				new GameMenuItem() { Name = "Visit Website", SelectAction = () => UnityEngine.Application.OpenURL(WebsiteURL) }
			}, ResumeGame));
		}
	}
}

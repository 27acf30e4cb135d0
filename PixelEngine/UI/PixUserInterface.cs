using System;
using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// The UI tree of the game: Root (laid over the whole screen) and a stack of popups (each at its wanted size,
	/// centred on the screen). Input goes to the top popup if there is one, otherwise to Root.
	/// </summary>
	public class PixUserInterface
	{
		List<UIElement> popups = new List<UIElement>();
		UIElement root;

		public UIElement Root
		{
			get { return root; }
			set { root = value; NeedLayoutUpdate = true; }
		}
		public bool NeedLayoutUpdate { get; set; } = true;
		public UIElement TopPopup { get { return popups.Count > 0 ? popups[popups.Count - 1] : null; } }

		public void ShowPopup(UIElement popup)
		{
			popups.Add(popup);
			NeedLayoutUpdate = true;
		}

		public void ClosePopup()
		{
			if (popups.Count == 0) return;
			popups.RemoveAt(popups.Count - 1);
			NeedLayoutUpdate = true;
		}

		public void CloseAllPopups()
		{
			popups.Clear();
			NeedLayoutUpdate = true;
		}

		/// <summary>
		/// With a popup open, the top popup gets the input and this frame's gestures, then the input is cleared
		/// so that nothing under the popup reacts. Without one, Root gets them.
		/// </summary>
		public void Update(PixInputManager input)
		{
			var gestures = new List<PixGesture>(input.Gestures);
			if (popups.Count > 0)
			{
				foreach (var gesture in gestures)
				{
					if (popups.Count > 0) TopPopup.HandleGesture(gesture);
				}
				if (popups.Count > 0) TopPopup.HandleInput(input);
				input.ClearPressed();
			}
			else if (Root != null)
			{
				foreach (var gesture in gestures)
				{
					Root.HandleGesture(gesture);
				}
				Root.HandleInput(input);
			}
		}

		public void Draw()
		{
			if (NeedLayoutUpdate)
			{
				NeedLayoutUpdate = false;
				Layout();
			}
			if (Root != null) Root.Draw();
			foreach (var popup in popups.ToArray())
			{
				popup.Draw();
			}
		}

		void Layout()
		{
			float screenWidth = PixGame.Instance.ScreenWidth, screenHeight = PixGame.Instance.ScreenHeight;
			if (Root != null) Root.Layout(0, 0, screenWidth, screenHeight);
			foreach (var popup in popups)
			{
				float width, height;
				popup.GetSize(out width, out height);
				popup.Layout((int)((screenWidth - width) / 2), (int)((screenHeight - height) / 2), width, height);
			}
		}
	}
}

using System;
using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// One choice of a popup: the named input that picks it, its label and what it does.
	/// </summary>
	public class DialogInput
	{
		public string ButtonName { get; set; }
		public string Text { get; set; }
		public Action Action { get; set; }
		public bool CloseOnInput { get; set; }
	}

	/// <summary>
	/// A DialogButton per input, put into the given container (a HorizontalStack or VerticalStack).
	/// An input runs when its named input is clicked or its button is tapped: if CloseOnInput the top popup
	/// is closed first, then its Action runs.
	/// </summary>
	public class DialogInputStack : UIElement
	{
		UIElement container;
		DialogInput[] inputs;
		List<DialogButton> buttons = new List<DialogButton>();

		/// <param name="flag">Meaning not known from the game's use (it passes false); it has no effect.</param>
		public DialogInputStack(UIElement container, bool flag, DialogInput[] inputs)
		{
			this.container = container;
			this.inputs = inputs;
			// The container must be a UIContainer, or the cast throws. Buttons are added in input
			// order, so buttons[i] belongs to inputs[i].
			var children = ((UIContainer)container).Children;
			foreach (var input in inputs)
			{
				var button = new DialogButton(input.ButtonName, input.Text) { HorizontalPadding = 2 * TextBlock.CellWidth };
				buttons.Add(button);
				children.Add(button);
			}
		}

		protected override void GetContentSize(out float width, out float height)
		{
			// Both size and drawing come from the container.
			container.GetSize(out width, out height);
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			LayoutAligned(container, ContentLayout.Offset.X, ContentLayout.Offset.Y, ContentLayout.Width, ContentLayout.Height);
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			// Only the first clicked input in array order runs per update.
			foreach (var input in inputs)
			{
				if (inputManager.WasClicked(input.ButtonName))
				{
					Run(input);
					return;
				}
			}
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			// Only taps are handled; every other gesture is passed on.
			if (gesture.GestureType != EPixGestureType.Tap) return false;
			for (int i = 0; i < buttons.Count; i++)
			{
				if (buttons[i].Bounds.Contains(gesture.Position))
				{
					Run(inputs[i]);
					return true;
				}
			}
			return false;
		}

		void Run(DialogInput input)
		{
			// This closes the top popup, which need not be this stack. Closing comes before the
			// Action, so a popup the Action opens stays open.
			if (input.CloseOnInput) PixGame.Instance.UserInterface.ClosePopup();
			if (input.Action != null) input.Action();
		}

		protected override void DrawContents()
		{
			container.Draw();
		}
	}
}

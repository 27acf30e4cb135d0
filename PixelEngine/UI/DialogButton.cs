using System;

namespace PixelEngine
{
	/// <summary>
	/// The label of a named input (e.g. "Continue" shown as "Wear Costume"). It draws its text; a tap on it
	/// counts as a click of its named input, which whoever owns the button reads from the input manager.
	/// </summary>
	public class DialogButton : UIElement
	{
		string buttonName;
		string text;

		public DialogButton(string buttonName, string text)
		{
			this.buttonName = buttonName;
			this.text = text;
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			if (gesture.GestureType != EPixGestureType.Tap)
				return false;
			PixGameBase.InputManager.Click(buttonName);
			return true;
		}

		protected override void GetContentSize(out float width, out float height)
		{
			TextBlock.MeasureText(text, out width, out height);
		}

		protected override void DrawContents()
		{
			TextBlock.DrawText(text, ContentLayout.Offset.X, ContentLayout.Offset.Y);
		}
	}
}

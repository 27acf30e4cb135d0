using System;

namespace PixelEngine
{
	/// <summary>
	/// The label of a named input (e.g. "Continue" shown as "Wear Costume"). It draws its text;
	/// the input itself is handled by whoever owns the button.
	/// </summary>
	public class DialogButton : UIElement
	{
		string text;

		public DialogButton(string buttonName, string text)
		{
			this.text = text;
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

using System;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// A touch button showing its Child (an arrow or icon) centred. A tap on it counts as a click of the named
	/// input it stands for, which the element that owns it reads from the input manager.
	/// </summary>
	public class ArrowTouchButton : UIElement
	{
		string buttonName;

		public ArrowTouchButton(string buttonName)
		{
			this.buttonName = buttonName;
		}

		public UIElement Child { get; set; }

		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			if (Child != null)
				Child.GetSize(out width, out height);
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			if (Child == null)
				return;
			float childWidth, childHeight;
			Child.GetSize(out childWidth, out childHeight);
			UILayout content = ContentLayout;
			Child.Layout(content.Offset.X + (content.Width - childWidth) / 2, content.Offset.Y + (content.Height - childHeight) / 2,
				childWidth, childHeight);
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			if (gesture.GestureType != EPixGestureType.Tap)
				return false;
			PixGameBase.InputManager.Click(buttonName);
			return true;
		}

		protected override void DrawContents()
		{
			if (Child != null)
				Child.Draw();
		}
	}
}

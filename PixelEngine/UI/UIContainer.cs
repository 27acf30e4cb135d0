using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// An element with Children: key input goes to each visible child, a gesture to the top-most visible child
	/// under its position, and the children are drawn in order.
	/// </summary>
	public abstract class UIContainer : UIElement
	{
		public List<UIElement> Children { get; } = new List<UIElement>();

		public override void HandleInput(PixInputManager inputManager)
		{
			for (int i = 0; i < Children.Count; i++)
			{
				if (Children[i].Visible) Children[i].HandleInput(inputManager);
			}
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			for (int i = Children.Count - 1; i >= 0; i--)
			{
				var child = Children[i];
				if (child.Visible && child.Bounds.Contains(gesture.Position) && child.HandleGesture(gesture)) return true;
			}
			return false;
		}

		protected override void DrawContents()
		{
			for (int i = 0; i < Children.Count; i++)
			{
				Children[i].Draw();
			}
		}
	}
}

using System;

namespace PixelEngine
{
	/// <summary>
	/// Children one under the other from the top: heights add up, the widest child gives the width.
	/// Each child is placed horizontally by its HorizontalAlignment.
	/// </summary>
	public class VerticalStack : UIContainer
	{
		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			foreach (var child in Children)
			{
				float w, h;
				child.GetSize(out w, out h);
				width = Math.Max(width, w);
				height += h;
			}
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			var content = ContentLayout;
			float top = content.Offset.Y;
			foreach (var child in Children)
			{
				if (!child.Visible) continue;
				float w, h;
				child.GetSize(out w, out h);
				child.Layout(Align(child.HorizontalAlignment, content.Offset.X, content.Width, w), top, w, h);
				top += h;
			}
		}
	}
}

using System;

namespace PixelEngine
{
	/// <summary>
	/// Children side by side from the left: widths add up, the tallest child gives the height.
	/// Each child is placed vertically by its VerticalAlignment.
	/// </summary>
	public class HorizontalStack : UIContainer
	{
		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			foreach (var child in Children)
			{
				float w, h;
				child.GetSize(out w, out h);
				width += w;
				height = Math.Max(height, h);
			}
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			var content = ContentLayout;
			float left = content.Offset.X;
			foreach (var child in Children)
			{
				if (!child.Visible) continue;
				float w, h;
				child.GetSize(out w, out h);
				child.Layout(left, Align(child.VerticalAlignment, content.Offset.Y, content.Height, h), w, h);
				left += w;
			}
		}
	}
}

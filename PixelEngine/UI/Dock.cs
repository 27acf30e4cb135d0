using System;

namespace PixelEngine
{
	/// <summary>
	/// Children placed inside the dock's area by their own alignments; the dock wants the size of its largest child.
	/// </summary>
	public class Dock : UIContainer
	{
		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			foreach (var child in Children)
			{
				float w, h;
				child.GetSize(out w, out h);
				width = Math.Max(width, w);
				height = Math.Max(height, h);
			}
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			var content = ContentLayout;
			foreach (var child in Children)
			{
				if (child.Visible) LayoutAligned(child, content.Offset.X, content.Offset.Y, content.Width, content.Height);
			}
		}
	}
}

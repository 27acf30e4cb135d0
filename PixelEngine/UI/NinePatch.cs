using System;

namespace PixelEngine
{
	/// <summary>
	/// A frame image drawn stretched over the element's content area, with one Child inside it.
	/// The frame's border is half the image on each side (in screen pixels); the child sits inside
	/// the border, placed by its own alignments.
	/// </summary>
	public class NinePatch : UIElement
	{
		public NinePatch(PixImage image)
		{
			Image = image;
		}

		/// <summary>
		/// The flag's meaning is not known from the game's use (only a childless cursor passes false); it has no effect.
		/// </summary>
		public NinePatch(PixImage image, bool flag) : this(image)
		{
		}

		public PixImage Image { get; }
		public UIElement Child { get; set; }

		float BorderX { get { return Image.Width / 2; } }
		float BorderY { get { return Image.Height / 2; } }

		protected override void GetContentSize(out float width, out float height)
		{
			width = height = 0;
			if (Child != null) Child.GetSize(out width, out height);
			width += 2 * BorderX;
			height += 2 * BorderY;
		}

		public override void Layout(float x, float y, float width, float height)
		{
			base.Layout(x, y, width, height);
			if (Child == null || !Child.Visible) return;
			var content = ContentLayout;
			LayoutAligned(Child, content.Offset.X + BorderX, content.Offset.Y + BorderY, content.Width - 2 * BorderX, content.Height - 2 * BorderY);
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			if (Child != null && Child.Visible) Child.HandleInput(inputManager);
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			return Child != null && Child.Visible && Child.Bounds.Contains(gesture.Position) && Child.HandleGesture(gesture);
		}

		protected override void DrawContents()
		{
			var content = ContentLayout;
			UnityEngine.Graphics.DrawTexture(ToRect(content.Offset.X, content.Offset.Y, content.Width, content.Height),
				Image.Texture, new UnityEngine.Rect(0, 0, 1, 1), new UnityEngine.Color(1f, 1f, 1f));
			if (Child != null) Child.Draw();
		}
	}
}

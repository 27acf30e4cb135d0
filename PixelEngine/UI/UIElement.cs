using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	public enum EHorizontalAlignment { Left, Center, Right }

	public enum EVerticalAlignment { Top, Center, Bottom }

	/// <summary>
	/// Where an element's content sits on the screen: Offset is its top-left corner.
	/// </summary>
	public struct UILayout
	{
		public Vector2 Offset;
		public float Width;
		public float Height;
	}

	/// <summary>
	/// Base of the UI tree. An element wants its content size (or its explicit Width/Height)
	/// plus its padding on both sides; its Bounds include the padding, its ContentLayout does not.
	/// </summary>
	public class UIElement
	{
		protected float horizontalPadding;
		bool visible = true;

		public float Width { get; set; }
		public float Height { get; set; }
		public float HorizontalPadding { get { return horizontalPadding; } set { horizontalPadding = value; } }
		public float VerticalPadding { get; set; }
		public EHorizontalAlignment HorizontalAlignment { get; set; }
		public EVerticalAlignment VerticalAlignment { get; set; }
		public PixColor BackgroundColor { get; set; }
		public UILayout ContentLayout { get; private set; }
		public Rectangle Bounds { get; private set; }

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value) return;
				visible = value;
				VisibilityChanged();
			}
		}

		public virtual void VisibilityChanged()
		{
		}

		/// <summary>
		/// The size this element wants, padding included. Invisible elements take no room.
		/// </summary>
		public void GetSize(out float width, out float height)
		{
			width = height = 0;
			if (!Visible) return;
			GetContentSize(out width, out height);
			if (Width > 0) width = Width;
			if (Height > 0) height = Height;
			width += 2 * HorizontalPadding;
			height += 2 * VerticalPadding;
		}

		/// <summary>
		/// The size of what the element shows, without padding; used when Width/Height are 0.
		/// </summary>
		protected virtual void GetContentSize(out float width, out float height)
		{
			width = height = 0;
		}

		/// <summary>
		/// Gives the element its screen rectangle (padding included).
		/// </summary>
		public virtual void Layout(float x, float y, float width, float height)
		{
			Bounds = new Rectangle((int)x, (int)y, (int)width, (int)height);
			ContentLayout = new UILayout
			{
				Offset = new Vector2(x + HorizontalPadding, y + VerticalPadding),
				Width = width - 2 * HorizontalPadding,
				Height = height - 2 * VerticalPadding
			};
		}

		/// <summary>
		/// Places the content at layout.Offset; the content takes the explicit size if set, else the layout's size.
		/// </summary>
		public void SetLayout(UILayout layout)
		{
			Layout(layout.Offset.X - HorizontalPadding, layout.Offset.Y - VerticalPadding,
				(Width > 0 ? Width : layout.Width) + 2 * HorizontalPadding,
				(Height > 0 ? Height : layout.Height) + 2 * VerticalPadding);
		}

		public virtual void HandleInput(PixInputManager inputManager)
		{
		}

		public virtual bool HandleGesture(PixGesture gesture)
		{
			return false;
		}

		public void Draw()
		{
			if (!Visible) return;
			if (BackgroundColor.A > 0)
			{
				UnityEngine.Graphics.DrawTexture(ToRect(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height),
					PixGame.Instance.SingleWhitePixelImage.Texture, new UnityEngine.Rect(0, 0, 1, 1), ToUnityColor(BackgroundColor));
			}
			DrawContents();
		}

		protected virtual void DrawContents()
		{
		}

		internal static float Align(EHorizontalAlignment alignment, float start, float room, float size)
		{
			if (alignment == EHorizontalAlignment.Center) return start + (room - size) / 2;
			if (alignment == EHorizontalAlignment.Right) return start + room - size;
			return start;
		}

		internal static float Align(EVerticalAlignment alignment, float start, float room, float size)
		{
			if (alignment == EVerticalAlignment.Center) return start + (room - size) / 2;
			if (alignment == EVerticalAlignment.Bottom) return start + room - size;
			return start;
		}

		/// <summary>
		/// Lays a child out at its wanted size inside an area, placed by the child's own alignments.
		/// </summary>
		internal static void LayoutAligned(UIElement child, float x, float y, float width, float height)
		{
			float w, h;
			child.GetSize(out w, out h);
			child.Layout(Align(child.HorizontalAlignment, x, width, w), Align(child.VerticalAlignment, y, height, h), w, h);
		}

		internal static UnityEngine.Rect ToRect(float x, float y, float width, float height)
		{
			return new UnityEngine.Rect(x, y, width, height);
		}

		internal static UnityEngine.Color ToUnityColor(PixColor color)
		{
			return new UnityEngine.Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
		}
	}
}

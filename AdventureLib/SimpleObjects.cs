using System;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// An object the player can interact with (look at it, or whatever a subclass does).
	/// </summary>
	public class InteractableEntity : RoomObject
	{
		public InteractableEntity()
		{
		}

		public InteractableEntity(string imageName)
		{
			Image = PixGame.Instance.GetImage(imageName);
		}
	}

	/// <summary>
	/// A plain picture in a room.
	/// </summary>
	public class SimpleObject : RoomObject
	{
		public SimpleObject(string imageName)
		{
			Image = PixGame.Instance.GetImage(imageName);
		}
	}

	/// <summary>
	/// An object made of a start piece, numSegments middle pieces and an end piece side by side
	/// (images baseName + "Start", "Middle", "End"), standing on its bottom line.
	/// </summary>
	public class TiledObject : RoomObject
	{
		readonly PixImage start;
		readonly PixImage middle;
		readonly PixImage end;
		readonly int numSegments;

		public TiledObject(string baseName, int numSegments)
		{
			start = PixGame.Instance.GetImage(baseName + "Start");
			middle = PixGame.Instance.GetImage(baseName + "Middle");
			end = PixGame.Instance.GetImage(baseName + "End");
			this.numSegments = numSegments;
			DrawStart = true;
			DrawEnd = true;
			SetSize(start.Width + middle.Width * numSegments + end.Width,
				Math.Max(middle.Height, Math.Max(start.Height, end.Height)));
		}

		public bool DrawStart { get; set; }
		public bool DrawEnd { get; set; }

		public override void Draw()
		{
			if (Scene == null || InOtherZone)
				return;
			PixColor color = IsLit && Room != null ? Color * Room.LightColor : Color;
			float x = X;
			if (DrawStart)
				DrawPiece(start, x, color);
			x += start.Width;
			for (int i = 0; i < numSegments; i++)
			{
				DrawPiece(middle, x, color);
				x += middle.Width;
			}
			if (DrawEnd)
				DrawPiece(end, x, color);
		}

		void DrawPiece(PixImage image, float x, PixColor color)
		{
			Rectangle source = new Rectangle(0, 0, image.Width, image.Height);
			Scene.DrawImage(image, x, Y + Height - image.Height, Depth, ref source, color);
		}
	}
}

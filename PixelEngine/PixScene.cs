using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// The objects of the game world and the camera. World coordinates minus the camera position are screen
	/// coordinates. Larger Depth is further back and is drawn first.
	/// </summary>
	public class PixScene
	{
		public List<PixEntity> Objects { get; } = new List<PixEntity>();

		public float CameraX { get; set; }
		public float CameraY { get; set; }

		/// <summary>
		/// Camera speed in pixels per second along x.
		/// </summary>
		public float CameraDX { get; set; }

		/// <summary>
		/// Adds the entity (once) and calls its AddedToGame. The flag is accepted for callers that pass it.
		/// </summary>
		public void AddObject(PixEntity entity, bool flag = false)
		{
			if (Objects.Contains(entity))
				return;
			Objects.Add(entity);
			entity.Scene = this;
			entity.AddedToGame();
		}

		public void RemoveObject(PixEntity entity)
		{
			if (Objects.Remove(entity))
				entity.RemovedFromGame();
		}

		public void RemoveAllObjectsExcept(PixEntity entity)
		{
			foreach (PixEntity e in Objects.ToArray())
			{
				if (e != entity)
					RemoveObject(e);
			}
		}

		public bool Contains(PixEntity entity)
		{
			return Objects.Contains(entity);
		}

		/// <summary>
		/// Removes every object and puts the camera back at 0, still.
		/// </summary>
		public void Clear()
		{
			RemoveAllObjectsExcept(null);
			CameraX = CameraY = CameraDX = 0;
		}

		/// <summary>
		/// The first other object whose type, or one of its base types, is named typeName and whose bounding box
		/// overlaps the entity's; null if none.
		/// </summary>
		public PixEntity CheckCollision(PixEntity entity, string typeName)
		{
			foreach (PixEntity other in Objects)
			{
				if (other != entity && IsOfType(other, typeName) && PixelCollision.CheckCollision(entity, other))
					return other;
			}
			return null;
		}

		public void Update(float secondsElapsed)
		{
			foreach (PixEntity entity in Objects.ToArray())
			{
				if (Objects.Contains(entity))
					entity.Update(secondsElapsed);
			}
			CameraX += CameraDX * secondsElapsed;
		}

		public void Draw()
		{
			foreach (PixEntity entity in Objects.OrderByDescending(e => e.Depth).ToArray())
			{
				entity.Draw();
			}
		}

		/// <summary>
		/// Draws the source part (texture pixels) of the image at its own size.
		/// </summary>
		public void DrawImage(PixImage image, float x, float y, float depth, ref Rectangle sourceRectangle)
		{
			DrawImage(image, x, y, depth, ref sourceRectangle, PixColor.White);
		}

		public void DrawImage(PixImage image, float x, float y, float depth, ref Rectangle sourceRectangle, PixColor color)
		{
			Rectangle r = sourceRectangle;
			DrawTexture(image, x, y, r.X, r.Y, r.Width, r.Height, color, 1, false);
		}

		/// <summary>
		/// Draws the whole image at the given scale (screen pixels per texture pixel).
		/// </summary>
		public void DrawImage(PixImage image, float x, float y, float depth, PixColor color, float scale)
		{
			DrawTexture(image, x, y, 0, 0, image.Width, image.Height, color, scale, false);
		}

		/// <summary>
		/// Draws a part of the image (in texture pixels) through Unity at world coordinates x, y.
		/// Unity's source rectangle is in texture fractions measured from the bottom; a negative width mirrors.
		/// </summary>
		internal void DrawTexture(PixImage image, float x, float y, float srcX, float srcY, float srcWidth, float srcHeight,
			PixColor color, float scale, bool mirrored)
		{
			if (image == null)
				return;
			float screenX = x - CameraX;
			float screenY = y - CameraY;
			float w = image.Width, h = image.Height;
			UnityEngine.Rect source = mirrored
				? new UnityEngine.Rect((srcX + srcWidth) / w, 1f - (srcY + srcHeight) / h, -srcWidth / w, srcHeight / h)
				: new UnityEngine.Rect(srcX / w, 1f - (srcY + srcHeight) / h, srcWidth / w, srcHeight / h);
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(screenX, screenY, srcWidth * scale, srcHeight * scale),
				image.Texture, source, color.ToUnityColor());
		}

		static bool IsOfType(PixEntity entity, string typeName)
		{
			for (Type type = entity.GetType(); type != null; type = type.BaseType)
			{
				if (type.Name == typeName)
					return true;
			}
			return false;
		}
	}
}

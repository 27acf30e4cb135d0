using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// An object of the scene. Coordinates are world pixels. Its size is, in this order: the size given to SetSize,
	/// the size of SrcRectangle, or the current animation frame / Image in texture pixels times Scale.
	/// Images from GetImage are already at screen size, so Scale starts at 1.
	/// </summary>
	public class PixEntity
	{
		PixAnimation animation;
		bool hasSize;
		float width, height;
		double secondsAlive;

		public PixEntity()
		{
			Scale = 1;
			Color = PixColor.White;
		}

		protected static int PixelScale { get { return PixGame.PixelScale; } }

		public float X { get; set; }
		public float Y { get; set; }
		public float DX { get; set; }
		public float DY { get; set; }
		public float Depth { get; set; }
		public float Scale { get; set; }
		public PixColor Color { get; set; }
		public PixImage Image { get; set; }
		public Rectangle SrcRectangle { get; set; }
		public PixScene Scene { get; internal set; }

		/// <summary>
		/// The animation drawn instead of Image; setting one also makes its sprite sheet the Image.
		/// </summary>
		public virtual PixAnimation Animation
		{
			get { return animation; }
			set
			{
				animation = value;
				if (value != null)
					Image = value.SpriteSheetImage;
			}
		}

		public float Width
		{
			get
			{
				if (hasSize) return width;
				if (!SrcRectangle.IsEmpty) return SrcRectangle.Width;
				if (Animation != null) return Animation.CurrentFrameRectangle.Width * Scale;
				return Image != null ? Image.Width * Scale : 0;
			}
		}

		public float Height
		{
			get
			{
				if (hasSize) return height;
				if (!SrcRectangle.IsEmpty) return SrcRectangle.Height;
				if (Animation != null) return Animation.CurrentFrameRectangle.Height * Scale;
				return Image != null ? Image.Height * Scale : 0;
			}
		}

		public float MidX
		{
			get { return X + Width / 2; }
			set { X = value - Width / 2; }
		}

		public float MidY
		{
			get { return Y + Height / 2; }
			set { Y = value - Height / 2; }
		}

		public Vector2 MidPoint
		{
			get { return new Vector2(MidX, MidY); }
			set { MidX = value.X; MidY = value.Y; }
		}

		public virtual Rectangle BoundingBox
		{
			get { return new Rectangle((int)X, (int)Y, (int)Width, (int)Height); }
		}

		/// <summary>
		/// Fixes the size instead of taking it from the image.
		/// </summary>
		protected void SetSize(float width, float height)
		{
			this.width = width;
			this.height = height;
			hasSize = true;
		}

		/// <summary>
		/// Moves by DX, DY per second, advances the animation, then runs Update(GameTime).
		/// </summary>
		public virtual void Update(float secondsElapsed)
		{
			X += DX * secondsElapsed;
			Y += DY * secondsElapsed;
			if (Animation != null)
				Animation.Update(secondsElapsed);

			secondsAlive += secondsElapsed;
			Update(new GameTime(TimeSpan.FromSeconds(secondsAlive), TimeSpan.FromSeconds(secondsElapsed)));
		}

		public virtual void Update(GameTime gameTime)
		{
		}

		/// <summary>
		/// Draws the animation frame, or the Image (the SrcRectangle part of it if one is set).
		/// </summary>
		public virtual void Draw()
		{
			if (Scene == null)
				return;

			PixImage image = Animation != null ? Animation.SpriteSheetImage : Image;
			if (image == null)
				return;

			if (!SrcRectangle.IsEmpty)
			{
				Rectangle r = SrcRectangle;
				Scene.DrawTexture(image, X, Y, r.X / Scale, r.Y / Scale, r.Width / Scale, r.Height / Scale, Color, Scale, false);
			}
			else if (Animation != null)
			{
				Rectangle r = Animation.CurrentFrameRectangle;
				Scene.DrawTexture(image, X, Y, r.X, r.Y, r.Width, r.Height, Color, Scale, Animation.Mirrored);
			}
			else
			{
				Scene.DrawTexture(image, X, Y, 0, 0, image.Width, image.Height, Color, Scale, false);
			}
		}

		public virtual void AddedToGame()
		{
		}

		public virtual void RemovedFromGame()
		{
		}

		/// <summary>
		/// Collisions in this engine are tested on bounding boxes (see PixelCollision), which already follow the
		/// animation frame, so there is no pixel mask to build.
		/// </summary>
		public void GenerateCollisionMaskFromAnimation()
		{
		}
	}
}

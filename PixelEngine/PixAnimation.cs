using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// Named frame sequences over a sprite sheet. Frames are numbered row by row; a frame number beyond the sheet
	/// wraps around. The first sequence added is the current one until another is played.
	/// </summary>
	public class PixAnimation
	{
		readonly Dictionary<string, PixAnimationSequence> sequences = new Dictionary<string, PixAnimationSequence>();
		readonly int frameWidth;
		readonly int frameHeight;
		float frameSeconds;

		public PixAnimation(string imageName)
			: this(PixGame.Instance.GetImage(imageName))
		{
		}

		/// <summary>
		/// Square frames as tall as the image (one frame if the image is narrower than that).
		/// </summary>
		public PixAnimation(PixImage image)
			: this(image, image.SpriteWidth, image.SpriteHeight)
		{
		}

		public PixAnimation(PixImage image, int frameWidth, int frameHeight)
		{
			SpriteSheetImage = image;
			this.frameWidth = frameWidth;
			this.frameHeight = frameHeight;
		}

		public PixImage SpriteSheetImage { get; set; }
		public PixAnimationSequence CurrentSequence { get; private set; }

		/// <summary>
		/// Index into CurrentSequence.Frames.
		/// </summary>
		public int CurrentFrame { get; private set; }

		/// <summary>
		/// framesPerSecond 0 keeps the first frame still. frameCallback is called each time a new frame is shown.
		/// </summary>
		public void AddSequence(string name, int[] frames, float framesPerSecond = 0, bool loop = false, Action frameCallback = null)
		{
			Add(new PixAnimationSequence(name, frames, framesPerSecond, loop, frameCallback, false));
		}

		/// <summary>
		/// Adds a copy of another sequence that is drawn flipped left to right.
		/// </summary>
		public void AddMirroredSequence(string name, string sourceSequenceName)
		{
			PixAnimationSequence source = sequences[sourceSequenceName];
			Add(new PixAnimationSequence(name, source.Frames, source.FramesPerSecond, source.Loop, source.FrameCallback, !source.Mirrored));
		}

		/// <summary>
		/// Plays a sequence from its first frame; the sequence already playing goes on undisturbed.
		/// </summary>
		public void PlaySequence(string name)
		{
			PlaySequence(name, 0, false);
		}

		public void PlaySequence(string name, int startFrame, bool restart)
		{
			if (!restart && CurrentSequence != null && CurrentSequence.Name == name)
				return;

			CurrentSequence = sequences[name];
			CurrentFrame = PixUtil.Mod(startFrame, CurrentSequence.Frames.Length);
			frameSeconds = 0;
			CurrentSequence.FrameCallback?.Invoke();
		}

		public void RandomizeFrame()
		{
			if (CurrentSequence != null)
				CurrentFrame = PixGameBase.Random.Next(CurrentSequence.Frames.Length);
		}

		/// <summary>
		/// The rectangle of the first frame of the named sequence.
		/// </summary>
		public Rectangle GetFrameRectangle(string sequenceName)
		{
			return GetFrameRectangle(SpriteSheetImage, frameWidth, frameHeight, sequences[sequenceName].Frames[0]);
		}

		public static Rectangle GetFrameRectangle(PixImage image, int spriteWidth, int spriteHeight, int frame)
		{
			int columns = Math.Max(1, image.Width / spriteWidth);
			int rows = Math.Max(1, image.Height / spriteHeight);
			int index = PixUtil.Mod(frame, columns * rows);
			return new Rectangle(index % columns * spriteWidth, index / columns * spriteHeight, spriteWidth, spriteHeight);
		}

		public void Update(float secondsElapsed)
		{
			PixAnimationSequence sequence = CurrentSequence;
			if (sequence == null || sequence.FramesPerSecond <= 0 || sequence.Frames.Length < 2)
				return;

			frameSeconds += secondsElapsed;
			float secondsPerFrame = 1f / sequence.FramesPerSecond;
			while (frameSeconds >= secondsPerFrame)
			{
				frameSeconds -= secondsPerFrame;
				if (CurrentFrame + 1 < sequence.Frames.Length)
				{
					CurrentFrame++;
				}
				else if (sequence.Loop)
				{
					CurrentFrame = 0;
				}
				else
				{
					frameSeconds = 0;
					return;
				}
				sequence.FrameCallback?.Invoke();
			}
		}

		/// <summary>
		/// The sheet rectangle of the frame being shown.
		/// </summary>
		internal Rectangle CurrentFrameRectangle
		{
			get
			{
				int frame = CurrentSequence != null ? CurrentSequence.Frames[CurrentFrame] : 0;
				return GetFrameRectangle(SpriteSheetImage, frameWidth, frameHeight, frame);
			}
		}

		internal bool Mirrored
		{
			get { return CurrentSequence != null && CurrentSequence.Mirrored; }
		}

		void Add(PixAnimationSequence sequence)
		{
			sequences[sequence.Name] = sequence;
			if (CurrentSequence == null)
			{
				CurrentSequence = sequence;
				CurrentFrame = 0;
			}
		}
	}

	public class PixAnimationSequence
	{
		internal PixAnimationSequence(string name, int[] frames, float framesPerSecond, bool loop, Action frameCallback, bool mirrored)
		{
			Name = name;
			Frames = frames;
			FramesPerSecond = framesPerSecond;
			Loop = loop;
			FrameCallback = frameCallback;
			Mirrored = mirrored;
		}

		public string Name { get; }
		public int[] Frames { get; }

		internal float FramesPerSecond { get; }
		internal bool Loop { get; }
		internal Action FrameCallback { get; }
		internal bool Mirrored { get; }
	}
}

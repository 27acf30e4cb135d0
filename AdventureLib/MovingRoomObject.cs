using System;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// A room object that moves by DX, DY and falls with Gravity (pixels per second squared) until it stands on
	/// its floor (the room's FloorMid). Gravity 0: it does not fall.
	/// </summary>
	public class MovingRoomObject : RoomObject
	{
		/// <summary>
		/// Share of DX lost per second by AddForces.
		/// </summary>
		protected float xFriction;

		public MovingRoomObject()
		{
			Gravity = 100 * PixGame.PixelScale;
		}

		public float Gravity { get; set; }

		internal virtual bool Falls
		{
			get { return Gravity != 0 && Room != null; }
		}

		/// <summary>
		/// The line the object falls onto.
		/// </summary>
		internal virtual float FloorY
		{
			get { return Room.FloorMid; }
		}

		public override void Update(float secondsElapsed)
		{
			bool falling = Falls && (Y + Height < FloorY || DY < 0);
			float bottom = Y + Height;
			if (falling)
				DY += Gravity * secondsElapsed;

			base.Update(secondsElapsed);

			if (falling && DY > 0 && bottom <= FloorY && Y + Height >= FloorY)
			{
				Y = FloorY - Height;
				DY = 0;
				Landed();
				DX = 0;
			}
		}

		/// <summary>
		/// Called when a fall ends on the floor.
		/// </summary>
		internal virtual void Landed()
		{
		}

		/// <summary>
		/// Slows the horizontal motion by xFriction per second, scaled by factor.
		/// </summary>
		public void AddForces(GameTime gameTime, float factor)
		{
			float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
			DX -= DX * Math.Min(1, xFriction * factor * seconds);
		}

		public void AddMomentum(Vector2 momentum)
		{
			DX += momentum.X;
			DY += momentum.Y;
		}

		/// <summary>
		/// Called after the object was moved by hand: it stops, and falls from there if above its floor.
		/// </summary>
		public void AfterMove()
		{
			DX = 0;
			DY = 0;
		}

		/// <summary>
		/// Called when the object is put into a room: it starts at rest.
		/// </summary>
		public virtual void Initialize()
		{
			DX = 0;
			DY = 0;
		}
	}

	/// <summary>
	/// A room object that can say things: the text shows above it for some seconds, then a callback runs.
	/// </summary>
	public class Speaker : MovingRoomObject
	{
		Speech speech;
		float speechWidth;
		float speechHeight;
		float speechSeconds;
		Action speechFinished;

		public bool Speaking
		{
			get { return speechSeconds > 0; }
		}

		/// <summary>
		/// Shows the text for the given seconds (0: about 1 second plus 0.05 per character), then calls onFinished.
		/// A new text replaces the one being said, and its callback.
		/// </summary>
		public void SayText(string text, float seconds = 0, Action onFinished = null)
		{
			RemoveSpeech();
			if (seconds <= 0)
				seconds = 1 + 0.05f * (text == null ? 0 : text.Length);
			speechSeconds = seconds;
			speechFinished = onFinished;

			if (!string.IsNullOrEmpty(text))
			{
				new TextBlock(text).GetSize(out speechWidth, out speechHeight);
				speech = new Speech(text, this);
				PlaceSpeech();
				PixGame.Instance.Scene.AddObject(speech);
			}

			AdventureGameState state = AdventureGameState.Instance;
			if (!state.speakers.Contains(this))
				state.speakers.Add(this);
			state.TextWasSaid(this, text);
		}

		/// <summary>
		/// The flag's meaning is not known from the game's one use; the text is said as by the other form.
		/// </summary>
		public void SayText(string text, float seconds, bool flag, Action onFinished)
		{
			SayText(text, seconds, onFinished);
		}

		/// <summary>
		/// Counts the text's time down (run by AdventureGameState, also for speakers out of the scene).
		/// </summary>
		internal void UpdateSpeech(float secondsElapsed)
		{
			speechSeconds -= secondsElapsed;
			if (speechSeconds > 0)
			{
				if (speech != null)
					PlaceSpeech();
				return;
			}

			speechSeconds = 0;
			RemoveSpeech();
			AdventureGameState.Instance.speakers.Remove(this);
			Action finished = speechFinished;
			speechFinished = null;
			if (finished != null)
				finished();
		}

		/// <summary>
		/// Above the speaker, centred, kept on the screen.
		/// </summary>
		void PlaceSpeech()
		{
			PixScene scene = PixGame.Instance.Scene;
			float x = MidX - speechWidth / 2;
			x = Math.Max(scene.CameraX, Math.Min(x, scene.CameraX + PixGame.Instance.ScreenWidth - speechWidth));
			speech.X = x;
			speech.Y = Y - speechHeight - 2 * PixGame.PixelScale;
		}

		/// <summary>
		/// The text being said, drawn only in its speaker's zone.
		/// </summary>
		class Speech : PixText
		{
			readonly RoomObject speaker;

			public Speech(string text, RoomObject speaker)
				: base(text)
			{
				this.speaker = speaker;
			}

			public override void Draw()
			{
				if (!speaker.InOtherZone)
					base.Draw();
			}
		}

		void RemoveSpeech()
		{
			if (speech != null)
			{
				PixGame.Instance.Scene.RemoveObject(speech);
				speech = null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// The game: a screen of ScreenWidth x ScreenHeight pixels, named game states of which one runs, the scene,
	/// the user interface, images, sounds and music. One art pixel is PixelScale screen pixels (a screen is 80 art
	/// pixels high).
	/// </summary>
	public class PixGame : PixGameBase
	{
		readonly Dictionary<string, PixGameState> gameStates = new Dictionary<string, PixGameState>();
		readonly Dictionary<string, PixImage> images = new Dictionary<string, PixImage>();
		PixGameState nextGameState;
		PixImage singleWhitePixelImage;

		// Background music: the source playing, and a change under way (fade out the old one, then fade in the new one).
		UnityEngine.AudioSource music;
		bool musicChanging;
		string nextMusic;
		float fadeOutSeconds, fadeOutLeft, fadeInSeconds, fadeInLeft;

		public PixGame(int width, int height)
		{
			Instance = this;
			ScreenWidth = width;
			ScreenHeight = height;
			// With 80 art pixels of height, a 720-pixel screen gives a scale of 9 and 600 gives 7.
			// The scale never drops below 1.
			PixelScale = Math.Max(1, height / 80);
			InputManager = new PixInputManager();
			Scene = new PixScene();
			UserInterface = new PixUserInterface();
			TitleSafeArea = new Rectangle(0, 0, width, height);
		}

		public static int PixelScale { get; private set; } = 1;

		public int ScreenWidth { get; }
		public int ScreenHeight { get; }
		public Rectangle TitleSafeArea { get; }
		public float SecondsElapsed { get; private set; }
		public bool IsTrialMode { get; internal set; }
		public bool IsPaused { get; private set; }
		public PixColor BackgroundColor { get; set; }
		public PixScene Scene { get; }
		public PixUserInterface UserInterface { get; }
		public PixGameState CurrentGameState { get; private set; }

		public float CameraDX
		{
			get { return Scene.CameraDX; }
			set { Scene.CameraDX = value; }
		}

		public PixImage SingleWhitePixelImage
		{
			get
			{
				// Created on first use, then reused.
				if (singleWhitePixelImage == null)
				{
					singleWhitePixelImage = new PixImage(new UnityEngine.Texture2D(1, 1) { name = "SingleWhitePixel" });
					singleWhitePixelImage.SetData(new[] { PixColor.White });
				}
				return singleWhitePixelImage;
			}
		}

		public void AddGameState(string name, PixGameState state)
		{
			gameStates[name] = state;
		}

		/// <summary>
		/// The switch happens at the start of the next Update.
		/// </summary>
		public void SetGameState(string name)
		{
			// An unregistered name throws KeyNotFoundException.
			nextGameState = gameStates[name];
		}

		public void PauseGame()
		{
			IsPaused = true;
		}

		public void ResumeGame()
		{
			IsPaused = false;
		}

		public virtual void Update(float secondsElapsed)
		{
			SecondsElapsed = secondsElapsed;
			InputManager.Update();

			// The switch comes before anything else in the update: the old state stops, the scene
			// is cleared, then the new state starts.
			if (nextGameState != null)
			{
				PixGameState state = nextGameState;
				nextGameState = null;
				if (CurrentGameState != null)
					CurrentGameState.Stop();
				Scene.Clear();
				CurrentGameState = state;
				state.Start();
			}

			// Music keeps fading while the game is paused.
			UpdateMusic(secondsElapsed);

			// Popups take the input first (and clear it while they are open).
			UserInterface.Update(InputManager);

			// Pausing only halts the game state; input, music and popups keep updating.
			if (!IsPaused && CurrentGameState != null)
				CurrentGameState.Update(secondsElapsed);
		}

		public virtual void Draw()
		{
			if (CurrentGameState != null)
				CurrentGameState.Draw();
			UserInterface.Draw();
		}

		/// <summary>
		/// The image of that name from Unity's resources, loaded once.
		/// </summary>
		public PixImage GetImage(string name)
		{
			PixImage image;
			if (!images.TryGetValue(name, out image))
			{
				// Loaded once at PixelScale and cached by name, so later calls return the same
				// image.
				image = PixImage.Scaled(name, UnityEngine.Resources.Load<UnityEngine.Texture2D>(name), PixelScale);
				images[name] = image;
			}
			return image;
		}

		public void PlaySound(string name, float volume = 1f)
		{
			StartSound(name, false).SetVolume(volume);
		}

		public PixSoundInstance StartSound(string name, bool loop)
		{
			UnityEngine.AudioSource source = new UnityEngine.AudioSource
			{
				clip = UnityEngine.Resources.Load<UnityEngine.AudioClip>(name),
				loop = loop
			};
			source.Play();
			return new PixSoundInstance(source);
		}

		/// <summary>
		/// Fades the current music out, then starts the named music (null: none) fading in, looping.
		/// Asking for the music that is already playing changes nothing.
		/// </summary>
		public void PlayBackgroundMusic(string name, float fadeOutSeconds = 0, float fadeInSeconds = 0)
		{
			// A request is only ignored when no change is under way. A request during a fade
			// restarts the change toward the new name.
			if (!musicChanging && music != null && music.isPlaying && music.clip.name == name)
				return;

			musicChanging = true;
			nextMusic = name;
			this.fadeOutSeconds = fadeOutLeft = fadeOutSeconds;
			this.fadeInSeconds = fadeInSeconds;
			// With no fade-out, or no music playing, the switch happens right here.
			UpdateMusic(0);
		}

		void UpdateMusic(float secondsElapsed)
		{
			if (musicChanging)
			{
				fadeOutLeft -= secondsElapsed;
				if (music != null && fadeOutLeft > 0)
				{
					// Volume falls linearly, so a 2 s fade-out with 0.5 s left plays at 0.25.
					music.volume = fadeOutLeft / fadeOutSeconds;
					return;
				}

				if (music != null)
					music.Stop();
				music = null;
				musicChanging = false;
				if (nextMusic != null)
				{
					music = new UnityEngine.AudioSource { clip = UnityEngine.Resources.Load<UnityEngine.AudioClip>(nextMusic), loop = true };
					music.Play();
				}
				fadeInLeft = fadeInSeconds;
				// This frame's time was spent on the fade-out, so the fade-in starts from its full
				// length.
				secondsElapsed = 0;
			}

			if (music != null)
			{
				fadeInLeft -= secondsElapsed;
				// A fadeInSeconds of zero plays at full volume at once, because fadeInLeft is not
				// above zero and no division happens.
				music.volume = fadeInLeft > 0 ? 1f - fadeInLeft / fadeInSeconds : 1f;
			}
		}
	}
}

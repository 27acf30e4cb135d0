/*
 * Models a TV that loops a flickering animation and cycles randomly through five sound clips, each
 * paired with comment lines. AddedToGame starts the animation and the first clip. Update counts
 * down the clip's play time, picks a different clip when it runs out, and then applies the
 * entity's Volume. RemovedFromGame stops the sound, and LightLevel lets other code read the
 * brightness of the current frame.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	/// <summary>
	/// Describes one TV clip: its length in seconds, how many times it repeats (a fixed base plus a
	/// random extra), and the lines that may be said about it.
	/// </summary>
	public class TVSound {
		public string SoundName { get; set; }
		public float Length { get; set; }
		public int PlayIterationsBase { get; set; }
		public int PlayIterationsRandom { get; set; }
		public RandomBucket<string> CommentBucket { get; set; }
	}


	public class TV : InteractableEntity {

		private RandomBucket<TVSound> soundBucket;
		private PixSoundInstance tvSoundInstance;

		public static TV Instance { get; private set; }
		public TVSound TVSound { get; private set; }
		public float SoundPlaySeconds { get; private set; }

		/// <summary>
		/// Maps the current animation frame to a brightness: frame 1 gives 0.5, frame 2 gives 1.0,
		/// and any other frame, such as 0 in the Off sequence, gives 0.
		/// </summary>
		public float LightLevel {
			get {
				int frame = Animation.CurrentSequence.Frames[Animation.CurrentFrame];

				if (frame == 1)
					return 0.5f;
				else if (frame == 2)
					return 1.0f;
				else
					return 0;
			}
		}


		public TV() {
			soundBucket = new RandomBucket<TVSound>()
				.Add(new TVSound() {
					SoundName = "TVPhoneRinging",
					Length = 5.383f,
					PlayIterationsBase = 3,
					PlayIterationsRandom = 2,
					CommentBucket = new RandomBucket<string>()
						.Add("Don't answer the phone!")
						.Add("It's a trap!")
						.Add("Oh, no!")
						.Add("I can't watch!")
				}, eventPass: 2)
				.Add(new TVSound() {
					SoundName = "TVRunBreathe",
					Length = 7.0f,
					PlayIterationsBase = 3,
					PlayIterationsRandom = 2,
					CommentBucket = new RandomBucket<string>()
						.Add("Run faster!")
						.Add("Don't split up!")
						.Add("Oh, no!")
						.Add("I can't watch!")
				}, eventPass: 2)
				.Add(new TVSound() {
					SoundName = "TVTension",
					Length = 5.4f,
					PlayIterationsBase = 2,
					PlayIterationsRandom = 2,
					CommentBucket = new RandomBucket<string>()
						.Add("No!")
						.Add("He's right behind you!")
						.Add("Don't do that!")
						.Add("I can't watch!")
				}, eventPass: 2)
				.Add(new TVSound() {
					SoundName = "TVNews",
					Length = 11.272f,
					PlayIterationsBase = 1,
					PlayIterationsRandom = 0,
					CommentBucket = new RandomBucket<string>()
						.Add("They always pause\nduring a good part!")
						.Add("Breaking news: \nI want to watch TV!")
				})
				.Add(new TVSound() {
					SoundName = "TVAd",
					Length = 9.56f,
					PlayIterationsBase = 1,
					PlayIterationsRandom = 0,
					CommentBucket = new RandomBucket<string>()
						.Add("Stupid commericials!")
						.Add("They always pause\nduring a good part!")
				});

			// The static Instance always points at the most recently constructed TV.
			Instance = this;
			Animation = new PixAnimation(PixGame.Instance.GetImage("TV"));
			Animation.AddSequence("Play", new int[] { 0, 2, 1, 2, 1, 2, 0, 1, 2, 2, 1, 0, 0, 2, 2, 2, 1, 0, 0, 1, 1 }, 3, true);
			Animation.AddSequence("Off", new int[] { 0 }, 0, false);

			Name = "TV";
			LookAtString = "Mom's watching\n\"Huey's House of Horrors\".";
			VolumeDecayFactor = 10;
		}


		public override void AddedToGame() {
			base.AddedToGame();

			Animation.PlaySequence("Play");
			PlayNewSound();
		}


		public override void RemovedFromGame() {
			base.RemovedFromGame();

			if (tvSoundInstance != null) {
				tvSoundInstance.Stop();
				tvSoundInstance = null;
			}
		}


		public void PlayNewSound() {
			string lastSoundName = null;
			if (TVSound != null) { lastSoundName = TVSound.SoundName; }
			if (tvSoundInstance != null) {
				tvSoundInstance.Stop();
				tvSoundInstance = null;
			}

			// Redrawing until the name differs keeps the same clip from playing twice in a row.
			do {
				TVSound = soundBucket.Choose();
			} while (TVSound.SoundName == lastSoundName);
			tvSoundInstance = PixGame.Instance.StartSound(TVSound.SoundName, true);
			// The new clip starts muted, and Update then replaces this with the entity's Volume.
			tvSoundInstance.SetVolume(0);
			// Play time is the clip length times its repeat count; for example, TVTension with a
			// random extra of 1 runs 5.4 × 3 = 16.2 seconds before another clip is chosen.
			SoundPlaySeconds = TVSound.Length * (TVSound.PlayIterationsBase + PixGame.Random.Next(TVSound.PlayIterationsRandom));
		}


		public override void Update(float secondsElapsed) {
			base.Update(secondsElapsed);
			SoundPlaySeconds -= secondsElapsed;

			if (SoundPlaySeconds < 0) {
				PlayNewSound();
			}

			// Set the volume last in case it got changed above.
			if (tvSoundInstance != null) {
				tvSoundInstance.SetVolume(Volume);
			}
		}
	}
}

// Plain stand-in for Unity's audio API that the game calls. It makes no sound: a source only remembers its
// clip, loop and volume settings and whether it was told to play.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Object
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}

namespace PixelEngine
{
	/// <summary>
	/// A sound that was started and can be stopped or made louder or quieter while it plays.
	/// </summary>
	public class PixSoundInstance
	{
		readonly UnityEngine.AudioSource source;

		internal PixSoundInstance(UnityEngine.AudioSource source)
		{
			this.source = source;
		}

		public void Stop()
		{
			source.Stop();
		}

		public void SetVolume(float volume)
		{
			source.volume = volume;
		}
	}
}

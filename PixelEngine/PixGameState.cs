namespace PixelEngine
{
	/// <summary>
	/// One state of the game (e.g. playing); PixGame runs the current one.
	/// </summary>
	public class PixGameState
	{
		public virtual void Start()
		{
		}

		public virtual void Stop()
		{
		}

		public virtual void Update(float secondsElapsed)
		{
		}

		public virtual void Draw()
		{
		}
	}
}

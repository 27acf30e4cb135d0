using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The family cat. She meows now and then while the player is in her room.
	/// </summary>
	public class Snowball : Speaker
	{
		public static Snowball Instance { get; private set; }

		float meowSeconds = 5;

		public Snowball()
		{
			Instance = this;
			Name = "Snowball";
			Image = PixGame.Instance.GetImage("Snowball");
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			// The timer runs even when the player is elsewhere. On expiry it restarts with a
			// random wait, and she only speaks if the player shares her room.
			meowSeconds -= secondsElapsed;
			if (meowSeconds <= 0)
			{
				meowSeconds = 8 + PixGame.Random.Next() * 8;
				if (InGame.Instance.Player.Room == Room)
				{
					SayText(PixGame.Random.Next() < 0.2f ? "Purrr..." : "Meow!");
				}
			}
		}
	}
}

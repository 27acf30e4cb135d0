namespace PixelEngine
{
	/// <summary>
	/// Services shared by the whole game.
	/// </summary>
	public class PixGameBase
	{
		public static PixGame Instance { get; protected set; }
		public static PixRandom Random { get; } = new PixRandom();
		public static PixInputManager InputManager { get; protected set; }

		/// <summary>
		/// The device takes touches (here a mouse click is a touch).
		/// </summary>
		public static bool SupportsTouch { get { return UnityEngine.Input.touchSupported; } }

		/// <summary>
		/// The device has no keys or buttons besides touch; not so here.
		/// </summary>
		public static bool IsTouchOnly { get { return false; } }

		public static string WebsiteURL { get; set; }
	}
}

namespace PixelEngine
{
	/// <summary>
	/// The drawn part of an actor: its height, the y of its origin and its draw depth.
	/// </summary>
	public class PixSprite
	{
		public float YOrigin { get; set; }
		public float Height { get; set; }
		public float Depth { get; set; }
	}
}

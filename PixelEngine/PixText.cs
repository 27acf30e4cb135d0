namespace PixelEngine
{
	/// <summary>
	/// Text in the scene, drawn at X, Y in world coordinates, or in screen coordinates if DrawAbsolute.
	/// </summary>
	public class PixText : PixEntity
	{
		readonly string text;

		public PixText(string text)
		{
			this.text = text;
		}

		public bool DrawAbsolute { get; set; }

		public override void Draw()
		{
			float x = DrawAbsolute || Scene == null ? X : X - Scene.CameraX;
			float y = DrawAbsolute || Scene == null ? Y : Y - Scene.CameraY;
			TextBlock.DrawText(text, x, y);
		}
	}
}

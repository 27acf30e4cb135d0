namespace PixelEngine
{
	public static class PixelCollision
	{
		/// <summary>
		/// True if the bounding boxes of the two entities overlap.
		/// </summary>
		public static bool CheckCollision(PixEntity a, PixEntity b)
		{
			return a.BoundingBox.Intersects(b.BoundingBox);
		}
	}
}

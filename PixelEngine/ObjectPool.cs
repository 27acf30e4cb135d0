using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// Hands out released objects again before making new ones; keeps at most capacity released objects.
	/// </summary>
	public class ObjectPool<T> where T : new()
	{
		readonly int capacity;
		readonly Stack<T> released;

		public ObjectPool(int capacity)
		{
			this.capacity = capacity;
			released = new Stack<T>(capacity);
		}

		public T ObtainObject()
		{
			return released.Count > 0 ? released.Pop() : new T();
		}

		public void ReleaseObject(T obj)
		{
			if (released.Count < capacity && !released.Contains(obj))
				released.Push(obj);
		}
	}
}

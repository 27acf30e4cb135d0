using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// Chooses one of its items at random, each in proportion to its weight.
	/// </summary>
	public class RandomBucket<T>
	{
		readonly PixRandom random;
		readonly List<Entry> entries = new List<Entry>();
		float totalWeight;

		public RandomBucket()
			: this(PixGameBase.Random)
		{
		}

		public RandomBucket(PixRandom random)
		{
			this.random = random;
		}

		/// <summary>
		/// Adds an item and returns this bucket. eventPass is kept with the item.
		/// </summary>
		public RandomBucket<T> Add(T item, float weight = 1f, int eventPass = 0)
		{
			entries.Add(new Entry { Item = item, Weight = weight, EventPass = eventPass });
			totalWeight += weight;
			return this;
		}

		public T Choose()
		{
			float pick = random.Next() * totalWeight;
			foreach (Entry entry in entries)
			{
				if (pick < entry.Weight)
					return entry.Item;
				pick -= entry.Weight;
			}
			return entries.Count > 0 ? entries[entries.Count - 1].Item : default(T);
		}

		class Entry
		{
			public T Item;
			public float Weight;
			public int EventPass;
		}
	}
}

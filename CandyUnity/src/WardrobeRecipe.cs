using System.Collections.Generic;
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// A possible recipe that can be made by combining items.
	/// </summary>
	public partial class WardrobeRecipe
	{
		/// <summary>
		/// Shared by all recipes; nothing here fills or clears it.
		/// </summary>
		public static List<WardrobeRecipe> Recipes = new List<WardrobeRecipe>();
		/// <summary>
		/// So most of these are in case a recipe has multiple results, which are exclusive
		/// </summary>
		public string[] RequiredKeys;
		/// <summary>
		/// The total list of items needed to make this.
		/// </summary>
		public List<string> RequiredItems;
		/// <summary>
		/// If not null, these are the items that should actually be removed when the costume is made.
		/// </summary>
		public List<string> UsedItems;
		/// <summary>
		/// If not null, then only show this, and don't actually produce anything.
		/// </summary>
		public string ProduceMessage;
		/// <summary>
		/// A produced item, which gets the same treatment as the ones in InGame
		/// </summary>
		public WardrobeItem ProducedItem;
		/// <summary>
		/// If this isn't null, it produces a costume.
		/// </summary>
		public string ProducedCostume;

		/// <summary>
		/// UsedItems, ProduceMessage and ProducedCostume start null. requiredItems is copied into a
		/// new list, but requiredKeys keeps the caller's array.
		/// </summary>
		public WardrobeRecipe(string[] requiredKeys, WardrobeItem producedItem, params string[] requiredItems)
		{
			this.RequiredKeys = requiredKeys;
			this.ProducedItem = producedItem;
			this.RequiredItems = new List<string>(requiredItems);
		}
	}
}

using System;
using PixelEngine;
using System.Collections.Generic;
using AdventureLib;

namespace Candy
{
	/// <summary>
	/// The UI element used to show the wardrobe items.
	/// </summary>
	public class WardrobeUI : Dock
	{
		HorizontalStack storedItemStack;
		List<WardrobeItem> storedItems = new List<WardrobeItem>();
		float itemWidth;
		float itemMaxWidth;
		/// <summary>
		/// Can be at or past the end of the children list, for example when the wardrobe is empty,
		/// so every use is bounds-checked.
		/// </summary>
		int selectedItemPos = 0;
		/// <summary>
		/// Rebuilds are deferred to DrawContents so the display list is never cleared while
		/// RemoveItems is still looping over it.
		/// </summary>
		bool needItemUpdate = false;
		HorizontalStack instructionStack;
		TextBlock itemText;

		public WardrobeUI()
		{
			var vertical = new VerticalStack();
			vertical.HorizontalAlignment = EHorizontalAlignment.Center;
			vertical.VerticalAlignment = EVerticalAlignment.Center;
			Children.Add(vertical);
			// Instructions
			this.instructionStack = new HorizontalStack() { HorizontalAlignment = EHorizontalAlignment.Center, VerticalPadding = PixGame.PixelScale * 5 };
			if (PixGame.InputManager.UseControllerAsPrimaryInput())
			{
				instructionStack.Children.Add(new TextBlock("D-pad and "));
				instructionStack.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage("Continue")));
				if (PixGame.SupportsTouch)
				{
					instructionStack.Children.Add(new TextBlock(", or touch"));
				}
				instructionStack.Children.Add(new TextBlock(" to select items"));
			}
			else
			{
				instructionStack.Children.Add(new TextBlock("Tap items to select them"));
			}
			vertical.Children.Add(instructionStack);
			// Hold all the items
			var outline = new NinePatch(PixGame.Instance.GetImage("WardrobeOutline"));
			outline.HorizontalAlignment = EHorizontalAlignment.Center;
			vertical.Children.Add(outline);
			// Also sets itemMaxWidth, the total display width AddItem allows (100 pixel-scales).
			storedItemStack = new HorizontalStack() { HorizontalPadding = PixGame.PixelScale, VerticalPadding = PixGame.PixelScale, Height = PixGame.PixelScale * 20, Width = itemMaxWidth = PixGame.PixelScale * 100, HorizontalAlignment = EHorizontalAlignment.Center, VerticalAlignment = EVerticalAlignment.Center };
			outline.Child = storedItemStack;
			itemText = new TextBlock() { HorizontalAlignment = EHorizontalAlignment.Center, VerticalPadding = PixGame.PixelScale * 5 };
			vertical.Children.Add(itemText);
			// dialog input for interaction
			var input = new DialogInputStack(
				new HorizontalStack(),
				false,
				new[] {
					new DialogInput()
					{
						ButtonName = "Item",
						Text = "Combine",
						Action = CombineItems
					},
					new DialogInput()
					{
						ButtonName = "VisitWebsite",
						Text = "Remove",
						Action = RemoveItems
					},
					new DialogInput()
					{
						ButtonName = "MenuBack",
						Text = "Close Wardrobe",
						Action = Exit
					}
				}
			);
			input.HorizontalAlignment = EHorizontalAlignment.Center;
			vertical.Children.Add(input);
		}

		/// <summary>
		/// Called from InGame, just resets it to the first item
		/// </summary>
		public override void VisibilityChanged()
		{
			base.VisibilityChanged();
			SelectItemPosition(0);
		}

		/// <summary>
		/// Called when an item is selected by touch.
		/// </summary>
		/// <param name="child"></param>
		public void SetSelectedChild(WardrobeItemDisplay child)
		{
			SelectItemPosition(storedItemStack.Children.IndexOf(child));
		}

		void SelectItemPosition(int pos)
		{
			// Remove the highlight from the previously selected item before moving, if it still
			// exists.
			if (selectedItemPos < storedItemStack.Children.Count)
			{
				storedItemStack.Children[selectedItemPos].BackgroundColor = PixColor.Transparent;
			}
			selectedItemPos = pos;
			if (selectedItemPos < storedItemStack.Children.Count)
			{
				storedItemStack.Children[selectedItemPos].BackgroundColor = new PixColor(1f, 1f, 1f, 0.15f);
				itemText.Text = ((WardrobeItemDisplay)storedItemStack.Children[selectedItemPos]).Item.Name;
			}
			else
			{
				// Out of range, for example with no items, so there is no name to show.
				itemText.Text = null;
			}
			PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
		}

		/// <summary>
		/// Called from InGame, resets the stored items
		/// </summary>
		public void ClearItems()
		{
			storedItems.Clear();
			UpdateItemList();
		}

		/// <summary>
		/// Add an item and it's display name.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool AddItem(WardrobeItem item)
		{
			// An item used up by a recipe reports success without being stored, so it never comes
			// back.
			if(PixSaveState.HasKey("Removed" + item.Name))
			{
				return true;
			}
			item.DoExtraPickupStuff();
			WardrobeItemDisplay display = new WardrobeItemDisplay(item, this);
			float width, height;
			// This display only measures the item; itemWidth is the sum of the current displays.
			// At 80 wide, a 30-wide item would exceed the 100 cap and be refused.
			display.GetSize(out width, out height);

			if(itemWidth + width > itemMaxWidth)
			{
				return false;
			}

			storedItems.Add(item);
			UpdateItemList();
			return true;
		}

		/// <summary>
		/// Called when the player jumps, deselects everything.
		/// </summary>
		public void ClearSelected()
		{
			// Every child of the stack is a WardrobeItemDisplay; the foreach casts each one.
			foreach (WardrobeItemDisplay display in storedItemStack.Children)
			{
				if (display.IsSelected)
					display.ToggleSelected();
			}
			SelectItemPosition(0);
		}

		void UpdateItemList()
		{
			storedItemStack.Children.Clear();
			itemWidth = 0f;
			foreach (var s in storedItems)
			{
				var display = new WardrobeItemDisplay(s, this);
				float width, height;
				display.GetSize(out width, out height);
				itemWidth += width;
				storedItemStack.Children.Add(display);
				// Every stored item is flagged on each rebuild, and the state is saved once after
				// the loop.
				PixSaveState.SetBool("InWardrobe" + s.Name, true);
			}
			PixSaveState.Save();
			// Each rebuild moves the cursor back to the first item.
			SelectItemPosition(0);
			PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
			needItemUpdate = false;
		}

		/// <summary>
		/// Called after the player chooses the combine option. Loops through all the items in the recipe book.
		/// If there is one where the exact items used match the list, then either produce a message, or an actual item.
		/// If there is no exact match, then go through the recipe list for any closest match, and convey that to the player.
		/// </summary>
		void CombineItems()
		{
			// first figure out how many items are selected
			int hits = 0;
			WardrobeItem lastSelectedItem = null;
			foreach(UIElement element in storedItemStack.Children)
			{
				var display = (WardrobeItemDisplay)element;
				if(display.IsSelected)
				{
					lastSelectedItem = display.Item;
					hits++;
				}
			}
			if(hits == 0)
			{
				InGame.Instance.ShowContinuePopup("No items selected!");
				return;
			}

			// search the recipes
			int biggestHitCount = 0;
			WardrobeRecipe closestRecipe = null;
			foreach (var recipe in WardrobeRecipe.Recipes)
			{
				int itemHits = 0;
				// see if any of the recipe items match the selected items
				foreach (var recipeItem in recipe.RequiredItems)
				{
					foreach (UIElement element in storedItemStack.Children)
					{
						var display = (WardrobeItemDisplay)element;
						if (display.IsSelected)
						{
							// The break counts each required name at most once. For example, if A
							// and B are required and A, B, C are selected, itemHits is 2 and hits
							// is 3, so this is not an exact match.
							if (display.Item.Name == recipeItem)
							{
								itemHits++;
								break;
							}
						}
					}
				}
				// if the recipe matches exactly, just return it
				if (itemHits == recipe.RequiredItems.Count && hits == itemHits)
				{
					biggestHitCount = itemHits;
					closestRecipe = recipe;
					break;
				}
				// keep track of the closest recipe
				if(itemHits > biggestHitCount)
				{
					biggestHitCount = itemHits;
					closestRecipe = recipe;
				}
			}

			// if we have a closest recipe,
			if (closestRecipe != null)
			{
				// If the items are all correct, either show the message or remove them and do something
				if (biggestHitCount == closestRecipe.RequiredItems.Count && hits == closestRecipe.RequiredItems.Count)
				{
					if (closestRecipe.ProduceMessage != null)
					{
						InGame.Instance.ShowContinuePopup(closestRecipe.ProduceMessage);
					}
					else
					{
						// find the WardrobeItems that need to be removed
						var itemsToRemove = new List<WardrobeItem>();
						// UsedItems, when set, limits what is consumed. For each name, the first
						// stored item with that name is taken, selected or not.
						foreach(var removalItem in closestRecipe.UsedItems ?? closestRecipe.RequiredItems)
						{
							foreach (UIElement element in storedItemStack.Children)
							{
								var display = (WardrobeItemDisplay)element;
								if (display.Item.Name == removalItem)
								{
									itemsToRemove.Add(display.Item);
									break;
								}
							}
						}

						// remove the items that were used
						foreach (var item in itemsToRemove)
						{
							storedItems.Remove(item);
							// Recorded so AddItem ignores this item from now on.
							PixSaveState.SetBool("Removed" + item.Name, true);
						}
						// If we are producing an item, just add it with no display name
						if (closestRecipe.ProducedItem != null)
						{
							// Added straight to the list, without AddItem's width check.
							storedItems.Add(closestRecipe.ProducedItem);
							PixSaveState.SetBool("Created" + closestRecipe.ProducedItem.Name, true);
							InGame.Instance.ShowContinuePopup("Created " + closestRecipe.ProducedItem.Name + "!");
						}
						else if(closestRecipe.ProducedCostume != null)
						{
							InGame.Instance.ShowPopup(new NewCostumePopup(Costume.GetCostume(closestRecipe.ProducedCostume)),
							new DialogInput[]
							{
								new DialogInput()
								{
									ButtonName = "ContinueOrBack",
									Text = "Continue",
									CloseOnInput = true
								}
							});
							PixSaveState.SetBool("MadeCostume" + closestRecipe.ProducedCostume, true);
							if(AppStore.AchievementInterface != null)
							{
								// Spaces are stripped from the achievement id, so "Red Cape" gives
								// "CostumeRedCape".
								AppStore.AchievementInterface.AwardAchievement("Costume" + closestRecipe.ProducedCostume.Replace(" ", ""));
							}
						}
						PixSaveState.Save();
						needItemUpdate = true;
					}
					return;
				}
				// if they got the ingredients right, but either used too many or too few
				if((closestRecipe.ProducedCostume != null || closestRecipe.ProducedItem != null) && biggestHitCount > 1)
				{
					int missingItems = closestRecipe.RequiredItems.Count - biggestHitCount;
					// Extra items are reported before missing ones. For example, 3 required, 2
					// matched and 2 selected gives 0 extra and 1 missing.
					int extraItems = hits - biggestHitCount;
					if (extraItems == 1)
					{
						InGame.Instance.ShowContinuePopup("I'm on the right track, but there\nis something here I don't need.");
					}
					else if (extraItems > 1)
					{
						InGame.Instance.ShowContinuePopup("I'm on the right track, but there\nare some things here I don't need.");
					}
					else
					{
						if (missingItems == 1)
						{
							InGame.Instance.ShowContinuePopup("Almost! I'm just missing\none component!");
						}
						else
						{
							InGame.Instance.ShowContinuePopup("Maybe, but I'll need some\nmore stuff...");
						}
					}
					return;
				}
			}
			// Reached when no recipe matched, or the match was too weak for a hint.
			if(hits == 1)
			{
				InGame.Instance.ShowContinuePopup("Combine " + lastSelectedItem.Name + "\nwith what?");
			}
			else InGame.Instance.ShowContinuePopup("That doesn't make sense!");
		}

		void RemoveItems()
		{
			bool wasOne = false;
			foreach(WardrobeItemDisplay display in storedItemStack.Children)
			{
				if(display.IsSelected)
				{
					wasOne = true;
					storedItems.Remove(display.Item);
					PixSaveState.DeleteKey("InWardrobe" + display.Item.Name);
					if(display.Item is WaterPistol)
					{
						// Set before Drop so the flag is already in place when the pistol is
						// dropped.
						Kid.PistolInWorld = true;
					}
					display.Item.Drop(InGame.Instance.Player, true);
				}
			}
			if (wasOne)
			{
				needItemUpdate = true;
			}
			else
			{
				InGame.Instance.ShowContinuePopup("No items selected!");
			}
		}

		void Exit()
		{
			InGame.Instance.ClosePopup();
			PixGame.Instance.ResumeGame();
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			base.HandleInput(inputManager);
			if (storedItemStack.Children.Count > 0)
			{

				if (PixGame.InputManager.WasClicked("MenuRight"))
				{
					// The cursor stops at the ends, but the move sound still plays.
					if (selectedItemPos < storedItemStack.Children.Count - 1)
					{
						SelectItemPosition(selectedItemPos + 1);
					}
					PixGame.Instance.PlaySound("MenuMove");
				}
				if (PixGame.InputManager.WasClicked("MenuLeft"))
				{
					if (selectedItemPos > 0)
					{
						SelectItemPosition(selectedItemPos - 1);
					}
					PixGame.Instance.PlaySound("MenuMove");
				}
				if (inputManager.WasClicked("Continue"))
				{
					((WardrobeItemDisplay)storedItemStack.Children[selectedItemPos]).ToggleSelected();
					PixGame.Instance.PlaySound("MenuSelect");
				}
			}
		}

		protected override void DrawContents()
		{
			base.DrawContents();
			// Performs a rebuild that CombineItems or RemoveItems asked for.
			if (needItemUpdate)
			{
				UpdateItemList();
			}
		}
	}
}

using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class Wardrobe : ItemContainer
	{
		public static Wardrobe Instance { get; private set; }
		CostumeChangeUI costumeChangeUI;

		/// <summary>
		/// Static, so every Wardrobe shares one WardrobeUI and its items.
		/// </summary>
		public static WardrobeUI WardrobeUI = new WardrobeUI();
		public override string ActionString { get { return Open ? "Make/Change Costumes" : "Open " + Name; } }
		GameMenu wardrobeMenu;

		public Wardrobe()
		{
			Instance = this;
			Image = PixGame.Instance.GetImage("Wardrobe");
			Open = true;
			Name = "Wardrobe";
			costumeChangeUI = new CostumeChangeUI();

			// Each popup action pauses the game first. The callback passed last resumes it and
			// closes the popup.
			wardrobeMenu = new GameMenu(new GameMenuItem[] {
				new GameMenuItem{Name = "Create Costumes", ExitOnSelect = true,
					AfterExitAction = () => {
						PixGame.Instance.PauseGame();
						WardrobeUI.ClearSelected();
						InGame.Instance.ShowPopup(WardrobeUI);
					}},

				new GameMenuItem{Name = "Change My Costume", ExitOnSelect = true,
					AfterExitAction = () => {
						PixGame.Instance.PauseGame();
						costumeChangeUI.UpdateCostumes(false);
						InGame.Instance.ShowPopup(costumeChangeUI);
					}},

				new GameMenuItem{Name = "Change Brother's Costume", ExitOnSelect = true,
					AfterExitAction = () => {
						PixGame.Instance.PauseGame();
						costumeChangeUI.UpdateCostumes(true);
						InGame.Instance.ShowPopup(costumeChangeUI);
					}},

				new GameMenuItem{Name = "Wardrobe Help", ExitOnSelect = false,
					SelectAction = () => {
						// ExitOnSelect is false, so the menu stays up behind the help text.
						InGame.Instance.ShowContinuePopup("Put items into the wardrobe and combine\nthem to make costumes.\n\nItems in the wardrobe will stay there\nbetween game sessions. Other items will\nrevert to their original location when\nyou next play.");
					}},

				new GameMenuItem{Name = "Close Wardrobe", ExitOnSelect = true} },

				()=>{ PixGame.Instance.ResumeGame(); InGame.Instance.ClosePopup(); }
			);
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.Name + " in " + Name;
		}


		public override bool AddItem(InventoryItem item, bool force)
		{
			if (!(item is WardrobeItem))
			{
				InGame.Instance.Player.SayText("I don't think so...");
				return false;
			}

			// WardrobeUI decides capacity. On false the item is not put in the container and stays
			// where it was.
			if (WardrobeUI.AddItem(item as WardrobeItem))
			{
				item.PutInContainer(this);
			}
			else
			{
				InGame.Instance.Player.SayText("There is too much stuff\nin there already!");
				return false;
			}

			// Clears the player's held item only if it is the one just stored; the sound plays
			// only then.
			if (AdventureGameState.Instance.Player != null && AdventureGameState.Instance.Player.Item == item)
			{
				AdventureGameState.Instance.Player.Item = null;

				// This isn't great, but current sounds in the game are all default.
				PixGame.Instance.PlaySound(item.Sound);
			}

			return true;
		}

		public override void Interact(RoomObject entity)
		{
			if (entity is AdventureLib.AdventurePlayer)
			{
				if (Open)
				{
					// Horizontal speed is zeroed before the game pauses and the menu shows.
					InGame.Instance.Player.DX = 0;
					PixelEngine.PixGame.Instance.PauseGame();
					InGame.Instance.ShowPopup(wardrobeMenu);
				}
				else
				{
					// A closed wardrobe falls back to the base interaction.
					base.Interact(entity);
				}
			}
		}
	}
}

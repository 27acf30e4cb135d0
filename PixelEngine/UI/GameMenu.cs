using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// One line of a GameMenu.
	/// </summary>
	public class GameMenuItem
	{
		public string Name { get; set; }
		public bool ExitOnSelect { get; set; }
		public Action AfterExitAction { get; set; }
		public Action SelectAction { get; set; }
	}

	/// <summary>
	/// A vertical menu shown as a popup: one text line per item, "&gt;" before the selected one.
	/// MenuUp/MenuDown move the selection, Continue (or a tap on an item) selects, MenuBack exits.
	/// Selecting runs the item's SelectAction; if the item has ExitOnSelect the menu exits and then its
	/// AfterExitAction runs. Exiting closes the menu if it is the top popup and runs the exit action.
	/// </summary>
	public class GameMenu : UIElement
	{
		GameMenuItem[] items;
		Action exitAction;
		int selected;

		public GameMenu(GameMenuItem[] items, Action exitAction)
		{
			this.items = items;
			this.exitAction = exitAction;
		}

		protected override void GetContentSize(out float width, out float height)
		{
			int longest = 0;
			foreach (var item in items)
			{
				longest = Math.Max(longest, item.Name.Length);
			}
			// Two extra cells make room for the "> " marker. A longest name of 8 characters gives
			// a width of 10 cells.
			width = (longest + 2) * TextBlock.CellWidth;
			height = items.Length * TextBlock.CellHeight;
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			if (inputManager.WasClicked("MenuUp"))
			{
				// Selection wraps, so up from the first item goes to the last. Adding Length - 1
				// keeps the value non-negative before the modulo.
				selected = (selected + items.Length - 1) % items.Length;
				PixGame.Instance.PlaySound("MenuMove");
			}
			else if (inputManager.WasClicked("MenuDown"))
			{
				selected = (selected + 1) % items.Length;
				PixGame.Instance.PlaySound("MenuMove");
			}
			else if (inputManager.WasClicked("Continue"))
			{
				Select();
			}
			else if (inputManager.WasClicked("MenuBack"))
			{
				Exit();
			}
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			if (gesture.GestureType != EPixGestureType.Tap) return false;
			float x = gesture.Position.X - ContentLayout.Offset.X;
			if (x < 0 || x >= ContentLayout.Width) return false;
			// The row comes from the tap's height divided by the cell height. Taps outside the
			// columns or rows are not handled.
			int row = (int)Math.Floor((gesture.Position.Y - ContentLayout.Offset.Y) / TextBlock.CellHeight);
			if (row < 0 || row >= items.Length) return false;
			selected = row;
			Select();
			return true;
		}

		void Select()
		{
			var item = items[selected];
			PixGame.Instance.PlaySound("MenuSelect");
			// SelectAction runs while the menu is still open; AfterExitAction runs after it has
			// exited.
			if (item.SelectAction != null) item.SelectAction();
			if (item.ExitOnSelect)
			{
				Exit();
				if (item.AfterExitAction != null) item.AfterExitAction();
			}
		}

		void Exit()
		{
			var ui = PixGame.Instance.UserInterface;
			// The menu only closes if it is the top popup, but the exit action runs either way.
			if (ui.TopPopup == this) ui.ClosePopup();
			if (exitAction != null) exitAction();
		}

		protected override void DrawContents()
		{
			var offset = ContentLayout.Offset;
			TextBlock.DrawText(">", offset.X, offset.Y + selected * TextBlock.CellHeight);
			for (int i = 0; i < items.Length; i++)
			{
				TextBlock.DrawText(items[i].Name, offset.X + 2 * TextBlock.CellWidth, offset.Y + i * TextBlock.CellHeight);
			}
		}
	}
}

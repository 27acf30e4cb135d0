/*
 * Drives the wardrobe with keys and taps. It stores items from the hand, combines strip selections
 * into items and costumes, removes items into the room, and changes both costumes. A restart then
 * checks that all of it comes back from the save, and a second test checks the feedback text for
 * partial recipes. Strip reads the item names out of the wardrobe UI tree. Combine clears the
 * selection, moves right through the strip selecting the given positions, and combines them.
 */
using System.Linq;
using PixelEngine;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Candy.Tests
{
	public class WardrobeTests
	{
		/// <summary>The names of the items in the wardrobe's item strip, left to right.</summary>
		static string[] Strip()
		{
			// The strip sits inside the second child of the first vertical stack, wrapped in a
			// NinePatch.
			var vertical = (VerticalStack)Wardrobe.WardrobeUI.Children[0];
			var stack = (HorizontalStack)((NinePatch)vertical.Children[1]).Child;
			return stack.Children.Cast<WardrobeItemDisplay>().Select(d => d.Item.Name).ToArray();
		}

		/// <summary>Selects the items at these strip positions with the arrows and Continue, combines them (Item) and
		/// returns the text shown.</summary>
		static string Combine(UnityRunner runner, params int[] positions)
		{
			// The selection is cleared first so earlier picks don't carry over.
			Wardrobe.WardrobeUI.ClearSelected();
			int at = 0;
			foreach (int position in positions)
			{
				// The cursor only moves right, so positions must be ascending; for 0, 1, 4 the
				// keys are Return, Right, Return, Right three times, Return.
				for (; at < position; at++) runner.Press(KeyCode.RightArrow);
				runner.Press(KeyCode.Return);
			}
			runner.Press(KeyCode.Q);
			return House.Shown();
		}

		[Fact]
		public void ItemsAreStoredCombinedIntoItemsAndCostumesRemovedAndTheWornCostumesComeBack()
		{
			string save = House.SaveWith(("SaidIntroText", true), ("MadeCostumeWitch", true));
			UnityRunner runner = Play.InBedroom(save);
			Player player = InGame.Instance.Player;
			// A short walk left brings the player to the wardrobe, where Q stores the held item.
			runner.Hold(KeyCode.LeftArrow, 0.3f);

			// stored from the hand, and kept
			player.Item = new SantaHat();
			runner.Press(KeyCode.Q);
			Assert.Null(player.Item);
			Assert.True(PixSaveState.GetBool("InWardrobeSanta Hat"));
			Assert.True(Wardrobe.Instance.AddItem(new BlackPaint(), false));
			Assert.True(Wardrobe.Instance.AddItem(new WhiteSheet(), false));
			Assert.True(Wardrobe.Instance.AddItem(new Scissors(), false));
			Assert.True(Wardrobe.Instance.AddItem(new Broom(), false));

			// "Create Costumes", after taps beside the menu and just above its first line select nothing
			runner.Press(KeyCode.E);
			var menu = (GameMenu)PixGame.Instance.UserInterface.TopPopup;
			// These two taps, one left of the menu and one 2 pixels above its first line, leave
			// the menu open.
			runner.Click(menu.ContentLayout.Offset.X - 10, menu.ContentLayout.Offset.Y + 10);
			runner.Click(menu.ContentLayout.Offset.X + 10, menu.ContentLayout.Offset.Y - 2);
			Assert.Same(menu, PixGame.Instance.UserInterface.TopPopup);
			// Return picks the first entry, Create Costumes, and the game pauses under the
			// wardrobe.
			runner.Press(KeyCode.Return);
			Assert.Same(Wardrobe.WardrobeUI, PixGame.Instance.UserInterface.TopPopup);
			Assert.True(PixGame.Instance.IsPaused);

			// The Santa Hat and the Black Paint make the Black Hat; the new item goes at the end
			// of the strip and both sources are removed.
			Assert.Contains("Created Black Hat!", Combine(runner, 0, 1));
			runner.Press(KeyCode.Return);
			Assert.Equal(new[] { "Clean White Sheet", "Scissors", "Broom", "Black Hat" }, Strip());
			Assert.True(PixSaveState.HasKey("RemovedSanta Hat") && PixSaveState.HasKey("CreatedBlack Hat"));

			// The sheet and the scissors make the ghost costume; the scissors stay in the strip,
			// and the costume is not shown there.
			Assert.Contains("Created Ghost costume!", Combine(runner, 0, 1));
			runner.Press(KeyCode.Space);
			Assert.Equal(new[] { "Scissors", "Broom", "Black Hat" }, Strip());
			Assert.True(PixSaveState.GetBool("MadeCostumeGhost"));

			// "Remove" drops the item at the player
			Wardrobe.WardrobeUI.ClearSelected();
			// With nothing selected, Return selects the first item, the scissors, and Tab removes
			// it.
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.Tab);
			Assert.Equal(new[] { "Broom", "Black Hat" }, Strip());
			Assert.False(PixSaveState.HasKey("InWardrobeScissors"));
			var scissors = player.Room.RoomObjects.OfType<Scissors>().Single();
			Assert.InRange(scissors.MidX, player.X, player.X + player.Width);

			// Backspace closes the wardrobe and unpauses the game; the scissors lie where Q can
			// pick them up.
			runner.Press(KeyCode.Backspace);
			Assert.Null(PixGame.Instance.UserInterface.TopPopup);
			Assert.False(PixGame.Instance.IsPaused);
			runner.Press(KeyCode.Q);
			Assert.Same(scissors, player.Item);

			// "Change Brother's Costume": Ghost, with its first-time conversation
			runner.Press(KeyCode.E);
			// Two Downs reach the third entry, and Right then chooses the Ghost.
			runner.Press(KeyCode.DownArrow);
			runner.Press(KeyCode.DownArrow);
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.RightArrow);
			runner.Press(KeyCode.Return);
			Assert.Equal("Ghost", Brother.Instance.Costume.Name);
			Assert.Equal("CostumeGhost", Brother.Instance.Animation.SpriteSheetImage.Texture.name);
			Assert.Same(player.Room, Brother.Instance.Room);
			Assert.Contains("Booooooo!", House.Shown());
			Assert.True(PixSaveState.GetBool("ConversationGhost"));
			// The game runs 8 seconds before the menu is used again.
			runner.Wait(8f);

			// "Change My Costume" (the menu keeps its place): Witch
			runner.Press(KeyCode.E);
			// The menu opens on the entry used last, so one Up reaches Change My Costume; the
			// Witch comes from the save.
			runner.Press(KeyCode.UpArrow);
			runner.Press(KeyCode.Return);
			runner.Press(KeyCode.RightArrow);
			runner.Press(KeyCode.Return);
			Assert.Equal("Witch", player.Costume.Name);

			// the next start
			runner = Play.InBedroom(save);
			Assert.Equal("Witch", InGame.Instance.Player.Costume.Name);
			Assert.Equal("CostumeWitch", InGame.Instance.Player.Animation.SpriteSheetImage.Texture.name);
			Assert.Equal("Ghost", Brother.Instance.Costume.Name);
			Assert.Equal("CostumeGhost", Brother.Instance.Animation.SpriteSheetImage.Texture.name);
			Assert.Equal(new[] { "Broom", "Black Hat" }, Strip());
		}

		[Fact]
		public void CombiningTellsHowCloseTheSelectionIsToARecipe()
		{
			UnityRunner runner = Play.InBedroom(House.SaveWith(("SaidIntroText", true)));
			foreach (var item in new WardrobeItem[] { new SmallMetalicBox(), new SerratedKnife(), new XMasLights(), new Scissors(), new Broom() })
				Assert.True(Wardrobe.Instance.AddItem(item, false));
			// the strip (100 art px) is filled up with Santa Hats (placeholder art, as wide as the items above)
			float width, height;
			new WardrobeItemDisplay(new SantaHat(), Wardrobe.WardrobeUI).GetSize(out width, out height);
			// The hats fill the rest of the 100-art-pixel strip; with PS 4 and a 40-pixel display,
			// 400/40 = 10 slots, less the 5 items, gives 5 hats.
			int hats = (int)(100 * PixGame.PixelScale / width) - 5;
			for (int i = 0; i < hats; i++)
				Assert.True(Wardrobe.Instance.AddItem(new SantaHat(), false));
			// The full strip refuses one more hat and shows the message on the next frame.
			Assert.False(Wardrobe.Instance.AddItem(new SantaHat(), false));
			runner.Frame();
			Assert.Contains("There is too much stuff\nin there already!", House.Shown());
			PixGame.Instance.PauseGame();
			// The wardrobe is opened directly, paused, without the menu.
			InGame.Instance.ShowPopup(Wardrobe.WardrobeUI);

			// Positions refer to the five items added first.
			var cases = new (int[] positions, string text)[]
			{
				(new int[0], "No items selected!"),
				(new[] { 4 }, "It's a nifty Broomstick.\nWhat should I combine it with?"),
				(new[] { 0, 1, 4 }, "I'm on the right track, but there\nis something here I don't need."),
				(new[] { 0, 1, 3, 4 }, "I'm on the right track, but there\nare some things here I don't need."),
				(new[] { 0, 1, 2 }, "Almost! I'm just missing\none component!"),
				(new[] { 1, 2 }, "Maybe, but I'll need some\nmore stuff..."),
				(new[] { 3 }, "Combine Scissors\nwith what?"),
				(new[] { 3, 4 }, "That doesn't make sense!"),
			};
			foreach (var (positions, text) in cases)
			{
				Assert.Contains(text, Combine(runner, positions));
				// Return dismisses each message and leaves the wardrobe on top.
				runner.Press(KeyCode.Return);
				Assert.Same(Wardrobe.WardrobeUI, PixGame.Instance.UserInterface.TopPopup);
			}
			// No case consumed anything, so the strip is unchanged.
			Assert.Equal(new[] { "Head-Sized Shiny Box", "Serrated Knife", "X-Mas Lights", "Scissors", "Broom" }
				.Concat(Enumerable.Repeat("Santa Hat", hats)), Strip());
		}
	}
}

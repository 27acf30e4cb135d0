/*
 * Checks the PixelEngine user interface without the game's rooms. One test works out the sizes,
 * layout and draw positions of nested stacks by hand. The others open popups over ProbeState, a
 * game state that records the named inputs it sees clicked, to show which popup or state gets keys
 * and taps.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PixelEngine;
using UnityEngine;
using Xunit;

namespace Candy.Tests
{
	public class UITests
	{
		/// <summary>
		/// The image is blank; only its size matters to layout.
		/// </summary>
		static ImageElement Image(int width, int height)
		{
			return new ImageElement(PixImage.FromColorData(new PixColor[width * height], width, height));
		}

		[Fact]
		public void StackSizesAlignmentAndPaddingAddUpAndDrawWhereLaidOut()
		{
			// Sizes: left is 10x6 at scale 2, so 20x12; right is 4x8 plus 1 of horizontal padding
			// on each side, so 6x8.
			var wide = Image(40, 10);
			var left = Image(10, 6);
			left.Scale = 2;
			var right = Image(4, 8);
			right.HorizontalPadding = 1;
			right.VerticalAlignment = EVerticalAlignment.Bottom;
			var row = new HorizontalStack { HorizontalPadding = 3, VerticalPadding = 2, HorizontalAlignment = EHorizontalAlignment.Center };
			row.Children.Add(left);
			row.Children.Add(right);
			var column = new VerticalStack { VerticalPadding = 5 };
			column.Children.Add(wide);
			column.Children.Add(row);

			float width, height;
			row.GetSize(out width, out height);
			// The row is 3+20+6+3 = 32 wide and 2+12+2 = 16 high, its padding around the tallest
			// child.
			Assert.Equal((32f, 16f), (width, height));
			column.GetSize(out width, out height);
			// The column is as wide as its widest child, 40, and 5+10+16+5 = 36 high, with no gap
			// between children.
			Assert.Equal((40f, 36f), (width, height));

			column.Layout(100, 50, width, height);
			Assert.Equal(new Rectangle(100, 55, 40, 10), wide.Bounds);
			// The row is centred in the column's 40 width, (40-32)/2 = 4, at y 50+5+10 = 65.
			Assert.Equal(new Rectangle(104, 65, 32, 16), row.Bounds);
			Assert.Equal(new Rectangle(107, 67, 20, 12), left.Bounds);
			// The right image follows left at 107+20 = 127; bottom alignment in the row's inner
			// height 12 gives 67+12-8 = 71.
			Assert.Equal(new Rectangle(127, 71, 6, 8), right.Bounds);

			FrameRecord.Clear();
			column.Draw();
			var drawn = FrameRecord.Items.Select(item => (item.X, item.Y)).ToArray();
			// The image inside right is drawn at 128, one padding pixel in from its bounds.
			Assert.Equal(new[] { (100f, 55f), (107f, 67f), (128f, 71f) }, drawn);
		}

		/// <summary>A game state that records which named inputs it saw clicked.</summary>
		class ProbeState : PixGameState
		{
			public List<string> Clicked = new List<string>();

			public override void Update(float secondsElapsed)
			{
				// Only these two input names are recorded.
				foreach (string name in new[] { "Continue", "MenuBack" })
				{
					if (PixGame.InputManager.WasClicked(name))
						Clicked.Add(name);
				}
			}
		}

		static ProbeState StartWithProbe(out UnityPlayer.UnityRunner runner)
		{
			runner = Play.Start();
			var probe = new ProbeState();
			PixGame.Instance.AddGameState("Probe", probe);
			PixGame.Instance.SetGameState("Probe");
			runner.Frame();
			// All popups are closed, so each test starts with none open over the probe.
			PixGame.Instance.UserInterface.CloseAllPopups();
			return probe;
		}

		static DialogInputStack Popup(UIElement container, params DialogInput[] inputs)
		{
			// Builds a popup over the given container with these inputs.
			return new DialogInputStack(container, false, inputs);
		}

		[Fact]
		public void OnlyTheTopPopupGetsTheInputAndTheGameStateSeesNoneWhileAPopupIsOpen()
		{
			UnityPlayer.UnityRunner runner;
			var probe = StartWithProbe(out runner);
			var ui = PixGame.Instance.UserInterface;
			int lowerFired = 0, topFired = 0;
			var lower = Popup(new HorizontalStack(), new DialogInput { ButtonName = "Continue", Text = "Lower", Action = () => lowerFired++ });
			var top = Popup(new HorizontalStack(), new DialogInput { ButtonName = "Continue", Text = "Top", Action = () => topFired++ });
			ui.ShowPopup(lower);
			ui.ShowPopup(top);

			// Return is read as Continue: only the top popup's action runs, and the game state
			// sees nothing.
			runner.Press(KeyCode.Return);
			Assert.Equal((1, 0), (topFired, lowerFired));
			Assert.Empty(probe.Clicked);

			// Closing the top popup makes the lower one top, and it now gets Continue.
			ui.ClosePopup();
			Assert.Same(lower, ui.TopPopup);
			runner.Press(KeyCode.Return);
			Assert.Equal((1, 1), (topFired, lowerFired));
			Assert.Empty(probe.Clicked);

			ui.CloseAllPopups();
			// With no popup open, the input reaches the game state.
			runner.Press(KeyCode.Return);
			Assert.Equal((1, 1), (topFired, lowerFired));
			Assert.Equal(new[] { "Continue" }, probe.Clicked);
		}

		[Fact]
		public void DialogInputRunsOnItsNamedInputOrATapOnItsButtonAndClosesThePopupIfCloseOnInput()
		{
			UnityPlayer.UnityRunner runner;
			var probe = StartWithProbe(out runner);
			var ui = PixGame.Instance.UserInterface;
			int lowerFired = 0, wear = 0, back = 0;
			var lower = Popup(new HorizontalStack(), new DialogInput { ButtonName = "MenuBack", Text = "Lower", Action = () => lowerFired++ });
			ui.ShowPopup(lower);
			var buttons = new VerticalStack();
			var popup = Popup(buttons,
				new DialogInput { ButtonName = "Continue", Text = "Wear Costume", Action = () => wear++ },
				new DialogInput { ButtonName = "MenuBack", Text = "Back", Action = () => back++, CloseOnInput = true });
			ui.ShowPopup(popup);
			runner.Frame();

			// The popup is laid out at its size, centred on the screen.
			Point centre = popup.Bounds.Center;
			// The centre may be off by one pixel because of rounding.
			Assert.InRange(centre.X, PixGame.Instance.ScreenWidth / 2 - 1, PixGame.Instance.ScreenWidth / 2 + 1);
			Assert.InRange(centre.Y, PixGame.Instance.ScreenHeight / 2 - 1, PixGame.Instance.ScreenHeight / 2 + 1);

			// E is neither Continue nor MenuBack, so nothing runs.
			runner.Press(KeyCode.E);
			Assert.Equal((0, 0), (wear, back));
			runner.Press(KeyCode.Return);
			Assert.Equal((1, 0), (wear, back));
			// Without CloseOnInput the popup stays open after its action.
			Assert.Same(popup, ui.TopPopup);

			runner.Press(KeyCode.Backspace);
			Assert.Equal((1, 1), (wear, back));
			Assert.Same(lower, ui.TopPopup);
			// Backspace, read as MenuBack, runs Back and closes only this popup; the lower popup's
			// MenuBack action does not run.
			Assert.Equal(0, lowerFired);

			// Shown again: a tap on its Back button does the same.
			ui.ShowPopup(popup);
			runner.Frame();
			// Back is the second input, so it is the stack's second child.
			Point backCentre = buttons.Children[1].Bounds.Center;
			runner.Click(backCentre.X, backCentre.Y);
			Assert.Equal((1, 2), (wear, back));
			Assert.Same(lower, ui.TopPopup);
			Assert.Equal(0, lowerFired);
			Assert.Empty(probe.Clicked);
		}
	}
}

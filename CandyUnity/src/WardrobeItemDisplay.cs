using PixelEngine;

namespace Candy
{
	/// <summary>
	/// One item in the wardrobe's item strip. Selected items are tinted;
	/// a tap on the item selects or deselects it.
	/// </summary>
	public class WardrobeItemDisplay : ImageElement
	{
		WardrobeUI wardrobeUI;

		public WardrobeItem Item { get; private set; }
		public bool IsSelected { get; private set; }

		public WardrobeItemDisplay(WardrobeItem item, WardrobeUI wardrobeUI)
			: base(item.InWardrobeImage ?? item.Image)
		{
			Item = item;
			this.wardrobeUI = wardrobeUI;
			HorizontalPadding = PixGame.PixelScale;
			VerticalAlignment = EVerticalAlignment.Center;
		}

		public void ToggleSelected()
		{
			IsSelected = !IsSelected;
			// Selected items are tinted with red 1, green 0.8, blue 0.2; deselected items return
			// to white.
			Color = IsSelected ? new PixColor(1f, 0.8f, 0.2f) : PixColor.White;
		}

		public override bool HandleGesture(PixGesture gesture)
		{
			if (gesture.GestureType == EPixGestureType.Tap)
			{
				// The wardrobe UI is told about the tapped item before it toggles. A tap is always
				// consumed here.
				wardrobeUI.SetSelectedChild(this);
				ToggleSelected();
				PixGame.Instance.PlaySound("MenuSelect");
				return true;
			}
			return base.HandleGesture(gesture);
		}
	}
}

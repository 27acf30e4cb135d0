/*
 * Front gate of the player's own home, with two rules added to the base Gate. Its open check
 * refuses the player while Mr. Pickles is still following, unless the gate leads to
 * PeabodyFrontYard. It also accepts a NoTrespassingSign, which it hangs on the gate, records in
 * save state and reports as an achievement.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using PixelEngine.Extensions;
using AdventureLib;
namespace Candy
{
	public class HomeGate : Gate
	{
		public HomeGate() : base("GateFront")
		{
			// Returning false from OpenAction keeps the gate shut; entities other than the player
			// always pass.
			OpenAction = delegate(PixEntity entity)
			{
				if (entity is AdventurePlayer)
				{
					// make sure Mr. Pickles is home first
					if (MrPickles.Instance != null && MrPickles.Instance.IsFollowingPlayer && !(OtherDoor.Room is PeabodyFrontYard))
					{
						InGame.Instance.Player.SayText("I'd better take Mr. Pickles\nhome first.");
						return false;
					}
				}
				return true;
			};
		}
		public override bool CanItemInteract(InventoryItem item)
		{
			return item is NoTrespassingSign;
		}
		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put Sign on Gate";
		}
		public override void ItemInteract(InventoryItem item)
		{
			// Zero gravity keeps the sign where it is placed, two pixel-scale units right of the
			// gate's X.
			item.Gravity = 0;
			item.X = X + PixGame.PixelScale * 2;
			item.Y = Y;
			Room.AddObject(item);
			(item as NoTrespassingSign).OnHouse = true;
			InGame.Instance.Player.Item = null;
			// say line
			InGame.Instance.Player.SayText("That should keep pesky\nTrick-or-Treaters away!\nMore candy for me!");
			// save state
			PixSaveState.SetBool("NoTrespassing", true);
			// HouseCandy checks this key to decide whether Mom hands over the leftover candy.
			PixSaveState.Save();

			if (AppStore.AchievementInterface != null)
			{
				AppStore.AchievementInterface.AwardAchievement("NoTrespassing");
			}
		}
	}
}

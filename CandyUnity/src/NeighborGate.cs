using Microsoft.Xna.Framework;
using PixelEngine;
using PixelEngine.Extensions;
using AdventureLib;
namespace Candy
{
	public class NeighborGate : Gate
	{
		public NeighborGate() : base("GateFront")
		{
			OpenAction = delegate(PixEntity entity)
			{
				if (entity is AdventurePlayer)
				{
					// in the trial you can only visit Mr. Peabody's
					if (PixGame.Instance.IsTrialMode && !(OtherDoor.Room is PeabodyFrontYard))
					{
						InGame.Instance.ShowUpsell(entity, "Uh oh, you can't go in there");
						return false;
					}
					// make sure Mr. Pickles is home first
					if (MrPickles.Instance != null && MrPickles.Instance.IsFollowingPlayer && !(OtherDoor.Room is PeabodyFrontYard))
					{
						InGame.Instance.Player.SayText("I'd better take Mr. Pickles\nhome first.");
						return false;
					}
					// can't collect more candy if you don't drop off your loot
					if (InGame.Instance.Player.NumCandy > 2)
					{
						if (entity is AdventurePlayer)
						{
							InGame.Instance.Player.SayText("We should drop off our\ncandy at home before\nwe try to get more.");
						}
						return false;
					}
				}
				return true;
			};
		}
	}
}

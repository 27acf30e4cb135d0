/*
 * The candy bowl is the game's goal. When the player interacts, any candy they carry is moved into
 * the bowl's tally. Crossing set counts can drop a popcorn ball and award achievements. When the
 * bowl total equals NumCandyNeeded, the bowl changes image, the player is frozen and chained
 * speech ends the game. All counts live on InGame.Instance.Player, and the static Instance points
 * to the most recently constructed bowl.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class CandyBowl : InteractableEntity
	{
		/// <summary>
		/// The half-way achievement threshold uses integer division, so with 11 it is 11 / 2 = 5.
		/// </summary>
		public static int NumCandyNeeded = 11;
		public static CandyBowl Instance { get; private set; }

		public override string ActionString
		{
			get { return InGame.Instance.Player.NumCandy > 0 ? "Add Candy to Bowl" : "Check Candy Bowl"; }
		}

		public CandyBowl() : base("CandyBowl")
		{
			Instance = this;
		}

		public override void Interact(RoomObject entity)
		{
			if (entity is AdventureLib.AdventurePlayer)
			{
				if (InGame.Instance.Player.NumCandy > 0)
				{
					// The old bowl count is kept so threshold crossings can be detected. For
					// example, with 4 in the bowl and 2 carried, previousCandy is 4 and the new
					// total is 6, which crosses 5 and awards CandyHalf.
					int previousCandy = InGame.Instance.Player.NumCandyInBowl;
					InGame.Instance.Player.NumCandyInBowl += InGame.Instance.Player.NumCandy;
					InGame.Instance.Player.NumCandy = 0;
					PlaySound("DefaultItem");

					// The callback runs after the line is spoken and compares the captured
					// previousCandy with the bowl count at that moment.
					InGame.Instance.Player.SayText("In you go, my precious\nsweet treasure.", 3, true, () => {
						if (previousCandy < 3 && InGame.Instance.Player.NumCandyInBowl >= 3)
						{
							var ball = new PopcornBall();
							ball.Drop (InGame.Instance.Player);
							InGame.Instance.Player.SayText("Oh, this popcorn ball was\nin with the legitimate candy.");
						}
					});

					if (AppStore.AchievementInterface != null)
					{
						if (previousCandy == 0)
						{
							AppStore.AchievementInterface.AwardAchievement("Candy");
						}

						if (previousCandy < NumCandyNeeded /2 && InGame.Instance.Player.NumCandyInBowl >= NumCandyNeeded / 2)
						{
							AppStore.AchievementInterface.AwardAchievement("CandyHalf");
						}
					}
				}
				else
				{
					if (InGame.Instance.Player.NumCandyInBowl == 0)
					{
						InGame.Instance.Player.SayText("This is where we'll put our candy.\nGotta get some, first!");
					}
					else
					{
						// Float division gives the fill fraction. For example, 5 / 11 ≈ 0.45 picks
						// the second message, and at 1.0 or above no message is set.
						float pct = InGame.Instance.Player.NumCandyInBowl / (float) NumCandyNeeded;
						string text = null;

						if (pct < 0.25f)
						{
							text = "We have hardly any candy.\nThis is *not* acceptable!";
						}
						else if (pct < 0.5f)
						{
							text = "We still have less that half\nthe candy I expect. It's not\nnearly enough!";
						}
						else if (pct < 0.75f)
						{
							text = "We're getting there, but still\nneed more candy!";
						}
						else if (pct < 0.9f)
						{
							text = "We're almost there!\nMore candy!";
						}
						else if (pct < 1.0f)
						{
							text = "Only a tiny bit more candy\nand I'll be satisfied!";
						}

						if (text != null)
						{
							InGame.Instance.Player.SayText(text);
						}
					}
				}

				// This check follows both branches and uses exact equality with NumCandyNeeded.
				if (InGame.Instance.Player.NumCandyInBowl == NumCandyNeeded)
				{
					if (AppStore.AchievementInterface != null)
					{
						AppStore.AchievementInterface.AwardAchievement("CandyPlease");
					}

					// The bowl moves up two scaled pixels as the full image is swapped in.
					Y -= PixGame.PixelScale * 2;
					Image = PixGame.Instance.GetImage("CandyBowlFull");

					// The player stays frozen while the two nested lines play, and EndGame runs
					// only after both finish.
					InGame.Instance.Player.Freeze();
					InGame.Instance.Player.SayText("We did it! We have a truly\nepic amount of candy!", 4, () => {
						InGame.Instance.Player.SayText("Time to dig in!", 3, () => {
							InGame.Instance.EndGame();
						});
					});
				}
			}
		}
	}
}

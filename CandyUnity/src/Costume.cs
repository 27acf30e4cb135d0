/*
 * Keeps a static list of costume records, finds one by exact name, and applies a chosen costume to
 * the brother or the player. PutOn picks its target from IsForBrother: it records the name in
 * InGame and in the save state under a matching key, then assigns the costume to that actor. The
 * player also gets a new CostumeAnimation built from the costume.
 */
using System;
using System.Collections.Generic;
using PixelEngine;

namespace Candy
{
	public class Costume
	{
		static List<Costume> costumes = new List<Costume>();
		public static List<Costume> Costumes
		{
			get
			{
				return costumes;
			}
		}

		public static Costume Default;

		public string Name;
		public string ImageName;
		public bool IsForBrother;
		public string[] Conversation;
		public string MirrorText;
		public bool IsCloset = true;

		public static Costume GetCostume(string name)
		{
			foreach(Costume c in costumes)
			{
				if(c.Name == name)
				{
					return c;
				}
			}
			return null;
		}

		public static Costume GetForKid(int kidID)
		{
			foreach (Costume c in costumes)
			{
				// Matches a name made of Kid.Instance.KeyPrefix followed by the id's decimal text.
				// Returns null when no costume has that name.
				if (c.Name == Kid.Instance.KeyPrefix + kidID)
				{
					return c;
				}
			}
			return null;

		}

		public void PutOn()
		{
			Console.WriteLine("putting on " + Name);
			if(IsForBrother)
			{
				InGame.WornCostumeBrother = Name;
				PixSaveState.SetString("WornCostumeBrother", Name);
				Brother.Instance.Costume = this;
			}
			else
			{
				InGame.WornCostume = Name;
				PixSaveState.SetString("WornCostume", Name);
				InGame.Instance.Player.Costume = this;
				InGame.Instance.Player.Animation = new CostumeAnimation(this);
			}
			// The achievement is skipped while InGame.Instance.disablingAchievement is set.
			if (Name == "Cat Brother" && !InGame.Instance.disablingAchievement)
			{
				AppStore.AchievementInterface.AwardAchievement("CatBrother");
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}

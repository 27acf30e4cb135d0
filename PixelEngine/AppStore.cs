using System;

namespace PixelEngine
{
	public enum EAppStore
	{
		TestStore,
		GooglePlay,
		GoogleFireTV,
		NookBooksAndApps,
		XBoxOne,
		PS4
	}

	/// <summary>
	/// The store the game was built for, its ids, and where achievements go (null: nowhere).
	/// </summary>
	public static class AppStore
	{
		public static EAppStore StoreType { get; set; }
		public static IAchievementInterface AchievementInterface { get; set; }
		public static string AppID { get; set; }
		public static string UpsellAppID { get; set; }
	}

	public interface IAchievementInterface
	{
		void AwardAchievement(string achievementName);
	}

	/// <summary>
	/// Achievements through Unity's Social API (whichever platform Social.Active is).
	/// </summary>
	public class UnitySocial : IAchievementInterface
	{
		/// <summary>
		/// Nothing to prepare: the platform behind Social.Active signs the player in itself.
		/// </summary>
		public void Initialize()
		{
		}

		/// <summary>
		/// Reports the achievement as 100 % done.
		/// </summary>
		public void AwardAchievement(string achievementName)
		{
			UnityEngine.Social.ReportProgress(achievementName, 100.0, success => { });
		}
	}
}

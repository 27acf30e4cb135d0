// Plain stand-in for the social platform of Amazon's GameCircle Unity plugin. Nobody is signed in, so every
// achievement report fails.
using System;

public class GameCircleSocial : UnityEngine.SocialPlatforms.ISocialPlatform
{
	public static GameCircleSocial Instance { get; } = new GameCircleSocial();

	public void ReportProgress(string achievementID, double progress, Action<bool> callback)
	{
		callback(false);
	}
}

using AdventureLib;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
	public class StartTests
	{
		[Fact]
		public void HostStartsTheGameInTrialModeAndSkippingTheIntroReachesTheBedroom()
		{
			var runner = Play.Start();

			Assert.IsType<CandyGame>(PixGame.Instance);
			Assert.True(PixGame.Instance.IsTrialMode);
			Assert.IsType<InGame>(PixGame.Instance.CurrentGameState);
			Assert.Equal("FrontYardNeighbor2", AdventureGameState.Instance.CurrentRoom.Name);
			Assert.Equal(EAppStore.TestStore, AppStore.StoreType);
			Assert.Null(AppStore.AchievementInterface);

			runner.Press(UnityEngine.KeyCode.Return);
			runner.Press(UnityEngine.KeyCode.Tab);
			runner.Wait(0.5f);

			Assert.Equal("Bedroom", AdventureGameState.Instance.CurrentRoom.Name);
			Assert.True(PixGame.Instance.IsTrialMode);
		}
	}
}

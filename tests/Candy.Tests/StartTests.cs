/*
 * Starts the game the way the host does and checks that it is CandyGame in trial mode, showing the
 * intro in FrontYardNeighbor2, with the test store and no achievement interface. Two taps then
 * skip the intro and reach the bedroom.
 */
using AdventureLib;
using PixelEngine;
using Xunit;

namespace Candy.Tests
{
	public class StartTests
	{
		[Fact]
		public void HostStartsTheGameInTrialModeAndTappingSkipReachesTheBedroom()
		{
			var runner = Play.Start();

			Assert.IsType<CandyGame>(PixGame.Instance);
			Assert.True(PixGame.Instance.IsTrialMode);
			Assert.IsType<InGame>(PixGame.Instance.CurrentGameState);
			Assert.Equal("FrontYardNeighbor2", AdventureGameState.Instance.CurrentRoom.Name);
			Assert.Equal(EAppStore.TestStore, AppStore.StoreType);
			Assert.Null(AppStore.AchievementInterface);

			// On a touch screen: a first tap shows the Skip button, a tap on it skips the intro.
			runner.Click(10, 500);
			// The first tap does not leave the intro room.
			Assert.Equal("FrontYardNeighbor2", AdventureGameState.Instance.CurrentRoom.Name);
			// The Skip button is found by its drawn text in the last frame's record, and the tap
			// lands 5 pixels inside its top-left corner.
			UnityEngine.DrawnItem skip = UnityEngine.FrameRecord.Items.Find(item => item.IsText && item.Name == "Skip");
			runner.Click(skip.X + 5, skip.Y + 5);
			runner.Wait(0.5f);

			Assert.Equal("Bedroom", AdventureGameState.Instance.CurrentRoom.Name);
			Assert.True(PixGame.Instance.IsTrialMode);
		}
	}
}

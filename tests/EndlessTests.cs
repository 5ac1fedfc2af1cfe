using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
	[Fact]
	public void FirstPlayShowsTheTutorialThenAMatchScoresAndIsSaved()
	{
		Program.Start();
		Do("click EndlessModeButton");
		Assert.True(Active("PauseForFirstUI"));
		Assert.Empty(Blocks);
		Do("click FirstPlayContinueButton", "wait 1.5");
		Assert.Equal(72, Blocks.Count);
		Assert.Equal(2, PlayerPrefs.GetInt("showHowToPlay"));
		Board((2, 3, 0), (6, 3, 0), (4, 0, 1), (4, 9, 2));
		Do("tap 4 3", "wait 1");
		Assert.Equal(new[] { 48, 57 }, Blocks.Keys.OrderBy(k => k));
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
		Assert.Equal(2, Social.scores[Leaderboard.ENDLESS_BEST_SCORE]);
	}
}

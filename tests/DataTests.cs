using System.IO;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void LevelDataRoundTripsThroughStreamingAssets()
	{
		var levels = SaveManager.GetLevelData("UserLevel.json");
		Assert.Equal(100, levels.Length);
		levels[4].time = 77;
		levels[4].refreshtime = 2.5f;
		try
		{
			SaveManager.SaveLevelData("RoundTrip.json", levels);
			var again = SaveManager.GetLevelData("RoundTrip.json");
			Assert.Equal(100, again.Length);
			Assert.Equal(77, again[4].time);
			Assert.Equal(2.5f, again[4].refreshtime);
			Assert.Equal(levels[99].victoryBlockCount, again[99].victoryBlockCount);
		}
		finally
		{
			File.Delete(Path.Combine(Application.streamingAssetsPath, "RoundTrip.json"));
		}
		Assert.Null(SaveManager.GetLevelData("Missing.json"));
	}
}

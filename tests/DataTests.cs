using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void LevelDataRoundTripsThroughStreamingAssets()
	{
		var levels = SaveManager.GetLevelData("UserLevel.json");
		Assert.Equal(100, levels.Length);
		// Level 5's values are edited so the round trip shows changed values come back, not only
		// the file's own.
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
			// Deleted even when an assert fails, so a failed run leaves no RoundTrip.json behind.
			File.Delete(Path.Combine(Application.streamingAssetsPath, "RoundTrip.json"));
		}
		Assert.Null(SaveManager.GetLevelData("Missing.json"));
	}

	[Fact]
	public void RectMoveSnapsPagesAndSettles()
	{
		var move = new RectMove();
		move.XMoveSet(-1, 5, 300, false);
		// Positions are 16.16 fixed point: page -1 of width 300 aims at -300 << 16.
		Assert.Equal(-300 << 16, move.x_aim);
		// The move starts half a page, 300 << 15, past the aim.
		Assert.Equal((-300 << 16) - (300 << 15), move.x);
		for (int i = 0; i < 60; i++)
			move.XMoveUpdate();
		Assert.InRange(move.x_aim - move.x, 0, 3);
		move.XMoveMove(20);
		move.XMoveUp();
		Assert.Equal(-600 << 16, move.x_aim);
		move.XMoveInto();
		move.XMoveMove(-20);
		move.XMoveUp();
		Assert.Equal(-300 << 16, move.x_aim);
		Assert.Equal(0, move.x_v);
		move.XMoveMove(-20);
		move.XMoveUp();
		move.XMoveMove(-20);
		move.XMoveUp();
		// Two drags back from page -1 end at 0, not page +1: the aim stops at 0.
		Assert.Equal(0, move.x_aim);
		move.XMoveSet(-4, 5, 300, true);
		move.XMoveMove(20);
		move.XMoveUp();
		Assert.Equal(-1500 << 16, move.x_aim);
	}

	[Fact]
	public void RewardProgressFliesToItsTargetAndPopTipRisesFadesAndHides()
	{
		StartSeen();
		var reward = new GameObject("Reward");
		reward.transform.position = new Vector3(1f, 2f, 5f);
		var fly = reward.AddComponent<RewardProgress>();
		Assert.Equal(0f, reward.transform.position.z);
		fly.targetPosition = new Vector3(7f, 8f, 0f);
		Host.Wait(0.25f);
		Assert.InRange(reward.transform.position.x, 1.01f, 6.99f);
		Host.Wait(0.6f);
		Assert.True(reward == null);

		VideoAD.instance.PopTip("Get 3 Items");
		var tip = Go("PopTip");
		var start = tip.transform.position;
		Host.Wait(0.5f);
		Assert.InRange(tip.GetComponent<Text>().color.a, 0.01f, 0.99f);
		Assert.True(tip.transform.position.y > start.y);
		Host.Wait(1.6f);
		Assert.False(tip.activeSelf);
		// Once hidden, the tip is back at its start and fully opaque for the next one.
		Assert.Equal(start, tip.transform.position);
		Assert.Equal(1f, tip.GetComponent<Text>().color.a);
		Assert.Equal("Get 3 Items", tip.GetComponent<Text>().text);
	}
}

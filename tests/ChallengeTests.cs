using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : GameTest
{
	static CountTime Clock { get { return CountTime.Instance; } }
	/// <summary>
	/// Zero-based: choosing level 2 on the list gives 1.
	/// </summary>
	static int Level { get { return StaticVariableInChallengeMode.levelCountOfChallengeMode; } }
	static int Goal { get { return int.Parse(InitUserLevel.listVictoryBlockCount[Level]); } }
	static float Bar { get { return Go("RewardBar").GetComponent<Slider>().value; } }
	/// <summary>
	/// The first letter of the sprite name gives the kind, so a name starting with C gives 2.
	/// </summary>
	static int Kind(string image) { return Go(image).GetComponent<Image>().sprite.name[0] - 'A'; }

	static void ToLevelList() { Do("click ToChallengeButton", "wait 1.5", "click ChallengeModeButton"); }

	static int[] Kinds(string row, int count) { return Enumerable.Range(0, count).Select(i => Kind(row + i)).ToArray(); }
	/// <summary>
	/// True when each of the first `pairs` pairs is an even kind followed by the next one up, as 4
	/// then 5.
	/// </summary>
	static bool Paired(int[] kinds, int pairs) { return Enumerable.Range(0, pairs).All(p => kinds[2 * p] % 2 == 0 && kinds[2 * p + 1] == kinds[2 * p] + 1); }

	/// <summary>Pictures left of, right of, below and above cell (4, 3) as the game names them, and filler blocks (H) on rows 8, 7, 0 and 1.</summary>
	static void Around(int filler, params int[] pictures)
	{
		var cells = new[] { (2, 3), (6, 3), (4, 1), (4, 6) };
		// Filler goes 12 to a row, so 20 fills row 8 and the first 8 cells of row 7; past 48 the
		// row index runs beyond the four rows.
		Board(pictures.Select((p, i) => (cells[i].Item1, cells[i].Item2, p)).Concat(Enumerable.Range(0, filler).Select(i => (new[] { 8, 7, 0, 1 }[i / 12], i % 12, 7))).ToArray());
	}

	static void SetTime(float seconds)
	{
		Clock._time = seconds;
		// The short wait lets the clock tick and the timer text redraw before the caller reads it.
		Do("wait 0.1");
	}

	/// <summary>Clears a pair with `seconds` + 0.1 on the clock, leaving the goal's count, and lets the result show.</summary>
	static void Win(float seconds)
	{
		// SetTime's 0.1 s wait takes the extra 0.1 back off, so the pair is cleared with about
		// `seconds` left.
		SetTime(seconds + 0.1f);
		Around(Goal, 0, 0);
		Do("tap 4 3", "wait 8");
	}

	static void Lose()
	{
		// Half a second left, then two seconds so the time runs out and the loss screen has shown.
		SetTime(0.5f);
		Do("wait 2");
	}

	[Fact]
	public void LevelChoiceShowsUnlockedLevelsAndTheChosenLevel()
	{
		// Keys use the zero-based index: 0Score is level 1's best and 1Unlock opens level 2.
		PlayerPrefs.SetInt("1Unlock", 1);
		PlayerPrefs.SetInt("0Score", 50);
		PlayerPrefs.SetInt("1Score", 30);
		StartSeen();
		ToLevelList();
		Assert.Equal("LevelChoice", Host.SceneName);
		// 80 is both bests added, 50 + 30.
		Assert.Equal("80", TextOf("TotalScoreText"));
		Assert.Equal("50", TextOf("Cell1/BestScore"));
		Assert.Equal("30", TextOf("Cell2/BestScore"));
		Assert.Equal("2", TextOf("Level2Text"));
		Assert.False(Active("Cell2/suo"));
		Assert.Equal("3", TextOf("Cell3/SuoNum"));
		Assert.False(Active("Cell3/BestScore"));
		// Level 3 is locked, so clicking it opens nothing.
		Do("click Level3");
		Assert.False(Active("LevelUI"));
		Do("click Level2");
		Assert.False(Active("LevelChoiceUI"));
		Assert.Equal("2", TextOf("LevelTitleEnText"));
		Assert.Equal("≤10", TextOf("GoalText"));
		Assert.Equal("60s", TextOf("TimeText"));
		Assert.Equal("40", TextOf("BlockCountText"));
		Assert.True(Active("Single0") && Active("Single1"));
		Assert.False(Active("Single2") || Active("BlockTypeForDouble"));
		Do("click LevelBackButton");
		Assert.True(Active("LevelChoiceUI"));
		Assert.False(Active("LevelUI"));
		Do("click Level2");
		Assert.False(Active("Single2"));
		var kinds = new[] { Kind("Single0"), Kind("Single1") };
		Do("click PlayButton", "wait 2");
		Assert.Equal("ChallengeMode", Host.SceneName);
		Assert.Equal(1, Level);
		Assert.Equal(40, Blocks.Count);
		var set = SpriteManager.Instance.spriteOfShuiGuo;
		// The board uses only the sprites of the kinds shown on the level page.
		Assert.Equal(kinds.Select(k => set[k]).OrderBy(s => s.name), Blocks.Values.Select(b => b.GetComponent<SpriteRenderer>().sprite).Distinct().OrderBy(s => s.name));
	}

	[Fact]
	public void ChallengeCountsDownAndATapScoresFillsTheBarOrCostsASecond()
	{
		Challenge(1);
		Assert.Equal(40, Blocks.Count);
		Assert.True(Go("Board").GetComponent<BoxCollider2D>().enabled);
		SetTime(42.55f);
		// 42.55 less the 0.1 s wait is 42.45, shown as 42 with a tenth of 4.
		Assert.Equal("42", TextOf("TimerText"));
		Assert.Equal("4", TextOf("TenthText"));
		Do("wait 1");
		Assert.Equal("41", TextOf("TimerText"));
		// Only the two kind-0 pictures match, so they go for 2 points and the 20 filler plus kinds
		// 1 and 2 stay.
		Around(20, 0, 0, 1, 2);
		Do("tap 4 3");
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.Equal(20 + 2, Blocks.Count);
		Do("wait 0.5");
		Assert.Equal(2f, Bar, 3);
		float before = Clock._time;
		Do("tap 4 3");
		// A tap that matches nothing costs 1 s; the two frames of the tap also run off the clock.
		Assert.Equal(1f + 2 * Host.FrameTime, before - Clock._time, 3);
		Assert.Equal("-1s", Cells[4, 3].GetComponentInChildren<TextMesh>().text);
		Assert.Equal("2", TextOf("ScoreText"));
		Do("wait 3.2");
		Assert.InRange(Bar, 0.7f, 1f);
		Do("wait 3");
		Assert.Equal(0f, Bar);
		SetTime(9.55f);
		// 9.55 less the wait is 9.45, shown as 9.
		Assert.Equal("9", TextOf("TimerText"));
		Assert.Equal(0.376f, Go("TimerText").GetComponent<Text>().color.g);
	}

	[Fact]
	public void WinningTurnsTimeIntoPointsUnlocksAndSavesThenNextReplayHome()
	{
		Challenge(1);
		Win(12.78f);
		Assert.True(Active("CongratulationUI"));
		Assert.False(Active("GameOn"));
		Assert.Equal("129", TextOf("CongratulationScoreText"));
		Assert.Equal("129", TextOf("CongratulationBestText"));
		Assert.True(Active("NewBG"));
		Assert.Equal(129, PlayerPrefs.GetInt("0Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("1Unlock"));
		Assert.Equal(129, Social.scores[Leaderboard.LEVEL_TAOTAL_SCORE]);
		Do("click NextButton", "wait 0.1");
		Assert.False(Active("CongratulationUI"));
		Assert.Equal("2", TextOf("LevelTitleEnText"));
		Assert.Equal("≤10", TextOf("GoalText"));
		Assert.True(Active("Single1"));
		Do("click LevelPlayButton", "wait 2");
		Assert.Equal(1, Level);
		Assert.Equal(40, Blocks.Count);
		Assert.Contains(Blocks.Values.First().GetComponent<SpriteRenderer>().sprite, SpriteManager.Instance.spriteOfShuiGuo);
		Win(3.4f);
		Assert.Equal("36", TextOf("CongratulationScoreText"));
		Do("click CongratulationReplayButton", "wait 2");
		Assert.Equal(1, Level);
		Assert.Equal(40, Blocks.Count);
		Assert.False(Active("CongratulationUI"));
		Win(0.5f);
		Assert.Equal("7", TextOf("CongratulationScoreText"));
		// The slower win's 7 does not replace the best of 36, so NewBG stays hidden and 1Score
		// keeps 36.
		Assert.Equal("36", TextOf("CongratulationBestText"));
		Assert.False(Active("NewBG"));
		Assert.Equal(36, PlayerPrefs.GetInt("1Score"));
		Do("click CongratulationHomeButton");
		Assert.Equal("Main", Host.SceneName);
		Do("wait 2", "click ChallengeModeButton");
		// 165 is the two bests, 129 for level 1 and 36 for level 2.
		Assert.Equal("165", TextOf("TotalScoreText"));
		Assert.Equal("36", TextOf("Cell2/BestScore"));
		Assert.False(Active("Cell3/suo"));
		Assert.True(Active("Cell4/suo"));
	}

	[Fact]
	public void TimeOutShowsTheLevelLostInEitherLanguageWithReplayListAndHome()
	{
		PlayerPrefs.SetInt("1Unlock", 1);
		Challenge(1);
		Lose();
		Assert.True(Active("GameOverUI"));
		Assert.False(Active("GameOn"));
		Assert.Equal("Level 1", TextOf("GameOverTextEn"));
		Assert.False(Active("GameOverTextCn"));
		Assert.False(Go("Board").GetComponent<BoxCollider2D>().enabled);
		// Switched before the replay so the next loss screen shows the Chinese line.
		Language("zh-CN");
		Do("click ReplayButton", "wait 2");
		Assert.False(Active("GameOverUI"));
		// Replay keeps the same level, index 0 for level 1.
		Assert.Equal(0, Level);
		Assert.Equal(40, Blocks.Count);
		Lose();
		Assert.Equal("第1关挑战失败", TextOf("GameOverTextCn"));
		Assert.False(Active("GameOverTextEn"));
		Do("click LevelListButton");
		Assert.False(Active("GameOverUI"));
		Assert.True(Active("ListLevel2"));
		Assert.False(Active("ListLevel3"));
		Do("click ListLevel2");
		Assert.False(Active("LevelChoiceUI"));
		Assert.Equal("2", TextOf("LevelTitleCnText"));
		Assert.Equal("60s", TextOf("TimeText"));
		Do("click LevelBackButton");
		Assert.True(Active("LevelChoiceUI"));
		Do("click ListLevel2", "click LevelPlayButton", "wait 2");
		Assert.Equal(1, Level);
		Lose();
		Assert.Equal("第2关挑战失败", TextOf("GameOverTextCn"));
		Do("click GameOverHomeButton");
		Assert.Equal("Main", Host.SceneName);
	}

	[Fact]
	public void TheRatingCountGrowsToSixThenPromptsCloseRestartsItAndYesEndsIt()
	{
		Challenge(1);
		// At 5 a win only raises the count to 6; the prompt shows on the win that finds it at 6.
		PlayerPrefs.SetInt("ShowCommentUICount", 5);
		Win(1);
		Assert.True(Active("CongratulationUI"));
		Assert.False(Active("CommentUI"));
		Assert.Equal(6, PlayerPrefs.GetInt("ShowCommentUICount"));
		Do("click CongratulationReplayButton", "wait 2");
		Win(1);
		Assert.True(Active("CommentUI"));
		Do("click CommentCloseButton");
		Assert.False(Active("CommentUI"));
		// Closing resets the count to 0, so the prompt waits for more wins; the yes button sets -1
		// and the next win leaves it there.
		Assert.Equal(0, PlayerPrefs.GetInt("ShowCommentUICount"));
		PlayerPrefs.SetInt("ShowCommentUICount", 6);
		Do("click CongratulationReplayButton", "wait 2");
		Win(1);
		Printed();
		Do("click CommentYesButton");
		Assert.Contains("open url: https://", Printed());
		Assert.False(Active("CommentUI"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ShowCommentUICount"));
		Do("click CongratulationReplayButton", "wait 2");
		Win(1);
		Assert.False(Active("CommentUI"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ShowCommentUICount"));
	}

	[Fact]
	public void MatchesOfThreeAndFourScoreTheirSizeAndAFullBarAddsTimeKeepingTheOverflow()
	{
		Challenge(1);
		float start = Clock._time;
		// Three kind-0 pictures make a match of three and score 3.
		Around(20, 0, 0, 0, 1);
		Do("tap 4 3", "wait 0.5");
		Assert.Equal("3", TextOf("ScoreText"));
		// Two pairs, kind 0 left and right and kind 1 below and above, add 4 for a score of 7.
		Around(20, 0, 0, 1, 1);
		Do("tap 4 3", "wait 3.2");
		Assert.Equal("7", TextOf("ScoreText"));
		Assert.Equal(20, Blocks.Count);
		Assert.InRange(Bar, 5.7f, 6f);
		Around(20, 2, 2);
		Do("tap 4 3", "wait 0.5");
		// Four of kind 2 score 4; with the 2 just before, the score reaches 13.
		Around(20, 2, 2, 2, 2);
		Do("tap 4 3");
		Assert.Equal("13", TextOf("ScoreText"));
		// The clock ran 0.5 + 3.2 + 0.5 = 4.2 s plus eight frames across the taps, and the full
		// bar gave back 5 s.
		Assert.Equal(5f - 4.2f - 8 * Host.FrameTime, Clock._time - start, 2);
		// What the bar held past full stays in it: it shows 2 after paying out.
		Assert.Equal(2f, Bar, 3);
		Assert.Equal("+5s", Go("RewardBar").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void NoWinAboveTheGoalNoUnlockOnALossAndAMissCanEmptyTheClock()
	{
		Challenge(1);
		// One block more than the goal is left after the pair goes, so there is no win.
		Around(Goal + 1, 0, 0);
		Do("tap 4 3", "wait 3");
		Assert.Equal(Goal + 1, Blocks.Count);
		Assert.False(Active("CongratulationUI"));
		Assert.True(Go("Board").GetComponent<BoxCollider2D>().enabled);
		// 1.05 less the wait leaves about 0.95 s, and the missed tap's 1 s cost runs the clock
		// out.
		SetTime(1.05f);
		Assert.True(Active("GameOn"));
		Do("tap 4 3");
		Assert.Equal("0", TextOf("TimerText"));
		Assert.False(Go("Board").GetComponent<BoxCollider2D>().enabled);
		Do("wait 1.5");
		Assert.True(Active("GameOverUI"));
		// A loss leaves level 2 locked.
		Assert.Equal(0, PlayerPrefs.GetInt("1Unlock"));
		Assert.Equal(1, InitLevelLock.unlockCount);
	}

	[Fact]
	public void KindsShowInOneOrTwoRowsAndSets5And6BelowLevel40ComeInPairs()
	{
		// A fixed seed keeps the random kinds the same on every run.
		UnityEngine.Random.InitState(7);
		for (int i = 1; i < 46; i++)
			PlayerPrefs.SetInt(i + "Unlock", 1);
		StartSeen();
		ToLevelList();
		Do("click Level31");
		Assert.True(Active("Double3"));
		Assert.False(Active("Double4") || Active("BlockTypeForSingle"));
		Assert.Equal(4, Kinds("Double", 4).Distinct().Count());
		Do("click LevelBackButton");
		Assert.False(Active("LevelUI") || Active("Double0"));
		Do("click Level26");
		var kinds = Kinds("Single", 3);
		Assert.False(Active("Single3") || Active("BlockTypeForDouble"));
		Assert.True(Paired(kinds, 1));
		Assert.DoesNotContain(kinds[2], kinds.Take(2));
		Do("click Level7");
		Assert.False(Active("Single2"));
		Do("click LevelBackButton", "click Level36");
		kinds = Kinds("Double", 4);
		Assert.True(Paired(kinds, 2));
		Assert.NotEqual(kinds[0], kinds[2]);
		Do("click LevelBackButton", "click Level7");
		Assert.True(Paired(Kinds("Single", 2), 1));
		// Level 46 is drawn four times and at least one draw must not pair, so pairing is not
		// forced at that level.
		var normal = Enumerable.Range(0, 4).Select(_ =>
		{
			Do("click LevelBackButton", "click Level46");
			Assert.False(Active("Single5"));
			Assert.Equal(5, Kinds("Single", 5).Distinct().Count());
			return Paired(Kinds("Single", 5), 2);
		}).ToList();
		Assert.Contains(false, normal);
		Do("click PlayButton", "wait 2");
		Assert.Equal(67, Blocks.Count);
	}

	[Fact]
	public void TheListScrollsToTheRowOfTheLastUnlockedLevel()
	{
		StartSeen();
		ToLevelList();
		Assert.Equal(0f, Go("LevelList").transform.localPosition.y);
		foreach (var (unlocked, y) in new[] { (16, 0f), (20, 165f), (21, 310f), (95, 3210f) })
		{
			// Unlocks from earlier cases stay set; each case only adds more.
			for (int i = 1; i < unlocked; i++)
				PlayerPrefs.SetInt(i + "Unlock", 1);
			Do("click BackButton", "wait 2", "click ChallengeModeButton");
			Assert.Equal("LevelChoice", Host.SceneName);
			Assert.Equal(y, Go("LevelList").transform.localPosition.y, 2);
		}
	}

	[Fact]
	public void AfterTheLastLevelNextGoesHome()
	{
		// Keys 1Unlock to 99Unlock open levels 2 to 100.
		for (int i = 1; i < 100; i++)
			PlayerPrefs.SetInt(i + "Unlock", 1);
		Challenge(100);
		Assert.Equal(100, Blocks.Count);
		Win(1);
		Assert.True(Active("CongratulationUI"));
		Do("click NextButton");
		Assert.Equal("Main", Host.SceneName);
	}
}

/*
 * Drives endless mode through the scripted command runner, then checks the board, score, saved
 * prefs and panels after each step. Tests build exact layouts with Board, Around and FullBoard,
 * tap a cell, and read Blocks and on-screen texts. A tap on an empty cell compares the nearest
 * block in each of the four directions. The score asserts imply each cleared block is worth one
 * point at first, two once the level moves to 1, and three after picking Type2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
	/// <summary>
	/// Returns the sprite object itself, not its name, so it can be compared against the sprite
	/// arrays on LevelManager.
	/// </summary>
	static Sprite Picture(GameObject block) { return block.GetComponent<SpriteRenderer>().sprite; }

	// The given blocks around cell (4, 5), plus eleven fillers in row 0 off its column.
	static void Around(params (int, int, int)[] blocks)
	{
		// Column 5 is skipped so the upward walk from (4, 5) meets only the given blocks, and the
		// fillers never sit in row 4.
		Board(blocks.Concat(Enumerable.Range(0, 12).Where(c => c != 5).Select(c => (0, c, 7))).ToArray());
	}

	// Every cell but (4, 5), whose four neighbours differ.
	static void FullBoard()
	{
		// Picture is (row + 2 × column) mod 8, so around (4, 5) that gives 5 above, 7 below, 0 to
		// the right and 4 to the left; no pair matches, and (4, 5) is the only empty cell to tap.
		Board(Enumerable.Range(0, 108).Where(i => i != 53).Select(i => (i / 12, i % 12, (i / 12 + 2 * (i % 12)) % 8)).ToArray());
	}

	[Fact]
	public void FirstPlayShowsTheTutorialThenAMatchScoresAndIsSaved()
	{
		Program.Start();
		Do("click EndlessModeButton");
		Assert.True(Active("PauseForFirstUI"));
		Assert.Empty(Blocks);
		// The continue button dismisses the tutorial; after the fill 72 blocks stand, and
		// showHowToPlay is stored as 2, the value StartSeen writes to skip it.
		Do("click FirstPlayContinueButton", "wait 1.5");
		Assert.Equal(72, Blocks.Count);
		Assert.Equal(2, PlayerPrefs.GetInt("showHowToPlay"));
		// From (4, 3) the nearest blocks are (2, 3) and (6, 3) with picture 0, (4, 0) with 1 and
		// (4, 9) with 2. Only the pair goes, leaving keys 48 and 57 (row × 12 + column), and two
		// blocks at level 0 score 2.
		Board((2, 3, 0), (6, 3, 0), (4, 0, 1), (4, 9, 2));
		Do("tap 4 3", "wait 1");
		Assert.Equal(new[] { 48, 57 }, Blocks.Keys.OrderBy(k => k));
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
		Assert.Equal(2, Social.scores[Leaderboard.ENDLESS_BEST_SCORE]);
	}

	[Fact]
	public void SettingsPickTheSetCountAndRefreshTime()
	{
		StartSeen();
		// Two adds and one reduce move the refresh time from its 2.5 default to 2.75, so each
		// press is 0.25.
		Do("click EndlessSettingButton", "click Type7", "click TimeAddButton", "click TimeAddButton", "click TimeReduceButton", "type BlockCountField 30");
		Assert.Equal("几何", TextOf("BlockTypeText"));
		Assert.Equal("2.75", TextOf("RefreshTimeText"));
		Do("click PlayButton", "wait 1");
		Assert.Equal("EndlessMode", Host.SceneName);
		Assert.Equal(7, LevelManager.levelCount);
		Assert.Equal(2.75f, GridCreater.resetTimer);
		Assert.Equal(30, Blocks.Count);
		Assert.All(Blocks.Values, b => Assert.Contains(Picture(b), LevelManager.Instance.spriteOfJiHe));
		// By 3.5 s after Play, one refill at the 2.75 s interval has landed, giving 31.
		Do("wait 2.5");
		Assert.Equal(31, Blocks.Count);
		StartSeen();
		// A count above the 9 × 12 board is held at 108, and a full board opens the revive panel
		// at once.
		Do("click EndlessSettingButton", "type BlockCountField 120", "click PlayButton", "wait 1");
		Assert.Equal(108, Blocks.Count);
		Assert.True(Active("RebornUI"));
	}

	[Fact]
	public void AutoRefreshKeepsTheDefaultsAndAnEmptyCountGives74()
	{
		StartSeen();
		// With the auto refresh toggle on, the typed count and the extra time press are both
		// dropped: the board gets 72 blocks and a 5 s refresh.
		Do("click EndlessSettingButton", "type BlockCountField 30", "click TimeAddButton", "click AutoRefreshToggle", "click PlayButton", "wait 1");
		Assert.Equal(72, Blocks.Count);
		Assert.Equal(5f, GridCreater.resetTimer);
		StartSeen();
		// An empty count field yields 74 blocks with the 2.5 s default time.
		Do("click EndlessSettingButton", "type BlockCountField", "click PlayButton", "wait 1");
		Assert.Equal(74, Blocks.Count);
		Assert.Equal(2.5f, GridCreater.resetTimer);
	}

	[Fact]
	public void ATapClearsTheMatchingNearestNeighboursAndAMissAddsTwo()
	{
		StartSeen();
		Do("click EndlessSettingButton", "click Type2", "click PlayButton", "wait 1.5");
		// Above (4, 5), the block at (2, 5) hides (1, 5), so key 17 stays. The 0 pair at keys 29
		// and 77 clears while (4, 2) and (4, 9) differ, and two blocks at three points each give
		// 6.
		Around((1, 5, 0), (2, 5, 0), (6, 5, 0), (4, 2, 1), (4, 9, 2));
		Do("tap 4 5");
		Assert.False(Blocks.ContainsKey(29) || Blocks.ContainsKey(77));
		Assert.True(Blocks.ContainsKey(17) && Blocks.ContainsKey(50) && Blocks.ContainsKey(57));
		Assert.Equal("6", TextOf("ScoreText"));
		// Two pairs match now, so all four go: twelve more points bring the score to 18, and only
		// the eleven fillers remain.
		Around((2, 5, 0), (6, 5, 0), (4, 2, 1), (4, 9, 1));
		Do("tap 4 5");
		Assert.Equal(11, Blocks.Count);
		Assert.Equal("18", TextOf("ScoreText"));
		// Three 3s clear for nine points, reaching 27; the lone 4 at key 57 stays beside the row 0
		// fillers.
		Around((2, 5, 3), (6, 5, 3), (4, 2, 3), (4, 9, 4));
		Do("tap 4 5");
		Assert.Equal(new[] { 57 }, Blocks.Keys.Where(k => k > 11));
		Assert.Equal("27", TextOf("ScoreText"));
		// All four differ, so nothing clears and the score holds; the miss sound plays once and
		// two blocks are added, 15 + 2 = 17.
		Around((2, 5, 0), (6, 5, 1), (4, 2, 2), (4, 9, 3));
		var misses = SoundController.Instance.falseSource.playCount;
		Do("tap 4 5");
		Assert.Equal(17, Blocks.Count);
		Assert.Equal(misses + 1, SoundController.Instance.falseSource.playCount);
		Assert.Equal("27", TextOf("ScoreText"));
	}

	[Fact]
	public void RefillsComeEachRefreshTimeAndSpeedUpAfterTheLevelsUpdateCount()
	{
		Endless();
		// Seven refills arrive by 40 s after the click, one per 5 s. The eighth, by 41 s, also
		// lifts the level text to 2 and cuts the interval by 0.15 to 4.85.
		Do("wait 4.5");
		Assert.Equal(73, Blocks.Count);
		Do("wait 34");
		Assert.Equal(79, Blocks.Count);
		Assert.Equal("1", TextOf("LevelText"));
		Assert.Equal(5f, GridCreater.resetTimer);
		Do("wait 1");
		Assert.Equal(80, Blocks.Count);
		Assert.Equal("2", TextOf("LevelText"));
		Assert.Equal(4.85f, GridCreater.resetTimer);
	}

	[Fact]
	public void ClearingDownToEightShowsTheNextSetAndLoadsTheNextLevelWithTheScore()
	{
		Endless();
		// Ten blocks stand. Row 4 is otherwise empty, so tapping (4, 3) clears only the 0 pair
		// above and below, leaving exactly eight.
		Board(new[] { (2, 3, 0), (6, 3, 0), (8, 0, 1) }.Concat(Enumerable.Range(5, 7).Select(c => (0, c, 2))).ToArray());
		Do("tap 4 3");
		Assert.Equal(8, Blocks.Count);
		// Each remaining block has been pushed upward with a force of 500 on y.
		Assert.All(Blocks.Values, b => Assert.Equal(500, b.GetComponent<Rigidbody2D>().forces[0].y));
		Do("wait 1.2");
		Assert.True(Active("Types"));
		// After 1.2 s the Types row shows the next set's eight sprites. Three seconds on, level 1
		// begins with 72 blocks from that set and the score of 2 kept.
		var next = LevelManager.Instance.spriteOfShuiGuo;
		Assert.Equal(next, Enumerable.Range(0, 8).Select(i => Go("Type" + i).GetComponent<UnityEngine.UI.Image>().sprite));
		Do("wait 3");
		Assert.Equal(1, LevelManager.levelCount);
		Assert.Equal(72, Blocks.Count);
		Assert.All(Blocks.Values, b => Assert.Contains(Picture(b), LevelManager.Instance.spriteOfShuiGuo));
		Assert.Equal("2", TextOf("ScoreText"));
		// At level 1 each block is worth two, so clearing four identical neighbours adds 8.
		Around((2, 5, 0), (6, 5, 0), (4, 2, 0), (4, 9, 0));
		Do("tap 4 5");
		Assert.Equal("10", TextOf("ScoreText"));
	}

	[Fact]
	public void AFullBoardOffersOneReviveByVideoThenTheRunEnds()
	{
		Endless();
		// One match first gives a nonzero score, so the revive and game over screens can be
		// checked against it.
		Tap(FindMatch());
		var score = TextOf("ScoreText");
		FullBoard();
		// With no pair, the miss fills the last empty cell (108). The first time in a run, this
		// opens the revive panel, whose countdown reads 9 a second later.
		Do("tap 4 5");
		Assert.Equal(108, Blocks.Count);
		Assert.True(Active("RebornUI"));
		Do("wait 1");
		Assert.Equal("9", TextOf("CountDownText"));
		Printed();
		Do("click RebornYesButton", "wait 1");
		Assert.Contains("chartboost rewarded video shown", Printed());
		Assert.False(Active("RebornUI"));
		Assert.Equal(72, Blocks.Count);
		Assert.Equal(score, TextOf("ScoreText"));
		FullBoard();
		// A second full board in the same run skips the revive and ends it; in this first run its
		// score is also the best.
		Do("tap 4 5", "wait 1.2");
		Assert.False(Active("RebornUI"));
		Assert.True(Active("GameOverUI"));
		Assert.Equal(score, TextOf("GameOverScoreText"));
		Assert.Equal(score, TextOf("GameOverBestText"));
		// Replay starts a new run with score 0 and the revive offered again.
		Do("click ReplayButton", "wait 1");
		Assert.Equal("0", TextOf("ScoreText"));
		FullBoard();
		Do("tap 4 5");
		Assert.True(Active("RebornUI"));
	}

	[Fact]
	public void WithoutAVideoAFullBoardEndsTheGameAtOnce()
	{
		// With no video to show, the revive is never offered. Game over follows after 1.2 s, and
		// every block object has been destroyed, which Unity's bool conversion reports as false.
		ChartboostSDK.Chartboost.noFill = true;
		Endless();
		FullBoard();
		Do("tap 4 5");
		Assert.Equal(108, Blocks.Count);
		Assert.False(Active("RebornUI"));
		Do("wait 1.2");
		Assert.True(Active("GameOverUI"));
		Assert.Equal(0, Blocks.Values.Count(b => b));
	}

	[Fact]
	public void DecliningOrLettingTheReviveRunOutShowsGameOverWithTheRecordBanner()
	{
		Endless();
		Tap(FindMatch());
		var score = TextOf("ScoreText");
		FullBoard();
		// Declining the revive gives game over with the new record banner, since no best score was
		// saved before.
		Do("tap 4 5", "click RebornNoButton", "wait 1.2");
		Assert.False(Active("RebornUI"));
		Assert.True(Active("GameOverUI"));
		Assert.Equal(score, TextOf("GameOverScoreText"));
		Assert.True(Active("NewBG"));
		Do("click GameOverHomeButton", "wait 2");
		Assert.Equal("Main", Host.SceneName);
		// A saved best of 1000 is above anything this run reaches, so the banner must stay hidden.
		PlayerPrefs.SetInt("Score", 1000);
		Do("click EndlessModeButton", "wait 1.5");
		Tap(FindMatch());
		FullBoard();
		// No tap here: the next refill lands in the one empty cell, and the full board opens the
		// revive panel on its own.
		Do("wait 5");
		Assert.Equal(108, Blocks.Count);
		Assert.True(Active("RebornUI"));
		// Once the countdown runs out, the revive panel gives way to game over showing the saved
		// best.
		Do("wait 11");
		Assert.False(Active("RebornUI"));
		Assert.True(Active("GameOverUI"));
		Assert.Equal("1000", TextOf("GameOverBestText"));
		Assert.False(Active("NewBG"));
	}
}

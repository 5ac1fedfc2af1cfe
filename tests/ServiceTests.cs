/*
 * Checks the tools, pausing, ads, rewarded videos and in-app purchases in both modes. Tests reach
 * a board through the menu, place known blocks with Place, and then run commands with Play, which
 * asserts the runner returned no message, so a refused command fails there. Ad and video outcomes
 * are read from printed lines after Printed() clears the buffer. Tool counts are checked both on
 * screen and in PlayerPrefs, and cooldowns are forced by writing videoTimecross or videoTimereset
 * relative to Now; SeedFor steers the random draw that picks the interstitial network.
 */
using System;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
	// Seconds since the start of 2015 in local time, the unit of videoTimecross / videoTimereset.
	static int Now() { return (int)((DateTime.Now.Ticks - new DateTime(2015, 1, 1).Ticks) / 10000000); }

	/// <summary>
	/// The runner returns text for refused commands, such as a tap on a frozen board, so an empty
	/// result means every command was taken.
	/// </summary>
	static void Play(params string[] commands) { Assert.Equal("", Do(commands)); }

	static bool Interactable(string name) { return Go(name).GetComponent<Button>().interactable; }

	// Seeds the game's randomness so that AdsManager's next draw picks Chartboost (below 50) or AdMob.
	static void SeedFor(bool chartboost)
	{
		// Tries seeds from 0 upward. The chosen seed is re-applied after the probe draw, so the
		// game's next Range(0, 100) repeats the value just tested.
		for (int seed = 0; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			if (UnityEngine.Random.Range(0, 100) < 50 == chartboost)
			{
				UnityEngine.Random.InitState(seed);
				return;
			}
		}
	}

	// Adds twelve blocks off the tapped rows and columns, keeping the board above the count that ends a level.
	static void Place(params (int, int, int)[] blocks)
	{
		// Values of i from 0 to 5 land in row 0 and 6 to 11 in row 8, both in columns 6 to 11 with
		// pictures i mod 8. No filler sits in row 4 or column 3, where a tap at (4, 3) looks.
		Board(blocks.Concat(Enumerable.Range(0, 12).Select(i => (i < 6 ? 0 : 8, 6 + i % 6, i % 8))).ToArray());
	}

	static void ChallengeFromMenu()
	{
		// Level 1 of the challenge list; the runner must refuse none of the steps.
		Assert.Equal("", PlayLevel(1));
	}

	[Fact]
	public void CrossToolClearsTheNeighboursAndResetShufflesTheBoard()
	{
		// Seed 1 fixes the game's draws, including the later reset shuffle, so the asserts repeat.
		UnityEngine.Random.InitState(1);
		Endless();
		// The four neighbours of (4, 3) all differ, yet the armed cross tool clears them anyway:
		// 16 − 4 = 12 blocks remain, at one point each, and the tool count drops from 10 to 9.
		Place((2, 3, 0), (6, 3, 1), (4, 0, 2), (4, 9, 3));
		Play("click CrossButton", "tap 4 3", "wait 1");
		Assert.Equal(12, Blocks.Count);
		Assert.DoesNotContain(27, Blocks.Keys);
		Assert.Equal("4", TextOf("ScoreText"));
		Assert.Equal("9", TextOf("CrossCountText"));
		Assert.Equal(9, PlayerPrefs.GetInt("CrossToolCount"));
		// Thirty blocks sit on keys 0 to 29 in order. After the reset tool they sit on other keys,
		// still 30 of them, and each object's name still equals its key.
		Board(Enumerable.Range(0, 30).Select(i => (i / 12, i % 12, i % 8)).ToArray());
		Play("click ResetButton", "wait 1");
		Assert.Equal(30, Blocks.Count);
		Assert.NotEqual(Enumerable.Range(0, 30), Blocks.Keys.OrderBy(k => k));
		Assert.All(Blocks, b => Assert.Equal(b.Key.ToString(), b.Value.name));
		Assert.Equal("9", TextOf("ResetCountText"));
		Assert.Equal(9, PlayerPrefs.GetInt("ResetToolCount"));
	}

	[Fact]
	public void PauseStopsTheBoardAndShowsAnInterstitialUntilContinue()
	{
		Endless();
		Place((2, 3, 0), (6, 3, 0));
		Printed();
		// Pausing in endless shows the interstitial at once and disables the tools.
		Play("click PauseButton");
		Assert.True(Active("PauseUI"));
		Assert.Contains("interstitial shown", Printed());
		Assert.False(Interactable("CrossButton"));
		// While paused, the tap is refused and ten seconds bring no refill, so the 14 blocks stay.
		Assert.Equal("the board takes no tap now\n", Do("tap 4 3", "wait 10"));
		Assert.Equal(14, Blocks.Count);
		Play("click ContinueButton", "tap 4 3", "wait 1");
		Assert.False(Active("PauseUI"));
		Assert.Equal("2", TextOf("ScoreText"));
		// After 6 s of play, a refill has put the count back above the 12 fillers.
		Play("wait 6");
		Assert.True(Blocks.Count > 12);
	}

	[Fact]
	public void ChallengePauseHoldsClockAndBoardAndShowsTheInterstitialASecondLater()
	{
		Challenge(1);
		Place((2, 3, 0), (6, 3, 0));
		var time = TextOf("TimerText");
		Printed();
		// In challenge mode the interstitial is not shown on the pause itself but appears during
		// the following wait. The timer text and score stay frozen meanwhile.
		Play("click PauseButton");
		Assert.True(Active("PauseUI"));
		Assert.DoesNotContain("interstitial", Printed());
		Assert.Equal("the board takes no tap now\n", Do("tap 4 3", "wait 3"));
		Assert.Contains("interstitial shown", Printed());
		Assert.Equal(time, TextOf("TimerText"));
		Assert.Equal("0", TextOf("ScoreText"));
		Assert.False(Interactable("ResetButton"));
		Play("click ContinueButton", "tap 4 3", "wait 1");
		Assert.False(Active("PauseUI"));
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.NotEqual(time, TextOf("TimerText"));
	}

	[Fact]
	public void MenusShowABannerAndAVideoGivesThreeTools()
	{
		// With no cross tools left, pressing the tool opens the buy panel with the free video
		// button.
		PlayerPrefs.SetInt("CrossToolCount", 0);
		StartSeen();
		Assert.Contains("admob banner shown", Printed());
		Play("click ToChallengeButton", "wait 1.5", "click ChallengeModeButton");
		Assert.Contains("admob banner shown", Printed());
		// A video closed early grants nothing and hides the loading overlay.
		Chartboost.closeEarly = true;
		Play("click Level1", "click PlayButton", "wait 2", "click CrossButton", "click FreeCrossButton");
		Assert.False(Active("VideoLoading"));
		Assert.Equal("0", TextOf("CrossCountText"));
		Chartboost.closeEarly = false;
		Printed();
		// A full view grants three tools, closes the buy panel, saves the count and stamps
		// videoTimecross with the current seconds, allowing two seconds of drift.
		Play("click FreeCrossButton");
		Assert.Contains("chartboost rewarded video shown", Printed());
		Assert.Equal("Get 3 Items", TextOf("PopTip"));
		Assert.False(Active("VideoLoading"));
		Assert.False(Active("PurchaseCrossUI"));
		Assert.Equal("3", TextOf("CrossCountText"));
		Assert.Equal(3, PlayerPrefs.GetInt("CrossToolCount"));
		Assert.InRange(PlayerPrefs.GetInt("videoTimecross"), Now() - 2, Now());
	}

	[Fact]
	public void PaidRemoveAdsHidesTheButtonsAndSaysSuccess()
	{
		StartSeen();
		Play("click SettingButton");
		Printed();
		// Marks the next purchase as paid, so the remove-ads flow completes within 0.1 s.
		UnityPurchasing.PayNextPurchaseForTest();
		Play("click RemoveAdsButton", "wait 0.1");
		Assert.False(Active("RemoveAdsButton"));
		Assert.False(Active("RestoreButton"));
		Assert.False(Active("BuyLoading"));
		Assert.Equal("success", BuyCallback.instance.popUp.text);
		Assert.Equal(1, PlayerPrefs.GetInt("AdRemoved"));
		Assert.Contains("admob banner hidden", Printed());
	}

	[Fact]
	public void CrossToolCanBeDisarmedAndScoresOnePerNeighbourInChallengeMode()
	{
		Endless();
		Place((2, 3, 0), (6, 3, 0));
		// The second press disarms the tool. The tap on empty (0, 0) is then a plain miss, scoring
		// nothing, adding blocks and leaving the count at 10.
		Play("click CrossButton", "click CrossButton", "tap 0 0", "wait 0.1");
		Assert.Equal("0", TextOf("ScoreText"));
		Assert.True(Blocks.Count > 14);
		Assert.Equal("10", TextOf("CrossCountText"));
		Play("click PauseButton", "click PauseHomeButton");
		ChallengeFromMenu();
		Place((2, 3, 0), (6, 3, 1));
		// In challenge mode the cross tool clears the two neighbours at one point each and still
		// costs one tool.
		Play("click CrossButton", "tap 4 3", "wait 1");
		Assert.Equal(12, Blocks.Count);
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.Equal("9", TextOf("CrossCountText"));
		Assert.Equal(9, PlayerPrefs.GetInt("CrossToolCount"));
	}

	[Fact]
	public void EmptyToolsOpenTheBuyPanelWhichHoldsTheGameUntilBack()
	{
		PlayerPrefs.SetInt("CrossToolCount", 0);
		PlayerPrefs.SetInt("ResetToolCount", 0);
		Endless();
		Place((2, 3, 0), (6, 3, 0));
		// An empty tool opens its buy panel, which disables pause and freezes the board: the tap
		// is refused and ten seconds bring no refill.
		Play("click CrossButton");
		Assert.True(Active("PurchaseCrossUI"));
		Assert.False(Interactable("PauseButton"));
		Assert.Equal("the board takes no tap now\n", Do("tap 4 3", "wait 10"));
		Assert.Equal(14, Blocks.Count);
		Play("click CrossBackButton");
		Assert.False(Active("PurchaseCrossUI"));
		Assert.True(Interactable("PauseButton"));
		Play("click ResetButton");
		Assert.True(Active("PurchaseResetUI"));
		// After backing out, the tap scores and the reset count stays 0, since backing out grants
		// nothing.
		Play("click ResetBackButton", "tap 4 3", "wait 1");
		Assert.False(Active("PurchaseResetUI"));
		Assert.Equal("2", TextOf("ScoreText"));
		Assert.Equal("0", TextOf("ResetCountText"));
		Play("click PauseButton", "click PauseHomeButton");
		ChallengeFromMenu();
		var time = TextOf("TimerText");
		// In challenge mode the buy panel also holds the timer, which runs again after going back.
		Play("click ResetButton", "wait 3");
		Assert.True(Active("PurchaseResetUI"));
		Assert.Equal(time, TextOf("TimerText"));
		Play("click ResetBackButton", "wait 3");
		Assert.NotEqual(time, TextOf("TimerText"));
		Play("click CrossButton");
		Assert.True(Active("PurchaseCrossUI"));
		Play("click CrossBackButton");
		Assert.True(Interactable("PauseButton"));
	}

	[Fact]
	public void VideoCooldownCountsDownAsMinutesAndSecondsThenTheFreeButtonReturns()
	{
		PlayerPrefs.SetInt("CrossToolCount", 0);
		PlayerPrefs.SetInt("ResetToolCount", 0);
		Endless();
		// At 75 s into a 300 s cooldown, the panel shows the remaining 225 s as 03:45, or 03:44 if
		// a second ticks over, and hides the free button.
		PlayerPrefs.SetInt("videoTimecross", Now() - 75);
		Play("click CrossButton");
		Assert.Contains(TextOf("CrossVideoTimeText"), new[] { "03:45", "03:44" });
		Assert.False(Active("FreeCrossButton"));
		// Moving the stamp 302 s back puts it past the cooldown, so the next frame shows the
		// button and hides the countdown.
		PlayerPrefs.SetInt("videoTimecross", Now() - 302);
		Play("wait 0.1");
		Assert.True(Active("FreeCrossButton"));
		Assert.False(Active("CrossVideoTimeText"));
		Play("click CrossBackButton", "click PauseButton", "click PauseHomeButton");
		ChallengeFromMenu();
		Play("click ResetButton", "click FreeResetButton");
		Assert.Equal("3", TextOf("ResetCountText"));
		// The free video gave three resets. Three presses spend them, and the fourth opens the buy
		// panel with the full five-minute cooldown just started.
		Play("click ResetButton", "wait 0.1", "click ResetButton", "wait 0.1", "click ResetButton", "wait 0.1", "click ResetButton");
		Assert.True(Active("PurchaseResetUI"));
		Assert.Contains(TextOf("ResetVideoTimeText"), new[] { "05:00", "04:59" });
		Assert.False(Active("FreeResetButton"));
		PlayerPrefs.SetInt("videoTimereset", Now() - 302);
		Play("wait 0.1");
		Assert.True(Active("FreeResetButton"));
		Assert.False(Active("ResetVideoTimeText"));
	}

	[Fact]
	public void InterstitialGoesToChartboostOrAdmobOnGameOverAndPause()
	{
		Endless();
		// Every cell but (4, 5) holds picture 0, except its four neighbours, which get 1 to 4. The
		// tap cannot match, and declining the revive leads to game over.
		var cells = Enumerable.Range(0, 108).Where(i => i != 4 * 12 + 5).Select(i => (i / 12, i % 12, 0)).ToList();
		cells[cells.IndexOf((3, 5, 0))] = (3, 5, 1);
		cells[cells.IndexOf((5, 5, 0))] = (5, 5, 2);
		cells[cells.IndexOf((4, 4, 0))] = (4, 4, 3);
		cells[cells.IndexOf((4, 6, 0))] = (4, 6, 4);
		Board(cells.ToArray());
		Printed();
		Play("tap 4 5", "click RebornNoButton", "wait 3");
		Assert.True(Active("GameOverUI"));
		Assert.Contains("interstitial shown", Printed());
		Play("click ReplayButton", "wait 1.5");
		// Each pause shows at most one interstitial, chosen by the seeded draw: below 50 picks
		// Chartboost, otherwise AdMob.
		SeedFor(true);
		Play("click PauseButton", "click ContinueButton");
		Assert.Equal("chartboost interstitial shown\n", Printed());
		SeedFor(false);
		Play("click PauseButton", "click ContinueButton");
		Assert.Equal("admob interstitial shown\n", Printed());
		SeedFor(false);
		Play("click PauseButton", "click ContinueButton");
		// The second AdMob pick in a row prints nothing, and the next one shows again.
		Assert.Equal("", Printed());
		SeedFor(false);
		Play("click PauseButton", "click ContinueButton");
		Assert.Equal("admob interstitial shown\n", Printed());
		// With Chartboost unfilled, a Chartboost pick shows nothing at all rather than moving on
		// to AdMob.
		Chartboost.noFill = true;
		SeedFor(true);
		Play("click PauseButton", "click ContinueButton");
		Assert.Equal("", Printed());
	}

	[Fact]
	public void RemovedAdsShowNoBannerOrInterstitialUntilResetAd()
	{
		// With AdRemoved saved, the settings panel hides both purchase buttons, and no banner or
		// interstitial appears on the menu, in endless play or on pause.
		PlayerPrefs.SetInt("AdRemoved", 1);
		StartSeen();
		Play("click SettingButton");
		Assert.False(Active("RemoveAdsButton"));
		Assert.False(Active("RestoreButton"));
		Play("click HomeButton", "wait 1.5", "click EndlessModeButton", "wait 1.5", "click PauseButton", "wait 2", "click PauseHomeButton", "wait 2");
		var printed = Printed();
		Assert.DoesNotContain("banner shown", printed);
		Assert.DoesNotContain("interstitial", printed);
		// The build date button also clears the removed-ads state: the buttons return, the banner
		// shows, and pausing gives an interstitial again.
		Play("click SettingButton", "click BuildDateButton");
		Assert.True(Active("RemoveAdsButton"));
		Assert.True(Active("RestoreButton"));
		Assert.Contains("admob banner shown", Printed());
		Play("click HomeButton", "wait 1.5", "click EndlessModeButton", "wait 1.5", "click PauseButton");
		Assert.Contains("interstitial shown", Printed());
	}

	[Fact]
	public void FailedVideoSaysNoResourcesAndTipsFollowTheLanguage()
	{
		PlayerPrefs.SetInt("CrossToolCount", 0);
		PlayerPrefs.SetInt("ResetToolCount", 0);
		// With no video fill, the tip says so and the panel stays; no tool is granted, and
		// videoTimereset stays unset at 0.
		Chartboost.noFill = true;
		Endless();
		Play("click ResetButton", "click FreeResetButton");
		Assert.Equal("No resources", TextOf("PopTip"));
		Assert.False(Active("VideoLoading"));
		Assert.True(Active("PurchaseResetUI"));
		Assert.Equal("0", TextOf("ResetCountText"));
		Assert.Equal(0, PlayerPrefs.GetInt("videoTimereset"));
		// Switching culture mid-run changes the tips from their next display on.
		Language("zh-CN");
		Play("click ResetBackButton", "click PauseButton", "click PauseHomeButton", "wait 2", "click EndlessModeButton", "wait 1.5", "click ResetButton", "click FreeResetButton");
		Assert.Equal("暂无视频资源", TextOf("PopTip"));
		Chartboost.noFill = false;
		Play("click FreeResetButton");
		Assert.Equal("获得3个道具", TextOf("PopTip"));
		Assert.Equal("3", TextOf("ResetCountText"));
		UnityPurchasing.PayNextPurchaseForTest();
		// A paid cross pack shows the ten-tool message in the current language.
		Play("click CrossButton", "click BuyCrossButton", "wait 0.1");
		Assert.Equal("获得10个道具", TextOf("PopUpText"));
	}

	[Fact]
	public void UnpaidPurchasesGrantNothingAndPaidPacksGoToTheModeThatAsked()
	{
		PlayerPrefs.SetInt("CrossToolCount", 0);
		PlayerPrefs.SetInt("ResetToolCount", 0);
		StartSeen();
		Play("click SettingButton");
		// Clicking through Host directly, with no wait, catches the BuyLoading overlay before the
		// store answers.
		Host.Click(Go("RemoveAdsButton"));
		Assert.True(Active("BuyLoading"));
		// Neither the unpaid purchase nor restore grants ad removal, and the prefs and AdsManager
		// agree.
		Play("wait 0.1", "click RestoreButton", "wait 0.1");
		Assert.False(Active("BuyLoading"));
		Assert.True(Active("RemoveAdsButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdRemoved"));
		Assert.False(AdsManager.instance.ad_removed);
		Play("click HomeButton", "wait 1.5", "click EndlessModeButton", "wait 1.5", "click CrossButton", "click BuyCrossButton", "wait 0.1");
		Assert.False(Active("BuyLoading"));
		Assert.True(Active("PurchaseCrossUI"));
		Assert.Equal("0", TextOf("CrossCountText"));
		UnityPurchasing.PayNextPurchaseForTest();
		// Once paid, the cross pack adds ten, closes its panel and re-enables pause.
		Play("click BuyCrossButton", "wait 0.1");
		Assert.False(Active("PurchaseCrossUI"));
		Assert.Equal("Get 10 Items", TextOf("PopUpText"));
		Assert.Equal("10", TextOf("CrossCountText"));
		Assert.Equal(10, PlayerPrefs.GetInt("CrossToolCount"));
		Assert.True(Interactable("PauseButton"));
		Play("click PauseButton", "click PauseHomeButton");
		ChallengeFromMenu();
		UnityPurchasing.PayNextPurchaseForTest();
		// A reset pack bought in challenge mode lands on the reset tool, and the ten cross tools
		// bought in endless are still there.
		Play("click ResetButton", "click BuyResetButton", "wait 0.1");
		Assert.False(Active("PurchaseResetUI"));
		Assert.True(Active("PopUpPanel"));
		Assert.Equal("10", TextOf("ResetCountText"));
		Assert.Equal("10", TextOf("CrossCountText"));
		Assert.Equal(10, PlayerPrefs.GetInt("ResetToolCount"));
	}
}

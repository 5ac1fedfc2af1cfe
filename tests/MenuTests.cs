using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Walks up one directory at a time from the test binaries until a folder holding
	/// stubs/moregame-server appears, so the tests work from any build output depth.
	/// </summary>
	static string ServerFolder()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "moregame-server")))
			dir = dir.Parent;
		return Path.Combine(dir.FullName, "stubs", "moregame-server");
	}

	/// <summary>
	/// Every AudioSource currently found, used to check mute on all of them at once.
	/// </summary>
	static AudioSource[] Sources() { return (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)); }

	[Fact]
	public void FirstLaunchSeedsDefaultsShowsScoresAndSwitchesPanels()
	{
		PlayerPrefs.SetInt("Score", 120);
		PlayerPrefs.SetInt("0Score", 30);
		PlayerPrefs.SetInt("5Score", 12);
		Program.Start();
		// A first launch writes these defaults: tutorial flag 3, sound on, and ten of each tool.
		Assert.Equal(new[] { 3, 1, 10, 10 }, new[] { "showHowToPlay", "Sound", "ResetToolCount", "CrossToolCount" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(100, SaveManager.instance.levelData.Length);
		Assert.Equal("120", TextOf("EndlessBestScore"));
		Do("click ToChallengeButton");
		Assert.False(Active("EndlessModePanel"));
		// The challenge total sums the per-level keys, 0Score 30 + 5Score 12 = 42, while the
		// endless best comes from Score.
		Assert.Equal("42", TextOf("ChallengeTotalScore"));
		// Pressed during the panel switch, the button is refused, and the runner returns that
		// message instead of acting.
		Assert.Equal("ChallengeModeButton takes no press now\n", Do("click ChallengeModeButton"));
		Do("wait 1.5", "click ToEndlessButton", "wait 1.5", "click SettingButton");
		Assert.False(Active("GameStartUI"));
		Do("click HomeButton");
		Assert.True(Active("EndlessModePanel"));
		Assert.False(Active("SettingUI"));
	}

	[Fact]
	public void ChinesePhoneGetsChineseTextsLogoAndMoreGames()
	{
		Language("zh-CN");
		Build.MoreGameUrl = "file://" + ServerFolder();
		Program.Start();
		Assert.True(Active("EndlessTitleCn"));
		Assert.False(Active("EndlessTitleEn"));
		Assert.Equal("logo-cn", Go("Logo").GetComponent<Image>().sprite.name);
		Do("click SettingButton", "wait 1.5", "click MoreGamesButton");
		Assert.Equal("更多游戏", TextOf("HeadTitleText"));
		Assert.Equal("彩色连线", TextOf("MoreGameCellInstance_2/TitleText"));
		Assert.Equal("进入", TextOf("MoreGameCellInstance_2/EnterText"));
	}

	[Fact]
	public void SoundOffMutesEverySourceInEveryScene()
	{
		StartSeen();
		Do("click SettingButton", "wait 1.5", "click SoundOnButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Active("SoundOffButton"));
		// With sound off every source is muted, and the same holds in the 8-source endless scene
		// and the level list.
		Assert.All(Sources(), s => Assert.True(s.mute));
		Do("click HomeButton", "wait 1.5", "click EndlessModeButton");
		Assert.Equal(8, Sources().Length);
		Assert.All(Sources(), s => Assert.True(s.mute));
		Do("click PauseButton", "click PauseHomeButton", "wait 1.5", "click ToChallengeButton", "wait 1.5", "click ChallengeModeButton");
		Assert.All(Sources(), s => Assert.True(s.mute));
		// Turning sound back on from the challenge pause panel unmutes all ten sources there and
		// stores Sound 1.
		Do("click Level1", "click PlayButton", "wait 1", "click PauseButton", "click SoundOffButton");
		Assert.Equal(10, Sources().Length);
		Assert.All(Sources(), s => Assert.False(s.mute));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void LeaderboardsGetTheScoresAndShow()
	{
		PlayerPrefs.SetInt("Score", 80);
		PlayerPrefs.SetInt("3Score", 25);
		Program.Start();
		Assert.True(Social.localUser.authenticated);
		Printed();
		Do("click LeaderboardButton");
		// The button reports the endless best and the sum of per-level scores to their two boards.
		Assert.Equal("leaderboards: YOUR_ENDLESS_BEST_SCORE_LEADERBOARD_ID 80, YOUR_LEVEL_TOTAL_SCORE_LEADERBOARD_ID 25\n", Printed());
		PlayerPrefs.SetInt("4Score", 5);
		// After a level score is added, reporting again raises the level total to 25 + 5 = 30.
		BuyCallback.instance.OnShowLeaderboard();
		Assert.Contains("leaderboards: ", Printed());
		Do("click LeaderboardButton");
		Assert.Equal(30, Social.scores[Leaderboard.LEVEL_TAOTAL_SCORE]);
	}

	[Fact]
	public void MoreGamesComeFromTheLoopbackServer()
	{
		// Binding to port 0 makes the OS pick a free port, which is released at once so the child
		// server can take it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using var server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + ServerFolder()) { RedirectStandardError = true, RedirectStandardOutput = true });
		try
		{
			// Polls up to 100 times, 50 ms apart (about 5 s), until the server accepts a
			// connection.
			for (int i = 0; i < 100 && !Listening(port); i++)
				Thread.Sleep(50);
			Build.MoreGameUrl = "http://127.0.0.1:" + port;
			StartSeen();
			// Start has already fetched the list and an icon and saved them under the persistent
			// data path.
			var saved = Application.persistentDataPath;
			Assert.True(File.Exists(Path.Combine(saved, "moregame.json")));
			Assert.True(File.Exists(Path.Combine(saved, "colorlines.png")));
			Do("click SettingButton", "wait 1.5", "click MoreGamesButton");
			Assert.Equal(new[] { "Stack Blocks", "Color Lines", "Number Merge" }, Go("MoreGameTable").GetComponentsInChildren<MoreGameCell>().Select(c => c.titleText.text));
			Assert.Equal("3", TextOf("MoreGameCellInstance_3/NumberText"));
			Assert.Equal(64, Go("MoreGameCellInstance_1/Icon").GetComponent<Image>().sprite.texture.width);
			// Of these presses, two print an open url line, the enter press logs the clicked app's
			// id, and close hides the panel.
			Do("click MoreGameCellInstance_2/EnterButton", "click MoreGameStoreButton", "click MoreGameLinkButton", "click MoreGameCloseButton");
			Assert.Contains("--on clicked com.example.colorlines", Logged());
			Assert.Equal(2, Printed().Split('\n').Count(l => l.StartsWith("open url: ")));
			Assert.False(Active("MoreGameUI"));
		}
		finally
		{
			// The child server is stopped even when an assert fails.
			server.Kill();
		}
	}

	/// <summary>
	/// True once a TCP connect to the port succeeds; a refused connect raises SocketException,
	/// meaning the server is not yet listening.
	/// </summary>
	static bool Listening(int port)
	{
		try
		{
			using var client = new TcpClient("127.0.0.1", port);
			return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	[Fact]
	public void MoreGamesReadCachedIconsAndSkipAFailedList()
	{
		// A fresh temp path that does not exist yet, so the first Start finds no list and saves
		// nothing.
		var site = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
		Build.MoreGameUrl = "file://" + site;
		StartSeen();
		Assert.Empty(MoreGameDataSource.instance.cellList);
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "moregame.json")));
		Directory.CreateDirectory(Path.Combine(site, "utilpro"));
		File.Copy(Path.Combine(ServerFolder(), "utilpro", "moregame.gdo"), Path.Combine(site, "utilpro", "moregame.gdo"));
		// Icons go straight into the persistent data path, so the next Start reads them from
		// there, as the log line checked below shows.
		foreach (var icon in Directory.GetFiles(Path.Combine(ServerFolder(), "utilpro", "more")))
			File.Copy(icon, Path.Combine(Application.persistentDataPath, Path.GetFileName(icon)));
		Program.Start();
		// The site is deleted right after Start, so the three cells prove the list was read during
		// Start itself.
		Directory.Delete(site, true);
		Assert.Equal(3, MoreGameDataSource.instance.cellList.Count);
		Assert.All(MoreGameDataSource.instance.cellList.Cast<MoreGameCellInfo>(), info => Assert.Equal(64, info.tex.height));
		Assert.Contains("colorlines.png exist local", Logged());
	}

	[Fact]
	public void ShareGoesToThePhonesShareSheet()
	{
		StartSeen();
		Do("click SettingButton", "wait 1.5", "click ShareButton");
		Assert.Contains("share sheet: title: 我的分享！ | subject:  | text: 快来和我一起玩吧.  www.game-site.example\n", Printed());
	}

	[Fact]
	public void LoadNextSceneShowsTheOverlayUntilTheSceneSwitches()
	{
		StartSeen();
		// The loading overlay appears at once; the scene still reads Main after one frame and
		// switches within 0.1 s.
		BuyCallback.instance.LoadNextScene("LevelChoice");
		Assert.True(Active("BuyLoading"));
		Host.Frame();
		Assert.Equal("Main", Host.SceneName);
		Do("wait 0.1");
		Assert.Equal("LevelChoice", Host.SceneName);
		VideoAD.instance.LoadingActive();
		Assert.True(Active("VideoLoading"));
		VideoAD.instance.LoadingInactive();
		Assert.False(Active("VideoLoading"));
	}

	[Fact]
	public void BuildDateShowsTheBuildTimeAndHidesAgain()
	{
		StartSeen();
		Do("click SettingButton", "wait 1.5", "click BuildDateButton");
		// The build time must fall within the last 30 days and show in the current culture's
		// general short pattern; a second press empties the text.
		Assert.InRange(BuildDate.Date(), DateTime.Now.AddDays(-30), DateTime.Now.AddMinutes(1));
		Assert.Equal(BuildDate.Date().ToString("g"), TextOf("BuildDateText"));
		Do("click BuildDateButton");
		Assert.Equal("", TextOf("BuildDateText"));
	}
}

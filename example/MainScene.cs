/*
 * Builds the Main menu scene. It creates the start panel with the endless and challenge mode
 * panels, plus hidden panels for settings, endless-mode setup and more games. Most handlers live
 * in ButtonManager on Managers. IAP, Rate and GPShare are taken from the canvas where Services
 * added them. The more-games table takes its cell template from a prefab built last.
 */
using System.Linq;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The Main scene: the menu with its two mode panels, settings and the more-games list.</summary>
public static class MainScene
{
	public static void Create()
	{
		var canvas = Canvas("Canvas");
		Services(canvas);
		// IAP is fetched from the canvas because Services added it there.
		var iap = canvas.GetComponent<IAP>();
		var managers = Obj("Managers");
		var menu = managers.AddComponent<ButtonManager>();
		managers.AddComponent<BannerShow>();
		managers.AddComponent<UserLevelManager>();
		var endlessSetting = managers.AddComponent<EndLessMdSettingMgr>();
		// MoreGameUrl is read when the scene is built, so the environment override that
		// Program.Main sets before Start takes effect.
		managers.AddComponent<ConfigDownload>().baseUrl = MoreGameUrl;
		var moreGame = managers.AddComponent<MoreGame>();
		var resetAD = managers.AddComponent<ResetAD>();

		var music = Obj("BGMusic");
		menu.BGSource = Audio(music);
		// The AudioSource is added before the music object becomes a prefab, so the prefab already
		// has it.
		Host.MakePrefab(music);
		menu.buttonSource = Audio(managers);
		Animations(menu);

		var start = Panel("GameStartUI", canvas);
		menu.gameStartUI = start;
		Picture("Logo", start);
		var endless = Panel("EndlessModePanel", start);
		menu.endlessMode = endless;
		Bilingual("EndlessTitle", endless, "无尽模式", "Endless Mode");
		Label("EndlessBestScore", endless).gameObject.AddComponent<GetBestScore>();
		menu.endlessModeButton = Button("EndlessModeButton", endless, menu.OnClickedOfEndlessModeButton).gameObject;
		Button("ToChallengeButton", endless, menu.OnClickedOfChallengeButtonInEndlessMode);
		Button("EndlessSettingButton", endless, endlessSetting.ClickEndlessModeBtn);
		var challenge = Panel("ChallengeModePanel", start);
		menu.challengeMode = challenge;
		Bilingual("ChallengeTitle", challenge, "挑战模式", "Challenge Mode");
		Label("ChallengeTotalScore", challenge).gameObject.AddComponent<GetBestScoreOfChallengeMode>();
		menu.challengeModeButton = Button("ChallengeModeButton", challenge, menu.OnClickedOfChallengeModeButton).gameObject;
		Button("ToEndlessButton", challenge, menu.OnClickedOfEndlessButtonInChallengeMode);
		menu.leaderboards_Btn = Button("LeaderboardButton", start, menu.ClickLeaderBoardBtn);
		menu.setting_Btn = Button("SettingButton", start, menu.OnClickedOfSettingButton);

		var moreGameUI = Panel("MoreGameUI", canvas, false);
		var setting = Panel("SettingUI", canvas, false);
		menu.settingUI = setting;
		Bilingual("SettingTitle", setting, "设置", "Settings");
		Button("HomeButton", setting, menu.OnClickedOfHomeButton);
		menu.SoundOnButton = Button("SoundOnButton", setting, menu.OnClickedOfSoundButton).gameObject;
		menu.SoundOffButton = Button("SoundOffButton", setting, menu.OnClickedOfSoundOffButton).gameObject;
		menu.comment_Btn = Button("CommentButton", setting, canvas.GetComponent<Rate>().RateStar);
		// The more-games button opens its panel directly, without going through ButtonManager.
		menu.moregames_Btn = Button("MoreGamesButton", setting, () => moreGameUI.SetActive(true));
		var remove = Button("RemoveAdsButton", setting, iap.Remove_Ads);
		var restore = Button("RestoreButton", setting, iap.Restore_IAP);
		menu.removeBtn = remove.gameObject;
		menu.restoreBtn = restore.gameObject;
		// The chained assignments give IAP and ResetAD the same remove-ads and restore buttons.
		iap.removeADButton = resetAD.removeADButton = remove;
		iap.restoreButton = resetAD.restoreButton = restore;
		Button("ShareButton", setting, canvas.GetComponent<GPShare>().OnShare);
		// The build date button is wired to ResetAD's AdLogSwitch, not to a menu handler.
		Button("BuildDateButton", setting, resetAD.AdLogSwitch);
		Label("BuildDateText", setting).gameObject.AddComponent<BuildDate>();

		var settingUI = Panel("EndlessSettingUI", canvas, false);
		endlessSetting.endlessMdSettingUI = settingUI;
		// Ten type buttons are created, as many as SetNames has entries, and none of them gets a
		// listener here.
		endlessSetting.TypeBtns = Enumerable.Range(0, 10).Select(i => Button("Type" + i, settingUI, null)).ToArray();
		endlessSetting.LevelCountText = Label("BlockTypeText", settingUI);
		endlessSetting.NumberInputField = Obj("BlockCountField", settingUI).AddComponent<InputField>();
		endlessSetting.timeText = Label("RefreshTimeText", settingUI);
		Button("TimeAddButton", settingUI, endlessSetting.ClickAddBtn);
		Button("TimeReduceButton", settingUI, endlessSetting.ClickReduceBtn);
		endlessSetting.AutoRefreshToggle = Obj("AutoRefreshToggle", settingUI).AddComponent<Toggle>();
		Button("PlayButton", settingUI, endlessSetting.ClickPlayBtn);

		var table = moreGameUI.AddComponent<MoreGameTableViewController>();
		table.moreGameUI = moreGameUI;
		var head = Obj("HeadTitle", moreGameUI);
		Label("HeadTitleText", head, "更多游戏");
		table.m_tableView = Obj("MoreGameTable", moreGameUI).AddComponent<TableView>();
		Button("MoreGameCloseButton", moreGameUI, table.CloseMoreGame);
		Button("MoreGameStoreButton", moreGameUI, table.ShowMoreGame);
		Button("MoreGameLinkButton", moreGameUI, moreGame.MoreGameLink);
		var cell = Obj("MoreGameCell");
		((RectTransform)cell.transform).sizeDelta = new Vector2(600f, 120f);
		var cellInfo = cell.AddComponent<MoreGameCell>();
		cellInfo.titleText = Label("TitleText", cell);
		cellInfo.subTitleText = Label("SubTitleText", cell);
		cellInfo.iconImage = Picture("Icon", cell);
		cellInfo.numberText = Label("NumberText", cell);
		cellInfo.enterButton = Button("EnterButton", cell, null);
		Label("EnterText", cellInfo.enterButton.gameObject, "进入");
		// The table's cell template is the MoreGameCell component. The cell becomes a prefab only
		// after all its parts are added.
		table.m_cellPrefab = cellInfo;
		Host.MakePrefab(cell);
	}
}

/*
 * Builds the ChallengeMode scene in code. It makes a canvas with the shared services, a board
 * controller and a grid, and then the panels for play, pause, game over, the win screen, level
 * details and the level list. One GridCenter object, the board object and the canvas are handed to
 * several components, so all of them point at the same instances. Build's helpers set many fields
 * by name through reflection or dynamic, so a renamed component field fails only when the scene is
 * created. Canvas must run first, because it empties Build.Panels, the list that "show" prints.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The ChallengeMode scene: the chosen level's board against the clock, the reward bar, the win and
/// game-over panels, and the level panel and level list for the next game.
/// </summary>
public static class ChallengeScene
{
	public static void Create()
	{
		// Canvas clears Build.Panels, so any Panel made before this call would be left out of the
		// panel list that "show" prints.
		var canvas = Canvas("GameUI");
		Services(canvas);
		// The same Sprite arrays feed both BlockPrefabs and SpriteManager, so a block's sprite
		// name is the same letter, A to H, that the manager holds for that set.
		var sets = SpriteSets();
		// Controller leaves the board's BoxCollider2D disabled, so the board ignores taps until
		// the collider is enabled.
		var game = Controller<GameControllerOfChallengeMode>("Board");
		var board = game.gameObject;
		var minus = Obj("ReduceTimeText");
		minus.AddComponent<TextMesh>();
		// The time penalty text is a TextMesh prefab, not a UI Text on the canvas.
		game.reduceTimeText = Host.MakePrefab(minus);
		// Grid places GridCenter at (-6, -8, 0). That one object is then handed to the game, the
		// creater, the level manager and the button manager.
		var grid = Grid<GridCreaterOfChallengeMode>(out var gridCenter);
		game.gridCenter = gridCenter;
		grid.gridGap = 1.5f;
		grid.gamecontroller = board;

		var managers = Obj("Managers");
		var creater = managers.AddComponent<BlockCreaterOfChallengeMode>();
		// PerSet looks up randomBlockTypeOfSeKuai and the other nine fields by name, so entry i of
		// BlockPrefabs lands on the field for SetNames[i]. A missing field makes GetField return
		// null, and the SetValue call then throws.
		PerSet(creater, "randomBlockTypeOf", BlockPrefabs(sets));
		creater.gridCenter = gridCenter;
		var pictures = managers.AddComponent<SpriteManager>();
		PerSet(pictures, "spriteOf", sets);
		// Sources gives each public AudioSource field of the sound controller its own new source
		// on Managers.
		Sources(managers.AddComponent<SoundControllerOfChallengeMode>());
		var level = managers.AddComponent<LevelManagerOfChallengeMode>();
		level.gameController = board;
		level.gridCenter = gridCenter;
		level.gameUI = canvas;

		var gameOn = Panel("GameOn", canvas);
		// The Image is turned off so GameOn draws no background, yet it stays active and appears
		// in the panel list.
		gameOn.GetComponent<Image>().enabled = false;
		level.gameOnUI = gameOn;
		game.scoreText = Label("ScoreText", gameOn, "0");
		var clock = Obj("Clock", gameOn);
		var time = clock.AddComponent<CountTime>();
		time.timer = Label("TimerText", clock);
		time.maohao = Label("DotText", clock, ".");
		time.milliSecondTimer = Label("TenthText", clock);
		time.s = Label("SecondsText", clock, "s");
		// CountTime gets the very Text the controller writes the score into, not a copy.
		time.ScoreofGameOnText = game.scoreText;
		time.best = Obj("Best", gameOn);
		time.timeText = clock;
		time.addPoint = TextPrefab("AddPoint");
		level.rewardBar = Obj("RewardBar", gameOn);
		level.rewardBar.AddComponent<Slider>();
		level.rewardBar.AddComponent<CountRewardTimer>().addTimeText = TextPrefab("AddTimeText");
		// ToolButtons becomes the parent that Tools puts the cross and reset buttons under.
		level.toolButton = Obj("ToolButtons", gameOn);

		var pause = Panel("PauseUI", canvas, false);
		var over = Panel("GameOverUI", canvas, false);
		level.gameOverUI = over;
		level.gameOver_text_Ch = Label("GameOverTextCn", over, "", "Chinese").gameObject;
		level.gameOver_text_En = Label("GameOverTextEn", over, "", "English").gameObject;
		var win = Panel("CongratulationUI", canvas, false);
		// The same win panel goes to the level manager, CountTime and the button manager.
		level.CongratulationUI = time.congratulationUI = win;
		Bilingual("CongratulationTitle", win, "挑战成功", "Level Complete");
		level.scoreText = Label("CongratulationScoreText", win);
		level.bestScoreText = Label("CongratulationBestText", win);
		level.NewBg = Picture("NewBG", win, false).gameObject;
		var levelUI = Panel("LevelUI", canvas, false);
		var levelChoice = Panel("LevelChoiceUI", canvas, false);
		var detail = managers.AddComponent<ShowDetailInLevelUI>();
		// Here SpriteManager is the pictures component, so it receives the 7 single and 8 double
		// block slots.
		LevelDetails(detail, pictures, levelUI);

		var buttons = managers.AddComponent<ButtonManagerOfChallengeMode>();
		buttons.ButtonSource = Audio(managers);
		Animations(buttons);
		buttons.countTime = clock;
		buttons.congratulationUI = win;
		buttons.pauseUI = pause;
		buttons.gameUI = canvas;
		buttons.gameOverUI = over;
		buttons.backGround = board;
		buttons.levelChoiceUI = levelChoice;
		buttons.gameOn = gameOn;
		buttons.levelUI = levelUI;
		buttons.levelManager = managers;
		buttons.gameController = board;
		buttons.gridCenter = gridCenter;
		buttons.pauseButton = Button("PauseButton", gameOn, buttons.ClickPauseButtonInGameOnUI);
		// Tools sets buttons.pauseForFirstUI, which the next line uses as a parent, so that line
		// must stay after this call.
		Tools(buttons, canvas, level.toolButton);
		Button("FirstPlayContinueButton", buttons.pauseForFirstUI, buttons.ClickContinueButtonInPauseUI);
		Button("ContinueButton", pause, buttons.ClickContinueButtonInPauseUI);
		Button("PauseHomeButton", pause, buttons.ClickHomeButtonInPauseUI);
		Button("SoundOnButton", pause, buttons.OnClickedOfSoundButton);
		Button("SoundOffButton", pause, buttons.OnClickedOfSoundOffButton);
		Button("ReplayButton", over, buttons.ClickReplayButtonInGameOverUI);
		Button("GameOverHomeButton", over, buttons.ClickHomeButtonInGameOverUI);
		var toList = Button("LevelListButton", over, buttons.ClickLevelChoiceButtonInGameOverUI);
		// The list button gets a second listener, which opens levelChoice after the manager's own
		// handler.
		toList.onClick.AddListener(() => levelChoice.SetActive(true));
		Button("NextButton", win, buttons.ClickNextButtonIncongratulationUI);
		Button("CongratulationReplayButton", win, buttons.ClickReplayButtonIncongratulationUI);
		Button("CongratulationHomeButton", win, buttons.ClickHomeButtonIncongratulationUI);
		Button("LevelPlayButton", levelUI, buttons.ClickPlayButtonInLevelUI);
		Button("LevelBackButton", levelUI, buttons.ClickBackButtonInLevel);
		Bilingual("LevelChoiceTitle", levelChoice, "选择关卡", "Choose a level");
		// One button is made per unlocked level. For example, an unlockCount of 3 gives ListLevel1
		// to ListLevel3, labelled "1" to "3", and each one calls detail.ChooseLevel.
		for (int i = 1; i <= InitLevelLock.unlockCount; i++)
			Label("ListLevel" + i + "Text", Button("ListLevel" + i, levelChoice, detail.ChooseLevel).gameObject, i.ToString());
		Button("LevelChoiceBackButton", levelChoice, buttons.ClickBackButtonInLevelChoice);
	}
}

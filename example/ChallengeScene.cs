using System.Linq;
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
		var canvas = Canvas("GameUI");
		Services(canvas);
		var sets = SpriteSets();
		var blocks = BlockPrefabs(sets);

		var board = Obj("Board");
		board.AddComponent<BoxCollider2D>().enabled = false;
		var game = board.AddComponent<GameControllerOfChallengeMode>();
		game.star = SpritePrefab("Star");
		game.lineRenderer = SpritePrefab("Line");
		game.addPointText = TextPrefab("AddPointText");
		var minus = Obj("ReduceTimeText");
		minus.AddComponent<TextMesh>();
		game.reduceTimeText = Host.MakePrefab(minus);
		var gridCenter = Obj("GridCenter");
		gridCenter.transform.localPosition = new Vector3(-6f, -8f, 0f);
		game.gridCenter = gridCenter;
		var grid = Obj("Grid", gridCenter).AddComponent<GridCreaterOfChallengeMode>();
		grid.GridSprites = new[] { Blank("light"), Blank("dark") };
		grid._grid = SpritePrefab("Cell");
		grid.gridGap = 1.5f;
		grid.gamecontroller = board;

		var managers = Obj("Managers");
		var creater = managers.AddComponent<BlockCreaterOfChallengeMode>();
		creater.randomBlockTypeOfSeKuai = blocks[0];
		creater.randomBlockTypeOfShuiGuo = blocks[1];
		creater.randomBlockTypeOfTangGuo = blocks[2];
		creater.randomBlockTypeOfBoLang = blocks[3];
		creater.randomBlockTypeOfMaJiang = blocks[4];
		creater.randomBlockTypeOfTaiQiu = blocks[5];
		creater.randomBlockTypeOfGuoQi = blocks[6];
		creater.randomBlockTypeOfJiHe = blocks[7];
		creater.randomBlockTypeOfEC = blocks[8];
		creater.randomBlockTypeOfZiRan = blocks[9];
		creater.gridCenter = gridCenter;
		var pictures = managers.AddComponent<SpriteManager>();
		pictures.spriteOfSeKuai = sets[0];
		pictures.spriteOfShuiGuo = sets[1];
		pictures.spriteOfTangGuo = sets[2];
		pictures.spriteOfBoLang = sets[3];
		pictures.spriteOfMaJiang = sets[4];
		pictures.spriteOfTaiQiu = sets[5];
		pictures.spriteOfGuoQi = sets[6];
		pictures.spriteOfJiHe = sets[7];
		pictures.spriteOfEC = sets[8];
		pictures.spriteOfZiRan = sets[9];
		var sound = managers.AddComponent<SoundControllerOfChallengeMode>();
		sound.clickSource = Audio(managers);
		sound.falseSource = Audio(managers);
		sound.crossToolSource = Audio(managers);
		sound.resetToolSource = Audio(managers);
		sound.congratulationSource = Audio(managers);
		sound.congratulation1Source = Audio(managers);
		sound.gameOverSource = Audio(managers);
		sound.addPointSource = Audio(managers);
		var level = managers.AddComponent<LevelManagerOfChallengeMode>();
		level.gameController = board;
		level.gridCenter = gridCenter;
		level.gameUI = canvas;

		var gameOn = Panel("GameOn", canvas);
		gameOn.GetComponent<Image>().enabled = false;
		level.gameOnUI = gameOn;
		game.scoreText = Label("ScoreText", gameOn, "0");
		var clock = Obj("Clock", gameOn);
		var time = clock.AddComponent<CountTime>();
		time.timer = Label("TimerText", clock);
		time.maohao = Label("DotText", clock, ".");
		time.milliSecondTimer = Label("TenthText", clock);
		time.s = Label("SecondsText", clock, "s");
		time.ScoreofGameOnText = game.scoreText;
		time.best = Obj("Best", gameOn);
		time.timeText = clock;
		time.addPoint = TextPrefab("AddPoint");
		var bar = Obj("RewardBar", gameOn);
		bar.AddComponent<Slider>();
		bar.AddComponent<CountRewardTimer>().addTimeText = TextPrefab("AddTimeText");
		level.rewardBar = bar;
		var tools = Obj("ToolButtons", gameOn);
		level.toolButton = tools;

		var pause = Panel("PauseUI", canvas, false);
		var firstPlay = Panel("PauseForFirstUI", canvas, false);
		Bilingual("HowToPlay", firstPlay, "点击空格，消除四个方向上最近的相同方块", "Tap an empty cell to clear the nearest matching blocks in the four directions");
		var over = Panel("GameOverUI", canvas, false);
		level.gameOverUI = over;
		level.gameOver_text_Ch = Label("GameOverTextCn", over, "", "Chinese").gameObject;
		level.gameOver_text_En = Label("GameOverTextEn", over, "", "English").gameObject;
		var win = Panel("CongratulationUI", canvas, false);
		level.CongratulationUI = time.congratulationUI = win;
		Bilingual("CongratulationTitle", win, "挑战成功", "Level Complete");
		level.scoreText = Label("CongratulationScoreText", win);
		level.bestScoreText = Label("CongratulationBestText", win);
		level.NewBg = Picture("NewBG", win, false).gameObject;
		var buyCross = Panel("PurchaseCrossUI", canvas, false);
		var buyReset = Panel("PurchaseResetUI", canvas, false);
		var levelUI = Panel("LevelUI", canvas, false);
		var levelChoice = Panel("LevelChoiceUI", canvas, false);

		var detail = managers.AddComponent<ShowDetailInLevelUI>();
		detail.leveltitle = new[] { Obj("LevelTitleCn", levelUI), Obj("LevelTitleEn", levelUI) };
		detail.leveltitle[0].tag = "Chinese";
		detail.leveltitle[1].tag = "English";
		Label("LevelTitleCnText", detail.leveltitle[0]);
		Label("LevelTitleEnText", detail.leveltitle[1]);
		detail.victoryBlockNum = Obj("Goal", levelUI);
		Label("GoalText", detail.victoryBlockNum);
		detail.limitTime = Obj("Time", levelUI);
		Label("TimeText", detail.limitTime);
		detail.initBlockNum = Obj("Blocks", levelUI);
		Label("BlockCountText", detail.initBlockNum);
		detail.blockTypeForSingle = Obj("BlockTypeForSingle", levelUI);
		detail.blockTypeForDouble = Obj("BlockTypeForDouble", levelUI);
		pictures._typesOfSingle = Enumerable.Range(0, 7).Select(i => Picture("Single" + i, detail.blockTypeForSingle, false).gameObject).ToArray();
		pictures._typesOfDouble = Enumerable.Range(0, 8).Select(i => Picture("Double" + i, detail.blockTypeForDouble, false).gameObject).ToArray();

		var buttons = managers.AddComponent<ButtonManagerOfChallengeMode>();
		buttons.ButtonSource = Audio(managers);
		buttons.levelChoiceUIController = new RuntimeAnimatorController();
		buttons.LevelUiController = new RuntimeAnimatorController();
		buttons.commentController = new RuntimeAnimatorController();
		buttons.pauseController = new RuntimeAnimatorController();
		buttons.purchaseResetToolUIController = new RuntimeAnimatorController();
		buttons.purchaseCrossToolUIController = new RuntimeAnimatorController();
		buttons.countTime = clock;
		buttons.congratulationUI = win;
		buttons.purchaseCrossButton = buyCross;
		buttons.purchaseResetBlockButtonUI = buyReset;
		buttons.pauseForFirstUI = firstPlay;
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
		buttons.CrossButton = Button("CrossButton", tools, buttons.ClickCrossToolButton);
		buttons.crossToolCountText = Label("CrossCountText", tools);
		buttons.ResetButton = Button("ResetButton", tools, buttons.ClickResetToolButton);
		buttons.resetToolCountText = Label("ResetCountText", tools);
		Button("ContinueButton", pause, buttons.ClickContinueButtonInPauseUI);
		Button("PauseHomeButton", pause, buttons.ClickHomeButtonInPauseUI);
		Button("SoundOnButton", pause, buttons.OnClickedOfSoundButton);
		Button("SoundOffButton", pause, buttons.OnClickedOfSoundOffButton);
		Button("FirstPlayContinueButton", firstPlay, buttons.ClickContinueButtonInPauseUI);
		Button("ReplayButton", over, buttons.ClickReplayButtonInGameOverUI);
		Button("GameOverHomeButton", over, buttons.ClickHomeButtonInGameOverUI);
		var toList = Button("LevelListButton", over, buttons.ClickLevelChoiceButtonInGameOverUI);
		toList.onClick.AddListener(() => levelChoice.SetActive(true));
		Button("NextButton", win, buttons.ClickNextButtonIncongratulationUI);
		Button("CongratulationReplayButton", win, buttons.ClickReplayButtonIncongratulationUI);
		Button("CongratulationHomeButton", win, buttons.ClickHomeButtonIncongratulationUI);
		Bilingual("BuyCrossTitle", buyCross, "十字消除道具", "Cross tool");
		Button("BuyCrossButton", buyCross, buttons.ClickPurchaseCrossToolButton);
		buttons.crossFreeBtn = Button("FreeCrossButton", buyCross, buttons.ClickPurchaseCrossToolButtonForFree).gameObject;
		buttons.crossVideoTimeText = Label("CrossVideoTimeText", buyCross, "", null, false);
		Button("CrossBackButton", buyCross, buttons.ClickBackButtonInPurchaseCrossToolUI);
		Bilingual("BuyResetTitle", buyReset, "重排道具", "Reset tool");
		Button("BuyResetButton", buyReset, buttons.ClickPurchaseResetToolButton);
		buttons.resetFreeBtn = Button("FreeResetButton", buyReset, buttons.ClickPurchaseResetToolButtonForFree).gameObject;
		buttons.resetVideoTimeText = Label("ResetVideoTimeText", buyReset, "", null, false);
		Button("ResetBackButton", buyReset, buttons.ClickBackButtonInPurchaseResetToolUI);
		buttons.commentUI = CommentPanel(canvas, buttons.ClickYesBtnInCommentUI, buttons.ClickCloseBtnInCommentUI);
		Button("LevelPlayButton", levelUI, buttons.ClickPlayButtonInLevelUI);
		Button("LevelBackButton", levelUI, buttons.ClickBackButtonInLevel);
		Bilingual("LevelChoiceTitle", levelChoice, "选择关卡", "Choose a level");
		for (int i = 1; i <= InitLevelLock.unlockCount; i++)
			Label("ListLevel" + i + "Text", Button("ListLevel" + i, levelChoice, detail.ChooseLevel).gameObject, i.ToString());
		Button("LevelChoiceBackButton", levelChoice, buttons.ClickBackButtonInLevelChoice);
	}
}

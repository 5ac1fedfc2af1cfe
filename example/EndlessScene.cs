using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The EndlessMode scene: the board, its refill timer, tools, pause, revive and game over.</summary>
public static class EndlessScene
{
	public static void Create()
	{
		var canvas = Canvas("GameUI");
		Services(canvas);
		var sets = SpriteSets();
		var blocks = BlockPrefabs(sets);

		var gridCenter = Obj("GridCenter");
		gridCenter.transform.localPosition = new Vector3(-6f, -8f, 0f);
		var grid = Obj("Grid", gridCenter).AddComponent<GridCreater>();
		grid.GridSprites = new[] { Blank("light"), Blank("dark") };
		grid._grid = SpritePrefab("Cell");
		var background = Obj("Background");
		background.AddComponent<BoxCollider2D>().enabled = false;
		var game = background.AddComponent<GameController>();
		game.star = SpritePrefab("Star");
		game.lineRenderer = SpritePrefab("Line");
		game.addPointText = TextPrefab("AddPointText");

		var managers = Obj("Managers");
		var creater = managers.AddComponent<BlockCreater>();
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
		var level = managers.AddComponent<LevelManager>();
		level.spriteOfSeKuai = sets[0];
		level.spriteOfShuiGuo = sets[1];
		level.spriteOfTangGuo = sets[2];
		level.spriteOfBoLang = sets[3];
		level.spriteOfMaJiang = sets[4];
		level.spriteOfTaiQiu = sets[5];
		level.spriteOfGuoQi = sets[6];
		level.spriteOfJiHe = sets[7];
		level.spriteOfEC = sets[8];
		level.spriteOfZiRan = sets[9];
		level.backGround = background;
		level.gridCenter = gridCenter;
		level.gameUI = canvas;
		var sound = managers.AddComponent<SoundController>();
		sound.clickSource = Audio(managers);
		sound.falseSource = Audio(managers);
		sound.CrossToolSource = Audio(managers);
		sound.resetToolSource = Audio(managers);
		sound.guoDuLanSource = Audio(managers);
		sound.gameOverSource = Audio(managers);

		var gameOn = Panel("GameOnUI", canvas);
		gameOn.GetComponent<Image>().enabled = false;
		level.gameOnUI = gameOn;
		game.scoreText = Label("ScoreText", gameOn);
		game.bestScoreText = Label("BestScoreText", gameOn);
		grid.updateCountText = Label("LevelText", gameOn);
		var tools = Obj("ToolButtons", gameOn);
		level.toolButton = tools;

		var pause = Panel("PauseUI", canvas, false);
		var firstPlay = Panel("PauseForFirstUI", canvas, false);
		Bilingual("HowToPlay", firstPlay, "点击空格，消除四个方向上最近的相同方块", "Tap an empty cell to clear the nearest matching blocks in the four directions");
		var reborn = Panel("RebornUI", canvas, false);
		level.rebornUI = reborn;
		Bilingual("RebornTitle", reborn, "看视频复活？", "Watch a video to revive?");
		var over = Panel("GameOverUI", canvas, false);
		level.gameOverUI = over;
		Bilingual("GameOverTitle", over, "游戏结束", "Game Over");
		level.gameOverScoreText = Label("GameOverScoreText", over);
		level.bestScoreText = Label("GameOverBestText", over);
		level.newBG = Picture("NewBG", over, false).gameObject;
		var types = Obj("Types", canvas, false);
		types.transform.localPosition = new Vector3(0f, 770f, 0f);
		level.types = types;
		level._types = Enumerable.Range(0, 8).Select(i => Picture("Type" + i, types).gameObject).ToArray();
		var buyCross = Panel("PurchaseCrossUI", canvas, false);
		var buyReset = Panel("PurchaseResetUI", canvas, false);

		var buttons = managers.AddComponent<ButtonManagerOfEndlessMode>();
		buttons.buttonSource = Audio(managers);
		buttons.commentController = new RuntimeAnimatorController();
		buttons.pauseController = new RuntimeAnimatorController();
		buttons.purchaseResetToolUIController = new RuntimeAnimatorController();
		buttons.purchaseCrossToolUIController = new RuntimeAnimatorController();
		buttons.gameOnUI = gameOn;
		buttons.gameUI = canvas;
		buttons.pauseUI = pause;
		buttons.pauseForFirstUI = firstPlay;
		buttons.purchaseCrossButton = buyCross;
		buttons.purchaseResetBlockButtonUI = buyReset;
		buttons.pauseButton = Button("PauseButton", gameOn, buttons.ClickPauseButton);
		buttons.CrossButton = Button("CrossButton", tools, buttons.ClickCrossToolButton);
		buttons.crossToolCountText = Label("CrossCountText", tools);
		buttons.ResetButton = Button("ResetButton", tools, buttons.ClickResetToolButton);
		buttons.resetToolCountText = Label("ResetCountText", tools);
		Button("ContinueButton", pause, buttons.ClickContinueButton);
		Button("PauseHomeButton", pause, buttons.ClickHomeButton);
		Button("FirstPlayContinueButton", firstPlay, buttons.ClickContinueButton);
		buttons.countDownText = Label("CountDownText", reborn);
		Button("RebornYesButton", reborn, buttons.ClickYesBtnInRebornUI);
		Button("RebornNoButton", reborn, buttons.ClickNoBtnInRebornUI);
		Button("ReplayButton", over, buttons.ClickReplayButton);
		Button("GameOverHomeButton", over, buttons.ClickHomeButton);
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
	}
}

/*
 * Builds the EndlessMode scene. It sets up a canvas with the shared services, the grid and its
 * Background controller, and a block creater, level manager and sound controller on Managers. It
 * then adds the in-game texts, the pause, revive and game-over panels, and a hidden strip of eight
 * type pictures. Everything is wired to ButtonManagerOfEndlessMode, and Tools supplies the cross
 * and reset tools.
 */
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
		// Grid places GridCenter at (-6, -8, 0). Of the components here, only the level manager
		// receives it.
		var grid = Grid<GridCreater>(out var gridCenter);
		var game = Controller<GameController>("Background");
		var background = game.gameObject;

		var managers = Obj("Managers");
		// The block prefabs and the sprite arrays given to LevelManager come from the same sets,
		// so their letters agree.
		PerSet(managers.AddComponent<BlockCreater>(), "randomBlockTypeOf", BlockPrefabs(sets));
		var level = managers.AddComponent<LevelManager>();
		PerSet(level, "spriteOf", sets);
		level.backGround = background;
		level.gridCenter = gridCenter;
		level.gameUI = canvas;
		Sources(managers.AddComponent<SoundController>());

		var gameOn = Panel("GameOnUI", canvas);
		gameOn.GetComponent<Image>().enabled = false;
		level.gameOnUI = gameOn;
		game.scoreText = Label("ScoreText", gameOn);
		game.bestScoreText = Label("BestScoreText", gameOn);
		// The grid writes into LevelText through its updateCountText field.
		grid.updateCountText = Label("LevelText", gameOn);
		level.toolButton = Obj("ToolButtons", gameOn);
		var pause = Panel("PauseUI", canvas, false);
		var reborn = Panel("RebornUI", canvas, false);
		level.rebornUI = reborn;
		Bilingual("RebornTitle", reborn, "看视频复活？", "Watch a video to revive?");
		var over = Panel("GameOverUI", canvas, false);
		level.gameOverUI = over;
		Bilingual("GameOverTitle", over, "游戏结束", "Game Over");
		level.gameOverScoreText = Label("GameOverScoreText", over);
		level.bestScoreText = Label("GameOverBestText", over);
		level.newBG = Picture("NewBG", over, false).gameObject;
		// Types starts hidden at height 770 on the canvas, with eight picture slots, as many as
		// each set has pictures.
		level.types = Obj("Types", canvas, false);
		level.types.transform.localPosition = new Vector3(0f, 770f, 0f);
		level._types = new GameObject[8];
		for (int i = 0; i < 8; i++)
			level._types[i] = Picture("Type" + i, level.types).gameObject;

		var buttons = managers.AddComponent<ButtonManagerOfEndlessMode>();
		buttons.buttonSource = Audio(managers);
		Animations(buttons);
		buttons.gameOnUI = gameOn;
		buttons.gameUI = canvas;
		buttons.pauseUI = pause;
		buttons.pauseButton = Button("PauseButton", gameOn, buttons.ClickPauseButton);
		Tools(buttons, canvas, level.toolButton);
		// This needs pauseForFirstUI, which Tools set on the line above.
		Button("FirstPlayContinueButton", buttons.pauseForFirstUI, buttons.ClickContinueButton);
		Button("ContinueButton", pause, buttons.ClickContinueButton);
		Button("PauseHomeButton", pause, buttons.ClickHomeButton);
		// The countdown text sits inside the revive panel.
		buttons.countDownText = Label("CountDownText", reborn);
		Button("RebornYesButton", reborn, buttons.ClickYesBtnInRebornUI);
		Button("RebornNoButton", reborn, buttons.ClickNoBtnInRebornUI);
		Button("ReplayButton", over, buttons.ClickReplayButton);
		Button("GameOverHomeButton", over, buttons.ClickHomeButton);
	}
}

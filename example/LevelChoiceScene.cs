/*
 * Builds the LevelChoice scene. The choice panel and a 100-cell level list are both visible, and
 * the LevelUI detail panel starts hidden. The detail component and the button manager are given
 * the same two panels at the end. InitUserLevel holds the per-set sprites and also acts as the
 * pictures component for the level details.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The LevelChoice scene: the list of 100 levels and the chosen level's details.</summary>
public static class LevelChoiceScene
{
	public static void Create()
	{
		var canvas = Canvas("Canvas");
		Services(canvas);
		var managers = Obj("Managers");
		managers.AddComponent<InitLevelLock>();
		var levels = managers.AddComponent<InitUserLevel>();
		PerSet(levels, "spriteOf", SpriteSets());
		var detail = managers.AddComponent<LevelChoiceOfLevelChoiceScene>();
		var buttons = managers.AddComponent<ButtonManagerOfLevelChoice>();
		buttons.buttonSource = Audio(managers);
		Animations(buttons);

		var choice = Panel("LevelChoiceUI", canvas);
		Bilingual("LevelChoiceTitle", choice, "选择关卡", "Choose a level");
		var total = Label("TotalScoreText", choice);
		Button("BackButton", choice, buttons.ClickBackButtonInLevelChoice);
		// The list sits beside the panel, not in it: ChooseLevel hides the panel before it reads the
		// pressed button's number.
		var list = Panel("LevelList", canvas);
		for (int i = 1; i <= 100; i++)
		{
			var cell = Obj("Cell" + i, list);
			// Each level button is created with no click listener. The lock picture "suo" and a
			// hidden BestScore label sit beside it in the cell.
			var unlocked = Obj("level12", cell);
			Label("Level" + i + "Text", Button("Level" + i, unlocked, null).gameObject);
			Label("SuoNum", Picture("suo", cell).gameObject);
			Label("BestScore", cell, "", null, false);
		}
		var addEvent = list.AddComponent<AddEvent>();
		addEvent.allScoreText = total;
		// AddEvent shares the button manager's AudioSource rather than getting its own.
		addEvent.buttonSource = buttons.buttonSource;

		var level = Panel("LevelUI", canvas, false);
		LevelDetails(detail, levels, level);
		Button("PlayButton", level, buttons.ClickPlayButtonInLevel);
		Button("LevelBackButton", level, buttons.ClickBackButtonInLevel);
		detail.levelUI = buttons.levelUI = level;
		detail.levelChoiceUI = buttons.levelChoiceUI = choice;
	}
}

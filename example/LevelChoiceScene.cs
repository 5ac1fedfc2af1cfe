using System.Linq;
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
		var sets = SpriteSets();
		var managers = Obj("Managers");
		managers.AddComponent<InitLevelLock>();
		var levels = managers.AddComponent<InitUserLevel>();
		levels.spriteOfSeKuai = sets[0];
		levels.spriteOfShuiGuo = sets[1];
		levels.spriteOfTangGuo = sets[2];
		levels.spriteOfBoLang = sets[3];
		levels.spriteOfMaJiang = sets[4];
		levels.spriteOfTaiQiu = sets[5];
		levels.spriteOfGuoQi = sets[6];
		levels.spriteOfJiHe = sets[7];
		levels.spriteOfEC = sets[8];
		levels.spriteOfZiRan = sets[9];
		var detail = managers.AddComponent<LevelChoiceOfLevelChoiceScene>();
		var buttons = managers.AddComponent<ButtonManagerOfLevelChoice>();
		buttons.buttonSource = Audio(managers);
		buttons.levelChoiceUIController = new RuntimeAnimatorController();
		buttons.levelUIController = new RuntimeAnimatorController();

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
			var unlocked = Obj("level12", cell);
			Label("Level" + i + "Text", Button("Level" + i, unlocked, null).gameObject);
			Label("SuoNum", Picture("suo", cell).gameObject);
			Label("BestScore", cell, "", null, false);
		}
		var addEvent = list.AddComponent<AddEvent>();
		addEvent.allScoreText = total;
		addEvent.buttonSource = buttons.buttonSource;

		var level = Panel("LevelUI", canvas, false);
		detail.leveltitle = new[] { Obj("LevelTitleCn", level), Obj("LevelTitleEn", level) };
		detail.leveltitle[0].tag = "Chinese";
		detail.leveltitle[1].tag = "English";
		Label("LevelTitleCnText", detail.leveltitle[0]);
		Label("LevelTitleEnText", detail.leveltitle[1]);
		detail.victoryBlockNum = Obj("Goal", level);
		Label("GoalText", detail.victoryBlockNum);
		detail.limitTime = Obj("Time", level);
		Label("TimeText", detail.limitTime);
		detail.initBlockNum = Obj("Blocks", level);
		Label("BlockCountText", detail.initBlockNum);
		detail.blockTypeForSingle = Obj("BlockTypeForSingle", level);
		detail.blockTypeForDouble = Obj("BlockTypeForDouble", level);
		levels._typesOfSingle = Enumerable.Range(0, 7).Select(i => Picture("Single" + i, detail.blockTypeForSingle, false).gameObject).ToArray();
		levels._typesOfDouble = Enumerable.Range(0, 8).Select(i => Picture("Double" + i, detail.blockTypeForDouble, false).gameObject).ToArray();
		Button("PlayButton", level, buttons.ClickPlayButtonInLevel);
		Button("LevelBackButton", level, buttons.ClickBackButtonInLevel);
		detail.levelUI = buttons.levelUI = level;
		detail.levelChoiceUI = buttons.levelChoiceUI = choice;
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers that build the scenes in code, as the Unity editor would lay them out: named objects,
/// components, wired buttons, blank art and prefabs.
/// </summary>
public static class Build
{
	/// <summary>The more-games server's base URL that the Main scene hands to ConfigDownload.</summary>
	public static string MoreGameUrl = "http://127.0.0.1:8000";

	/// <summary>The panels of the current scene, for "show".</summary>
	public static List<GameObject> Panels = new List<GameObject>();

	public static string[] SetNames = { "SeKuai", "ShuiGuo", "TangGuo", "BoLang", "MaJiang", "TaiQiu", "GuoQi", "JiHe", "EC", "ZiRan" };

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	public static GameObject Panel(string name, GameObject parent, bool active = true)
	{
		var g = Obj(name, parent, active);
		g.AddComponent<Image>();
		Panels.Add(g);
		return g;
	}

	public static Text Label(string name, GameObject parent, string text = "", string tag = null, bool active = true)
	{
		var g = Obj(name, parent, active);
		if (tag != null)
			g.tag = tag;
		var label = g.AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Button Button(string name, GameObject parent, UnityAction onClick, bool active = true)
	{
		var g = Obj(name, parent, active);
		g.AddComponent<Image>();
		var button = g.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	public static Image Picture(string name, GameObject parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Image>();
	}

	/// <summary>A blank picture whose name is the letter that "show" prints for it.</summary>
	public static Sprite Blank(string letter)
	{
		var sprite = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		sprite.name = letter;
		return sprite;
	}

	/// <summary>Ten block sets of eight blank pictures, A to H, in SetNames order.</summary>
	public static Sprite[][] SpriteSets()
	{
		return SetNames.Select(set => Enumerable.Range(0, 8).Select(i => Blank(((char)('A' + i)).ToString())).ToArray()).ToArray();
	}

	/// <summary>A block prefab per picture, each with its own SpriteRenderer.</summary>
	public static GameObject[][] BlockPrefabs(Sprite[][] sets)
	{
		return sets.Select((set, s) => set.Select((sprite, i) =>
		{
			var block = Obj(SetNames[s] + i);
			block.AddComponent<SpriteRenderer>().sprite = sprite;
			return Host.MakePrefab(block);
		}).ToArray()).ToArray();
	}

	public static GameObject SpritePrefab(string name)
	{
		var g = Obj(name);
		g.AddComponent<SpriteRenderer>().sprite = Blank(name);
		return Host.MakePrefab(g);
	}

	public static GameObject TextPrefab(string name)
	{
		var g = Obj(name);
		g.AddComponent<Text>();
		return Host.MakePrefab(g);
	}

	public static AudioSource Audio(GameObject owner)
	{
		return owner.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The scene's canvas: a Canvas with the LanguageManager over the texts tagged Chinese or English.
	/// </summary>
	public static GameObject Canvas(string name)
	{
		Panels.Clear();
		var canvas = Obj(name);
		canvas.AddComponent<Canvas>();
		var language = canvas.AddComponent<LanguageManager>();
		language.listOfText_Ch = new List<Transform>();
		language.listOfText_En = new List<Transform>();
		language.LogoSprites = new[] { Blank("logo-cn"), Blank("logo-en") };
		language.bgSprites = new[] { Blank("record-cn"), Blank("record-en") };
		return canvas;
	}

	/// <summary>Two texts, one tagged Chinese and one English, of which LanguageManager shows one.</summary>
	public static void Bilingual(string name, GameObject parent, string chinese, string english)
	{
		Label(name + "Cn", parent, chinese, "Chinese");
		Label(name + "En", parent, english, "English");
	}

	/// <summary>
	/// The services every scene has, on its canvas beside the LanguageManager: Leaderboard, IAP,
	/// BuyCallback with its pop-up and loading overlay, VideoAD with its pop tip and loading overlay,
	/// ChartboostSetup, Rate and GPShare.
	/// </summary>
	public static void Services(GameObject canvas)
	{
		canvas.AddComponent<Leaderboard>();
		canvas.AddComponent<IAP>();
		var buy = canvas.AddComponent<BuyCallback>();
		buy.popUp = Label("PopUpText", Panel("PopUpPanel", canvas, false));
		buy.Loading = Panel("BuyLoading", canvas, false);
		buy.loadImage = buy.Loading.GetComponent<Image>();
		var video = canvas.AddComponent<VideoAD>();
		video.Loading = Panel("VideoLoading", canvas, false);
		video.loadImage = video.Loading.GetComponent<Image>();
		video.popTip = Label("PopTip", canvas, "", null, false);
		video.popTip.gameObject.AddComponent<PoptipMove>();
		video.popTip.gameObject.AddComponent<PoptipAlfa>();
		canvas.AddComponent<ChartboostSetup>();
		canvas.AddComponent<Rate>();
		canvas.AddComponent<GPShare>();
	}

	/// <summary>Assigns the ten per-set fields PREFIX + set name (spriteOfSeKuai …), as the inspector would.</summary>
	public static void PerSet(object target, string prefix, object[] sets)
	{
		for (int i = 0; i < SetNames.Length; i++)
			target.GetType().GetField(prefix + SetNames[i]).SetValue(target, sets[i]);
	}

	/// <summary>Gives each AudioSource field of a sound controller a source on its object.</summary>
	public static void Sources(Component controller)
	{
		foreach (var field in controller.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			field.SetValue(controller, Audio(controller.gameObject));
	}

	/// <summary>Gives each RuntimeAnimatorController field of a button manager a (blank) controller.</summary>
	public static void Animations(Component manager)
	{
		foreach (var field in manager.GetType().GetFields().Where(f => f.FieldType == typeof(RuntimeAnimatorController)))
			field.SetValue(manager, new RuntimeAnimatorController());
	}

	/// <summary>A board's game controller: T with its effect prefabs, on an object whose collider takes the taps once enabled.</summary>
	public static T Controller<T>(string name) where T : Component, new()
	{
		var board = Obj(name);
		board.AddComponent<BoxCollider2D>().enabled = false;
		var game = board.AddComponent<T>();
		dynamic effects = game;
		effects.star = SpritePrefab("Star");
		effects.lineRenderer = SpritePrefab("Line");
		effects.addPointText = TextPrefab("AddPointText");
		return game;
	}

	/// <summary>The board's root, off the world origin, holding the grid of cells that T builds.</summary>
	public static T Grid<T>(out GameObject center) where T : Component, new()
	{
		center = Obj("GridCenter");
		center.transform.localPosition = new Vector3(-6f, -8f, 0f);
		var grid = Obj("Grid", center).AddComponent<T>();
		dynamic cells = grid;
		cells.GridSprites = new[] { Blank("light"), Blank("dark") };
		cells._grid = SpritePrefab("Cell");
		return grid;
	}

	/// <summary>
	/// The parts both board scenes' button managers share by name: the first-play panel, the cross and
	/// reset tools with their counts, their buy panels and the comment panel.
	/// </summary>
	public static void Tools(dynamic buttons, GameObject canvas, GameObject tools)
	{
		var firstPlay = Panel("PauseForFirstUI", canvas, false);
		Bilingual("HowToPlay", firstPlay, "点击空格，消除四个方向上最近的相同方块", "Tap an empty cell to clear the nearest matching blocks in the four directions");
		buttons.pauseForFirstUI = firstPlay;
		buttons.CrossButton = Button("CrossButton", tools, () => buttons.ClickCrossToolButton());
		buttons.crossToolCountText = Label("CrossCountText", tools);
		buttons.ResetButton = Button("ResetButton", tools, () => buttons.ClickResetToolButton());
		buttons.resetToolCountText = Label("ResetCountText", tools);
		var buyCross = Panel("PurchaseCrossUI", canvas, false);
		Bilingual("BuyCrossTitle", buyCross, "十字消除道具", "Cross tool");
		Button("BuyCrossButton", buyCross, () => buttons.ClickPurchaseCrossToolButton());
		buttons.crossFreeBtn = Button("FreeCrossButton", buyCross, () => buttons.ClickPurchaseCrossToolButtonForFree()).gameObject;
		buttons.crossVideoTimeText = Label("CrossVideoTimeText", buyCross, "", null, false);
		Button("CrossBackButton", buyCross, () => buttons.ClickBackButtonInPurchaseCrossToolUI());
		buttons.purchaseCrossButton = buyCross;
		var buyReset = Panel("PurchaseResetUI", canvas, false);
		Bilingual("BuyResetTitle", buyReset, "重排道具", "Reset tool");
		Button("BuyResetButton", buyReset, () => buttons.ClickPurchaseResetToolButton());
		buttons.resetFreeBtn = Button("FreeResetButton", buyReset, () => buttons.ClickPurchaseResetToolButtonForFree()).gameObject;
		buttons.resetVideoTimeText = Label("ResetVideoTimeText", buyReset, "", null, false);
		Button("ResetBackButton", buyReset, () => buttons.ClickBackButtonInPurchaseResetToolUI());
		buttons.purchaseResetBlockButtonUI = buyReset;
		var comment = Panel("CommentUI", canvas, false);
		Bilingual("CommentText", comment, "喜欢就给个好评吧", "Rate us if you like it");
		Button("CommentYesButton", comment, () => buttons.ClickYesBtnInCommentUI());
		Button("CommentCloseButton", comment, () => buttons.ClickCloseBtnInCommentUI());
		buttons.commentUI = comment;
	}

	/// <summary>
	/// A level's detail panel as both level scenes show it: the title in either language, goal, time,
	/// block count, and the rows of block pictures that the pictures component holds.
	/// </summary>
	public static void LevelDetails(dynamic detail, dynamic pictures, GameObject levelUI)
	{
		var titles = new[] { Obj("LevelTitleCn", levelUI), Obj("LevelTitleEn", levelUI) };
		titles[0].tag = "Chinese";
		titles[1].tag = "English";
		Label("LevelTitleCnText", titles[0]);
		Label("LevelTitleEnText", titles[1]);
		detail.leveltitle = titles;
		GameObject goal = Obj("Goal", levelUI), time = Obj("Time", levelUI), blocks = Obj("Blocks", levelUI);
		Label("GoalText", goal);
		Label("TimeText", time);
		Label("BlockCountText", blocks);
		detail.victoryBlockNum = goal;
		detail.limitTime = time;
		detail.initBlockNum = blocks;
		GameObject single = Obj("BlockTypeForSingle", levelUI), pairs = Obj("BlockTypeForDouble", levelUI);
		detail.blockTypeForSingle = single;
		detail.blockTypeForDouble = pairs;
		pictures._typesOfSingle = Enumerable.Range(0, 7).Select(i => Picture("Single" + i, single, false).gameObject).ToArray();
		pictures._typesOfDouble = Enumerable.Range(0, 8).Select(i => Picture("Double" + i, pairs, false).gameObject).ToArray();
	}
}

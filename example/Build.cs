using System;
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

	public class ServiceSet
	{
		public IAP iap;
		public Rate rate;
		public GPShare share;
		public BuyCallback buy;
	}

	/// <summary>
	/// The services every scene has, on its canvas beside the LanguageManager: Leaderboard, IAP,
	/// BuyCallback with its pop-up and loading overlay, VideoAD with its pop tip and loading overlay,
	/// ChartboostSetup, Rate and GPShare.
	/// </summary>
	public static ServiceSet Services(GameObject canvas)
	{
		var set = new ServiceSet();
		canvas.AddComponent<Leaderboard>();
		set.iap = canvas.AddComponent<IAP>();
		set.buy = canvas.AddComponent<BuyCallback>();
		var popUpPanel = Panel("PopUpPanel", canvas, false);
		set.buy.popUp = Label("PopUpText", popUpPanel);
		set.buy.Loading = Panel("BuyLoading", canvas, false);
		set.buy.loadImage = set.buy.Loading.GetComponent<Image>();
		var video = canvas.AddComponent<VideoAD>();
		video.Loading = Panel("VideoLoading", canvas, false);
		video.loadImage = video.Loading.GetComponent<Image>();
		video.popTip = Label("PopTip", canvas, "", null, false);
		video.popTip.gameObject.AddComponent<PoptipMove>();
		video.popTip.gameObject.AddComponent<PoptipAlfa>();
		canvas.AddComponent<ChartboostSetup>();
		set.rate = canvas.AddComponent<Rate>();
		set.share = canvas.AddComponent<GPShare>();
		return set;
	}

	/// <summary>A comment (rating) panel with its yes and close buttons.</summary>
	public static GameObject CommentPanel(GameObject canvas, UnityAction yes, UnityAction close)
	{
		var comment = Panel("CommentUI", canvas, false);
		Bilingual("CommentText", comment, "喜欢就给个好评吧", "Rate us if you like it");
		Button("CommentYesButton", comment, yes);
		Button("CommentCloseButton", comment, close);
		return comment;
	}
}

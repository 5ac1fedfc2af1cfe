using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It registers the four scenes, loads Main, runs the frames and
/// reads commands from standard input until it ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Build.MoreGameUrl = Environment.GetEnvironmentVariable("MOREGAME_URL") ?? Build.MoreGameUrl;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	/// <summary>Registers the scenes, loads Main and lets its opening animation finish.</summary>
	public static void Start()
	{
		Host.RegisterScene("Main", MainScene.Create);
		Host.RegisterScene("EndlessMode", EndlessScene.Create);
		Host.RegisterScene("LevelChoice", LevelChoiceScene.Create);
		Host.RegisterScene("ChallengeMode", ChallengeScene.Create);
		Host.LoadScene("Main");
		Host.Wait(2f);
	}

	/// <summary>Carries out one command and returns what it prints.</summary>
	public static string Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		float seconds;
		int row, column;
		switch (words[0])
		{
			case "click" when words.Length == 2:
				var target = FindActive(words[1]);
				if (target == null)
					return "no active button " + words[1] + "\n";
				if (!Host.Click(target))
					return words[1] + " takes no press now\n";
				Settle();
				return "";
			case "type" when words.Length >= 2:
				var field = FindActive(words[1])?.GetComponent<InputField>();
				if (field == null)
					return "no active input field " + words[1] + "\n";
				field.text = string.Join(" ", words.Skip(2));
				Settle();
				return "";
			case "tap" when words.Length == 3 && int.TryParse(words[1], out row) && int.TryParse(words[2], out column):
				var cells = Cells();
				if (cells == null)
					return "no board here\n";
				if (row < 0 || row >= 9 || column < 0 || column >= 12)
					return "no cell " + row + " " + column + " (rows 0-8, columns 0-11)\n";
				if (!Host.Tap(cells[row, column].transform.position))
					return "the board takes no tap now\n";
				Settle();
				return "";
			case "wait" when words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds):
				Host.Wait(seconds);
				return "";
			case "show" when words.Length == 1:
				return ShowBoard();
			case "show" when words.Length == 2:
				var root = FindActive(words[1]);
				return root == null ? "nothing active named " + words[1] + "\n" : Show(root);
			default:
				return "unknown command: " + line.Trim() + " (click NAME, type NAME TEXT, tap ROW COL, wait SECONDS, show, show NAME)\n";
		}
	}

	/// <summary>Two frames after a press or tap: a scene it loads is up and has started.</summary>
	static void Settle()
	{
		Host.Frame();
		Host.Frame();
	}

	/// <summary>The active object NAME; "PARENT/CHILD" picks a child of PARENT by name.</summary>
	public static GameObject FindActive(string path)
	{
		var names = path.Split('/');
		var found = Host.Objects.FirstOrDefault(g => g.name == names[0] && g.activeInHierarchy);
		foreach (var name in names.Skip(1))
			found = found?.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
		return found;
	}

	/// <summary>The board's cells, or null where the scene has no board.</summary>
	public static GameObject[,] Cells()
	{
		if (Host.SceneName == "EndlessMode" && GridCreater.Instance)
			return GridCreater.Instance.gridArray;
		if (Host.SceneName == "ChallengeMode" && GridCreaterOfChallengeMode.Instance)
			return GridCreaterOfChallengeMode.Instance.gridArray;
		return null;
	}

	/// <summary>The board's blocks by cell, row * 12 + column.</summary>
	public static Dictionary<int, GameObject> Blocks()
	{
		return Host.SceneName == "EndlessMode" ? BlockCreater.Instance.IdDic : BlockCreaterOfChallengeMode.Instance.IdDicOfChallengeMode;
	}

	/// <summary>The board, a letter per block picture and "." for an empty cell, and the active panels.</summary>
	static string ShowBoard()
	{
		var text = new StringBuilder("scene: " + Host.SceneName + "\n");
		var cells = Cells();
		if (cells != null)
		{
			var blocks = Blocks();
			text.Append("column" + string.Concat(Enumerable.Range(0, 12).Select(c => string.Format("{0,3}", c))) + "\n");
			for (int r = 0; r < 9; r++)
			{
				text.Append("row " + r + " ");
				for (int c = 0; c < 12; c++)
					text.Append(string.Format("{0,3}", blocks.TryGetValue(r * 12 + c, out var block) && block ? block.GetComponent<SpriteRenderer>().sprite.name : "."));
				text.Append("\n");
			}
		}
		text.Append("panels: " + string.Join(", ", Build.Panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)) + "\n");
		return text.ToString();
	}

	/// <summary>Every active Text under the object as "name: text", and its active buttons.</summary>
	static string Show(GameObject root)
	{
		var text = new StringBuilder();
		foreach (var label in root.GetComponentsInChildren<Text>())
			text.Append(label.name + ": " + label.text + "\n");
		var buttons = root.GetComponentsInChildren<Selectable>().Where(b => b is Button || b is Toggle).Select(b => b.name + (b is Toggle t ? (t.isOn ? " (on)" : " (off)") : b.interactable && b.enabled ? "" : " (off)"));
		text.Append("buttons: " + string.Join(", ", buttons) + "\n");
		return text.ToString();
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: the static state of the game, the stand-ins and the start program
/// is set back to what a new process has, the game's randomness is seeded, PlayerPrefs live in a
/// folder of the test's own, and standard output is kept for the asserts. A test fails if any
/// message or handler threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter output = Console.Out, errors = Console.Error;
	readonly StringWriter printed = new StringWriter(), logged = new StringWriter();

	static readonly List<(FieldInfo field, object value)> fresh = new List<(FieldInfo, object)>();

	// The static fields' values in a new process, read once before any test plays.
	static GameTest()
	{
		var ours = new[] { typeof(GameController).Assembly, typeof(Host).Assembly, typeof(Program).Assembly };
		foreach (var type in ours.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				fresh.Add((field, field.GetValue(null)));
	}

	static object Renew(object value)
	{
		if ((value is IList && !(value is Array)) || value is IDictionary)
		{
			var copy = Activator.CreateInstance(value.GetType());
			if (value is IList list)
				foreach (var item in list)
					((IList)copy).Add(item);
			else
				foreach (DictionaryEntry item in (IDictionary)value)
					((IDictionary)copy).Add(item.Key, item.Value);
			return copy;
		}
		var type = value?.GetType();
		if (type != null && (type.Assembly == typeof(Host).Assembly || type.Assembly == typeof(GameController).Assembly) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
			return Activator.CreateInstance(type, true);
		return value;
	}

	protected GameTest()
	{
		foreach (var (field, value) in fresh)
			field.SetValue(null, Renew(value));
		Environment.SetEnvironmentVariable(Application.DataFolderVariable, folder);
		UnityEngine.Random.InitState(7);
		Language("en-US");
		Console.SetOut(printed);
		Console.SetError(logged);
	}

	public void Dispose()
	{
		Console.SetOut(output);
		Console.SetError(errors);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		Assert.Empty(Host.Errors);
	}

	protected static void Language(string culture) { CultureInfo.CurrentCulture = new CultureInfo(culture); }

	/// <summary>What the game and the stand-ins printed since the last call.</summary>
	protected string Printed()
	{
		var text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>What Debug.Log wrote.</summary>
	protected string Logged() { return logged.ToString(); }

	/// <summary>Runs the start program's commands; returns what they print.</summary>
	protected static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Program.Run));
	}

	protected static GameObject Go(string name) { return Program.FindActive(name); }
	protected static string TextOf(string name) { return Go(name).GetComponent<Text>().text; }
	protected static bool Active(string name) { return Go(name) != null; }

	/// <summary>Opens the menu with the tutorial already seen.</summary>
	protected static void StartSeen()
	{
		PlayerPrefs.SetInt("showHowToPlay", 2);
		Program.Start();
	}

	/// <summary>The endless board, filled and taking taps.</summary>
	protected static void Endless()
	{
		StartSeen();
		Do("click EndlessModeButton", "wait 1.5");
	}

	/// <summary>Challenge level N (1-based) from the level list, filled and counting down.</summary>
	protected static void Challenge(int level)
	{
		StartSeen();
		PlayLevel(level);
	}

	/// <summary>From the menu through the level list into level N's game; returns what it prints.</summary>
	protected static string PlayLevel(int level)
	{
		return Do("click ToChallengeButton", "wait 1.5", "click ChallengeModeButton", "click Level" + level, "click PlayButton", "wait 2");
	}

	protected static bool InChallenge { get { return Host.SceneName == "ChallengeMode"; } }
	protected static Dictionary<int, GameObject> Blocks { get { return Program.Blocks(); } }
	protected static GameObject[,] Cells { get { return Program.Cells(); } }

	/// <summary>Empties the board and puts the given pictures (index in the set) on the given cells.</summary>
	protected static void Board(params (int row, int column, int picture)[] blocks)
	{
		foreach (var block in Blocks.Values)
			UnityEngine.Object.Destroy(block);
		Blocks.Clear();
		var set = InChallenge ? BlockCreaterOfChallengeMode.Instance.TypeOfBlock(StaticVariableInChallengeMode.levelCountOfChallengeMode) : BlockCreater.Instance.TypeOfBlock(LevelManager.levelCount);
		foreach (var (row, column, picture) in blocks)
		{
			var block = UnityEngine.Object.Instantiate(set[picture]);
			block.transform.SetParent(Cells[row, column].transform);
			block.transform.localPosition = Vector3.zero;
			block.name = (row * 12 + column).ToString();
			Blocks.Add(row * 12 + column, block);
		}
	}

	/// <summary>The nearest block in each of the four directions of a cell, as the game looks.</summary>
	protected static List<GameObject> Neighbours(int row, int column)
	{
		GameObject Walk(int dr, int dc)
		{
			for (int r = row + dr, c = column + dc; r >= 0 && r < 9 && c >= 0 && c < 12; r += dr, c += dc)
				if (Blocks.TryGetValue(r * 12 + c, out var block))
					return block;
			return null;
		}
		return new[] { Walk(-1, 0), Walk(1, 0), Walk(0, 1), Walk(0, -1) }.Where(b => b != null).ToList();
	}

	static string Picture(GameObject block) { return block.GetComponent<SpriteRenderer>().sprite.name; }

	/// <summary>An empty cell whose nearest neighbours hold a matching pair, or none.</summary>
	protected static (int row, int column)? FindMatch()
	{
		for (int row = 0; row < 9; row++)
			for (int column = 0; column < 12; column++)
				if (!Blocks.ContainsKey(row * 12 + column) && Neighbours(row, column).GroupBy(Picture).Any(g => g.Count() > 1))
					return (row, column);
		return null;
	}

	protected static void Tap((int row, int column)? cell) { Do("tap " + cell.Value.row + " " + cell.Value.column); }
}

// Stand-in for UnityEngine's PlayerPrefs (a JSON file under persistentDataPath), WWW (http through
// HttpClient, file:// and plain paths from disk), JsonUtility (System.Text.Json over fields), the
// phone's Java classes that the game names, and Social (sign-in succeeds, best score per board).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string file;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}

	public class WWW : IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public byte[] bytes { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
					bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
				else
					bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
			}
			catch (Exception e)
			{
				Debug.Log("WWW " + url + ": " + e.Message);
				bytes = new byte[0];
			}
			// Loading ends inside the constructor, so isDone is already true on return; Unity's
			// WWW loads in the background.
			isDone = true;
		}

		public void Dispose() { bytes = null; }

		/// <summary>Gives the texture the width and height in the PNG header.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			// Only the size is copied here; Unity's LoadImageIntoTexture also decodes the pixels.
			if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
				return;
			texture.width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
			texture.height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
		}
	}

	public static class JsonUtility
	{
		static JsonSerializerOptions Options(bool pretty)
		{
			// Public properties are written and read too, which Unity's JsonUtility skips, and
			// private [SerializeField] fields are left out, which Unity keeps.
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty, IgnoreReadOnlyProperties = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		}
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options(false)); }
		public static string ToJson(object obj, bool prettyPrint = false) { return JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint)); }
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		object value;

		public AndroidJavaObject(string className, object value = null) { this.className = className; this.value = value; }
		public void Dispose() { value = null; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDisplayLanguage")
				return (T)(object)new CultureInfo(((CultureInfo)value).TwoLetterISOLanguageName).EnglishName;
			throw new InvalidOperationException("no Java method " + className + "." + methodName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault")
				return (T)(object)new AndroidJavaObject(className, CultureInfo.CurrentCulture);
			throw new InvalidOperationException("no Java method " + className + "." + methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			if (className == "com.ari.tool.UnityAndroidTool" && methodName == "share")
			{
				Console.WriteLine("share sheet: title: {0} | subject: {1} | text: {2}", args);
				return;
			}
			throw new InvalidOperationException("no Java method " + className + "." + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "java/util/Locale" && fieldName == "US")
				return (T)(object)new AndroidJavaObject(className, new CultureInfo("en-US"));
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new InvalidOperationException("no Java field " + className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		static LocalUser user = new LocalUser();
		/// <summary>The best score reported to each leaderboard id.</summary>
		public static Dictionary<string, long> scores = new Dictionary<string, long>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue(board, out var best) || score > best)
				scores[board] = score;
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}

		public static void ShowAchievementsUI() { Console.WriteLine("achievements"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

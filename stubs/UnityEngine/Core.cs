// Stand-in for UnityEngine's value types and static services (Vector2/3, Color, Rect, Time, Input,
// Camera, Physics2D, Random, Debug, Application, Screen, AudioSettings, SceneManager).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float height;
		public Rect(float x, float y, float width, float height) { this.height = height; }
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static int frameCount;
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;
		public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
		/// <summary>
		/// The point is returned unchanged here, so screen pixels count as world units; Unity maps
		/// them through the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public const string DataFolderVariable = "PERSISTENT_DATA_PATH";
		public static int targetFrameRate;
		/// <summary>
		/// Application.platform is always Android here and Screen.width is always 1080, whatever
		/// the machine; Unity reports the running player and display.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable(DataFolderVariable);
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "standin");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
	}

	public static class AudioSettings
	{
		/// <summary>
		/// This counts frames instead of reading the audio clock, as Unity does, and it ignores
		/// Time.timeScale: after 120 frames it gives 2.0 seconds even if timeScale was 0.5
		/// throughout.
		/// </summary>
		public static double dspTime { get { return Time.frameCount * (double)Host.FrameTime; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName };
			Host.RequestScene(op);
			return op;
		}
	}
}

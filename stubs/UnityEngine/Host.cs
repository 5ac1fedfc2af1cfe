// Stand-in for the Unity player loop: scenes, messages (Awake, OnEnable, Start, Update, OnDisable,
// Invoke, SendMessage), coroutines, Destroy and Instantiate. The start program (example/) drives it:
// it registers the scene builders, loads a scene, steps frames and passes on clicks and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<(MonoBehaviour target, string method, double due, long seq)> invokes = new List<(MonoBehaviour, string, double, long)>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object target, double due)> destroys = new List<(Object, double)>();
		static List<(int frames, Action action)> later = new List<(int, Action)>();
		static List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static List<Action> frameHooks = new List<Action>();
		static int order;
		static long sequence;
		static bool building;
		static string pendingScene;

		/// <summary>Exceptions thrown by the game's messages and button handlers, printed and kept.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static string SceneName { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads a scene at once; SceneManager.LoadScene waits for the end of the frame.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var root in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.kept).ToList())
				DestroyNow(root);
			Purge();
			SceneName = name;
			int first = order;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (var c in components.Where(c => c.order > first).ToList())
				if (!c.awoken && !c.destroyed && c.owner.activeInHierarchy)
					Wake(c);
		}

		internal static void RequestScene(string name) { pendingScene = name; }
		internal static void RequestScene(AsyncOperation op) { loading.Add(op); }

		/// <summary>Runs one frame of FrameTime seconds (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			Time.now += Time.deltaTime;
			Time.frameCount++;
			Purge();
			bool started = true;
			while (started)
			{
				started = false;
				foreach (var c in components.ToList())
					if (c is MonoBehaviour b && b.awoken && !b.started && !b.destroyed && b.enabled && b.owner.activeInHierarchy)
					{
						b.started = true;
						started = true;
						Send(b, "Start", null);
					}
			}
			// Only Update runs each frame; LateUpdate and FixedUpdate, which Unity also calls, are
			// never sent here.
			foreach (var c in components.ToList())
				if (c is MonoBehaviour b && b.started && !b.destroyed && b.enabled && b.owner.activeInHierarchy)
					Send(b, "Update", null);
			var due = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
			invokes.RemoveAll(due.Contains);
			foreach (var i in due)
				if (!i.target.destroyed)
					Send(i.target, i.method, null);
			// Each coroutine resumes once per frame, whatever it yielded; Unity would hold it for
			// a WaitForSeconds, a nested coroutine or an AsyncOperation, so a one-second wait here
			// lasts one frame.
			foreach (var co in coroutines.ToList())
				Step(co);
			foreach (var item in later.ToList())
			{
				later.Remove(item);
				if (item.frames <= 1) Run(item.action);
				else later.Add((item.frames - 1, item.action));
			}
			foreach (var hook in frameHooks.ToList())
				Run(hook);
			var ending = destroys.Where(d => d.due <= Time.now + 1e-6).ToList();
			destroys.RemoveAll(ending.Contains);
			foreach (var d in ending)
				DestroyNow(d.target);
			foreach (var op in loading.ToList())
			{
				// An async load finishes in the frame after it was asked for, once activation is
				// allowed, whereas Unity spreads the loading over several frames.
				op.progress = 0.9f;
				if (op.allowSceneActivation)
				{
					loading.Remove(op);
					pendingScene = op.sceneName;
				}
			}
			if (pendingScene != null)
				LoadScene(pendingScene);
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		/// <summary>A press on a Button (its onClick) or a Toggle (flips isOn); false when it takes no press.</summary>
		public static bool Click(GameObject target)
		{
			var selectable = target.GetComponent<Selectable>();
			if (selectable == null || !target.activeInHierarchy || !selectable.enabled || !selectable.interactable)
				return false;
			EventSystem.current.currentSelectedGameObject = target;
			if (selectable is Toggle toggle)
				toggle.isOn = !toggle.isOn;
			else if (selectable is Button button)
				Run(button.onClick.Invoke);
			return true;
		}

		/// <summary>A tap at a world point: OnMouseDown goes to the objects whose Collider2D is enabled.</summary>
		public static bool Tap(Vector3 worldPoint)
		{
			Input.mousePosition = worldPoint;
			// Every active object with an enabled Collider2D gets OnMouseDown, wherever the point
			// lies; Unity sends it only to the collider under the pointer.
			var hit = Objects.Where(g => g.activeInHierarchy && g.GetComponent<Collider2D>() is Collider2D c && c.enabled).ToList();
			foreach (var g in hit)
				SendMessage(g, "OnMouseDown", null);
			return hit.Count > 0;
		}

		/// <summary>Takes a hierarchy out of the scene: a template for Instantiate that gets no messages.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			foreach (var g in Tree(root))
			{
				g.isPrefab = true;
				objects.Remove(g);
				components.RemoveAll(c => c.owner == g);
			}
			return root;
		}

		internal static void Later(Action action, int frames = 1) { later.Add((frames, action)); }

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static Component Attach(GameObject g, Component c)
		{
			c.owner = g;
			c.order = ++order;
			g.components.Add(c);
			if (!g.isPrefab)
				components.Add(c);
			if (c is MonoBehaviour && !building && !g.isPrefab && g.activeInHierarchy)
				Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Send(c, "Awake", null);
			if (c is Behaviour b && b.enabled && !c.destroyed && c.owner.activeInHierarchy)
				Send(c, "OnEnable", null);
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToList())
				foreach (var g in Tree(child.owner))
					yield return g;
		}

		// The objects of a hierarchy that are active whenever its root is.
		static List<GameObject> ActiveTree(GameObject root)
		{
			var list = new List<GameObject> { root };
			foreach (var child in root.transform.children)
				if (child.owner.activeSelfValue)
					list.AddRange(ActiveTree(child.owner));
			return list;
		}

		static void Switched(GameObject root, bool nowActive)
		{
			if (building || root.isPrefab)
				return;
			foreach (var g in ActiveTree(root))
				foreach (var c in g.components.ToList())
				{
					if (!(c is MonoBehaviour b) || c.destroyed)
						continue;
					if (nowActive && !b.awoken)
						Wake(b);
					else if (b.awoken && b.enabled)
						Send(b, nowActive ? "OnEnable" : "OnDisable", null);
				}
		}

		internal static void SetActive(GameObject g, bool value)
		{
			bool was = g.activeInHierarchy;
			g.activeSelfValue = value;
			if (was != g.activeInHierarchy)
				Switched(g, !was);
		}

		internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
		{
			var world = t.position;
			bool was = t.owner.activeInHierarchy;
			if (t.parentTransform != null)
				t.parentTransform.children.Remove(t);
			t.parentTransform = parent;
			if (parent != null)
				parent.children.Add(t);
			if (worldPositionStays)
				t.position = world;
			if (was != t.owner.activeInHierarchy)
				Switched(t.owner, !was);
		}

		internal static void Keep(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.owner;
			if (g == null)
				return;
			// A child object keeps its whole root here; Unity's DontDestroyOnLoad works only on
			// root objects and logs a warning for any other object.
			while (g.transform.parent != null)
				g = g.transform.parent.owner;
			g.kept = true;
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target)
				destroys.Add((target, Time.now + delay));
		}

		static void DestroyNow(Object target)
		{
			if (!target)
				return;
			if (target is GameObject g)
			{
				if (g.activeInHierarchy)
					Switched(g, false);
				if (g.transform.parent != null)
					g.transform.parent.children.Remove(g.transform);
				// OnDestroy is never sent here; Unity calls it on the MonoBehaviours of a
				// destroyed object that had been active.
				foreach (var sub in Tree(g).ToList())
				{
					sub.destroyed = true;
					foreach (var c in sub.components)
						c.destroyed = true;
				}
			}
			else if (target is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && b.awoken && b.enabled && c.owner.activeInHierarchy)
					Send(b, "OnDisable", null);
				c.destroyed = true;
				c.owner.components.Remove(c);
			}
			else
				target.destroyed = true;
		}

		static void Purge()
		{
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		internal static Object Instantiate(Object original)
		{
			var source = original as GameObject ?? ((Component)original).owner;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject clone;
			try { clone = Clone(source, map); }
			finally { building = wasBuilding; }
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			foreach (var pair in map)
				if (pair.Key is Component from)
					CopyFields(from, (Component)pair.Value, map);
			if (!building && clone.activeInHierarchy)
				foreach (var g in ActiveTree(clone))
					foreach (var c in g.components.ToList())
						if (c is MonoBehaviour && !c.awoken && !c.destroyed)
							Wake(c);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			var from = (RectTransform)source.transform;
			var to = (RectTransform)copy.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localEulerAngles = from.localEulerAngles;
			to.sizeDelta = from.sizeDelta;
			map[from] = to;
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
				map[c] = Attach(copy, (Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in from.children)
			{
				var childCopy = Clone(child.owner, map);
				childCopy.transform.parentTransform = to;
				to.children.Add(childCopy.transform);
			}
			return copy;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Copies what Unity serializes: public and [SerializeField] fields of values, strings,
		// Objects and one-dimensional arrays or lists of them; references into the copied hierarchy
		// point to the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && Serialized(f.FieldType))
						f.SetValue(to, Copy(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
		}

		static bool Serialized(Type type)
		{
			if (type.IsArray)
				return type.GetArrayRank() == 1 && Serialized(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Serialized(type.GetGenericArguments()[0]);
			// Fields that hold other classes, such as a [Serializable] class, are skipped and keep
			// the new instance's own values; Unity deep-copies such fields into the clone.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type);
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
					copy.Add(Copy(item, map));
				return copy;
			}
			return value;
		}

		internal static GameObject Find(string name)
		{
			// The name is matched whole, so a path with slashes finds nothing here, while Unity's
			// GameObject.Find follows such a path through the hierarchy.
			return Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			var found = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
			var array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				array.SetValue(found[i], i);
			return (Object[])array;
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add((target, method, Time.now + delay, ++sequence));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool going = false;
			if (!co.owner.destroyed && co.owner.owner.activeInHierarchy)
			{
				try { going = co.routine.MoveNext(); }
				catch (Exception e) { Report(e); }
			}
			if (!going)
				coroutines.Remove(co);
		}

		internal static void SendMessage(GameObject g, string method, object value)
		{
			foreach (var c in g.components.ToList())
				if (c is MonoBehaviour b && !b.destroyed)
					Send(b, method, value);
		}

		static void Send(Component target, string name, object value)
		{
			var m = FindMethod(target.GetType(), name, value == null ? 0 : 1);
			if (m == null)
				return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static MethodInfo FindMethod(Type type, string name, int arguments)
		{
			if (methods.TryGetValue((type, name, arguments), out var found))
				return found;
			for (var t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
			{
				var candidates = t.GetMethods(Fields).Where(m => m.Name == name && m.GetParameters().Length <= arguments).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == arguments) ?? candidates.FirstOrDefault();
			}
			return methods[(type, name, arguments)] = found;
		}

		static void Run(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}
	}
}

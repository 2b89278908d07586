// Stand-in for the Unity engine's player loop. The host registers the scenes and prefabs it would
// have loaded from the project's scene files, then runs frames: Awake and OnEnable when an object
// first becomes active, Start before the first Update, Update every frame, coroutines and Invoke,
// 2D trigger entries between BoxCollider2D boxes, and level loads between frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
		}

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static int loading;
		static readonly List<Component> pending = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static string pendingLevel;

		/// <summary>Set by Application.Quit: the run is over.</summary>
		public static bool quit;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static void AddPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		/// <summary>A key typed now is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void Frames(int count) {
			for (int i = 0; i < count && !quit; i++) Frame(1f / 60f);
		}

		public static void Frame(float deltaTime) {
			if (pendingLevel != null) LoadNow();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Running()) {
				if (b.started || !IsRunning(b)) continue;
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in Running()) if (b.started && IsRunning(b)) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray()) if (r.wakeTime <= Time.time) Step(r);
			Triggers();
			keys.Clear();
		}

		/// <summary>Ends the run: everything is destroyed and the preferences are written, as on quitting.</summary>
		public static void Reset() {
			foreach (GameObject go in all.ToArray()) if (go.transform.parent == null) Destroy(go);
			all.Clear();
			pending.Clear();
			routines.Clear();
			scenes.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			touching.Clear();
			keys.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Unload();
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadNow() {
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in all.ToArray()) if (go.transform.parent == null && !go.keep && !go.asset) Destroy(go);
			bool first = Application.loadedLevelName == string.Empty;
			Application.loadedLevelName = name;
			Load(build);
			if (first) return;
			// The index is the scene's place in this registry's key order, where Unity passes its
			// build index.
			int index = scenes.Keys.ToList().IndexOf(name);
			foreach (MonoBehaviour b in Running()) Call(b, "OnLevelWasLoaded", index);
		}

		/// <summary>Builds objects as a scene file would: every Awake runs once all are in place.</summary>
		static void Load(Action build) {
			loading++;
			try {
				build();
			}
			finally {
				loading--;
			}
			if (loading > 0) return;
			Component[] list = pending.ToArray();
			pending.Clear();
			foreach (Component c in list) Activate(c);
		}

		internal static GameObject LoadPrefab(string path) {
			GameObject go;
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out go) || !prefabBuilders.TryGetValue(path, out build)) return go;
			Load(() => {
				go = build();
				go.asset = true;
				all.Remove(go);
			});
			return prefabs[path] = go;
		}

		static bool IsAsset(GameObject go) { return go.transform.root.gameObject.asset; }

		/// <summary>The live objects of the loaded scenes, prefabs left out.</summary>
		internal static IEnumerable<GameObject> Scene() { return all.ToArray().Where(g => g && !IsAsset(g)); }

		static bool IsRunning(Behaviour b) { return b && b.live && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running() {
			return Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(IsRunning).ToList();
		}

		internal static void Activate(Component c) {
			if (loading > 0) {
				pending.Add(c);
				return;
			}
			if (!c || c.live || !c.gameObject.activeInHierarchy || IsAsset(c.gameObject)) return;
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake", null);
			}
			if (!c || !c.gameObject.activeInHierarchy) return;
			c.live = true;
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled) Call(c, "OnEnable", null);
		}

		internal static void Wake(GameObject go) {
			foreach (Component c in go.GetComponentsInChildren<Component>()) Activate(c);
		}

		/// <summary>The object and its children are no longer active: OnEnable runs again when they are.</summary>
		internal static void Sleep(GameObject go) {
			// Only the live flag is cleared: no OnDisable runs and coroutines keep going, whereas
			// Unity calls OnDisable and stops the object's coroutines.
			foreach (Component c in go.GetComponentsInChildren<Component>()) c.live = false;
		}

		/// <summary>Calls a message the component declares, private ones too; false when it has none.</summary>
		internal static bool Call(Component c, string name, object value) {
			MethodInfo m;
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out m)) {
				for (Type t = type; m == null && t != typeof(Component); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				}
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Step(Routine r) {
			if (!r.owner || !r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeTime = Time.time + (wait == null ? 0.0001f : wait.seconds);
			if (!routines.Contains(r)) routines.Add(r);
		}

		/// <summary>
		/// Destruction takes effect at once, whereas Unity waits for the end of the frame; a
		/// component destroyed on its own gets no OnDestroy here, which Unity does call.
		/// </summary>
		internal static void Destroy(Object o) {
			if (!o) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray()) {
				c.destroyed = true;
				if (c.awoken) Call(c, "OnDestroy", null);
			}
			go.destroyed = true;
			go.transform.SetParentRaw(null);
			all.Remove(go);
		}

		/// <summary>Copies an object with its children and the public fields of its components, pointing
		/// references inside the copied tree at the copies.</summary>
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = Copy(original, null, map);
			go.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					Object target = f.GetValue(c) as Object;
					if (target != null && map.ContainsKey(target)) f.SetValue(c, map[target]);
				}
			}
			Wake(go);
			return go;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name);
			go.layer = original.layer;
			go.transform.SetParentRaw(parent);
			map[original] = go;
			foreach (Component c in original.components) {
				Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
				// Only public fields are copied, unlike Unity's Instantiate, which also copies
				// private fields marked SerializeField.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					object value = f.GetValue(c);
					if (value is Array) value = ((Array)value).Clone();
					else if (value is IList && value.GetType().IsGenericType) value = Activator.CreateInstance(value.GetType(), value);
					f.SetValue(copy, value);
				}
				if (copy != go.transform) go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, map);
			go.SetActive(original.activeSelf);
			return go;
		}

		/// <summary>Active boxes that begin to overlap get OnTriggerEnter2D on both objects.</summary>
		static void Triggers() {
			// Unlike Unity, no Rigidbody2D or trigger flag is needed here, and no OnTriggerStay2D
			// or OnTriggerExit2D is ever sent.
			BoxCollider2D[] boxes = Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider2D>().Where(b => b.enabled).ToArray();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					now.Add((b, a));
					if (touching.Contains((a, b))) continue;
					if (a) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
					if (b) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}
	}
}

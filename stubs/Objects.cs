// Stand-in for the Unity engine (4.x API): objects, components, the parent chain and the messages
// the scripts declare. Nothing is drawn; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object tests false, as the scripts' "!instance" checks expect.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static void Destroy(Object o) { Engine.Destroy(o); }

		public static void DestroyObject(Object o) { Engine.Destroy(o); }

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Only GameObjects are accepted here, and a component throws InvalidCastException, whereas
		/// Unity also clones a component together with its object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		/// <summary>
		/// The rotation argument is ignored, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = Engine.Clone((GameObject)original);
			go.transform.position = position;
			return go;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset;
		bool mActive = true;
		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.all.Add(this);
		}

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy {
			get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (mActive == value) return;
			mActive = value;
			if (value) {
				Engine.Wake(this);
				return;
			}
			Engine.Sleep(this);
		}

		/// <summary>The active object of that name, as the engine finds it.</summary>
		public static GameObject Find(string name) {
			return Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) received |= Engine.Call(c, methodName, value);
			// A missing receiver is logged as a plain message, where Unity logs an error.
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver");
		}
	}

	public class Component : Object
	{
		internal bool awoken, live, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls neither OnEnable nor OnDisable, which Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { StartCoroutine(Repeat(methodName, time, -1)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Repeat(methodName, time, repeatRate)); }

		IEnumerator Repeat(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Engine.Call(this, methodName, null);
				if (repeatRate < 0) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		/// <summary>
		/// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that can be
		/// yielded on.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }
	}

	/// <summary>Position and scale along the parent chain; rotation is kept but not applied.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			set { localPosition = mParent == null ? value : Vector3.Unscale(value - mParent.position, mParent.lossyScale); }
		}

		/// <summary>Setting the parent keeps the world position and scale, as the engine does.</summary>
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 pos = position, scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				localScale = value == null ? scale : Vector3.Unscale(scale, value.lossyScale);
				if (gameObject.activeInHierarchy) Engine.Wake(gameObject);
				else Engine.Sleep(gameObject);
			}
		}

		internal void SetParentRaw(Transform value) {
			if (mParent != null) mParent.children.Remove(this);
			mParent = value;
			if (value != null) value.children.Add(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

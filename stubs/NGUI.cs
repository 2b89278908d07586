// Stand-in for the NGUI toolkit, as the scripts call it: widgets keep their size, text and sprite
// name; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;

	/// <summary>The nearest panel up the parent chain, or null.</summary>
	public static UIPanel Find(Transform trans) {
		for (Transform t = trans; t != null; t = t.parent) {
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Moves its object sideways by the drag; no momentum, spring back or bounds.</summary>
	public void Drag(Vector2 delta) { transform.localPosition += new Vector3(delta.x, 0f, 0f); }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta) { scrollView.Drag(delta); }
}

/// <summary>Runs for its duration, then runs onFinished and stops.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;

	void Update() {
		mFactor += Time.deltaTime / duration;
		if (mFactor < 1f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	bool mOneShot;

	/// <summary>Adds the callback unless the list holds it already; a one-shot one is removed when it runs.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot) {
		foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
		EventDelegate ed = new EventDelegate { mCallback = callback, mOneShot = oneShot };
		list.Add(ed);
		return ed;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) {
			if (d.mOneShot) list.Remove(d);
			d.mCallback();
		}
	}
}

public static class NGUITools
{
	/// <summary>Sets the object and all its children.</summary>
	public static void SetActive(GameObject go, bool state) {
		foreach (Transform t in go.GetComponentsInChildren<Transform>()) if (t != go.transform) t.gameObject.SetActive(state);
		go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

	public static void SetLayer(GameObject go, int layer) {
		foreach (Transform t in go.GetComponentsInChildren<Transform>()) t.gameObject.layer = layer;
	}
}

public static class UICamera
{
	/// <summary>No pointer hovers anything here.</summary>
	public static bool IsHighlighted(GameObject go) { return false; }
}

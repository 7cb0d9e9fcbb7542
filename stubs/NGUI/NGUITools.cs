// Stand-in for NGUI's helpers and input: NGUITools, NGUIMath, RealTime, UICamera (with this project's InputStopping,
// PuaseRayCast, ResumeRayCast) and UIEventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	static float mSoundVolume = 1f;

	/// <summary>Volume of the interface sounds, 0..1.</summary>
	public static float soundVolume { get { return mSoundVolume; } set { mSoundVolume = Mathf.Clamp01(value); } }

	/// <summary>A copy of prefab under parent, at its origin with no rotation and unit scale, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new empty child of parent on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new child holding a widget of type T, drawn above the widgets already under go.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild(go).AddComponent<T>();
		widget.gameObject.name = typeof(T).Name;
		widget.depth = depth;
		return widget;
	}

	/// <summary>One more than the highest depth of the widgets under go (0 when there are none).</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			depth = Math.Max(depth, w.depth);
		return depth + 1;
	}

	/// <summary>Destroys obj; a game object first leaves its parent, so the parent's children no longer count it.</summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null)
			return;
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	/// <summary>The nearest T on go or above it.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.FindComponent(typeof(T)) as T;
			if (comp != null)
				return comp;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans == null ? null : FindInParents<T>(trans.gameObject);
	}

	/// <summary>The enabled camera that draws the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & mask) != 0)
				return cam;
		return null;
	}

	/// <summary>A whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max)
			return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}

public static class NGUIMath
{
	/// <summary>Where the pivot lies in a rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom)
			v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight)
			v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right)
			v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight)
			v.y = 1f;
		return v;
	}

	/// <summary>The extent of the active widgets under content, in relativeTo's space (zero when there are none).</summary>
	internal static void WidgetExtent(Transform relativeTo, Transform content, out Vector3 min, out Vector3 max)
	{
		bool any = false;
		min = max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 v = relativeTo.InverseTransformPoint(corner);
				if (!any)
				{
					min = max = v;
					any = true;
				}
				else
				{
					min = Vector3.Min(min, v);
					max = Vector3.Max(max, v);
				}
			}
		}
	}

	/// <summary>Sorts keeping the order of equal elements.</summary>
	internal static void StableSort<T>(List<T> list, Comparison<T> comparison)
	{
		List<KeyValuePair<int, T>> keyed = new List<KeyValuePair<int, T>>();
		for (int i = 0; i < list.Count; i++)
			keyed.Add(new KeyValuePair<int, T>(i, list[i]));
		keyed.Sort((a, b) =>
		{
			int c = comparison(a.Value, b.Value);
			return c != 0 ? c : a.Key.CompareTo(b.Key);
		});
		for (int i = 0; i < list.Count; i++)
			list[i] = keyed[i].Value;
	}
}

/// <summary>Time that ignores the time scale.</summary>
public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>
/// Turns touches into events sent by name to the touched object's components (OnPress, OnClick...). No screen or
/// pointer exists here: a test touches an object with <see cref="SimulateClick"/>.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>This project's switch: while set, no touch reaches any object.</summary>
	public static bool InputStopping;

	static int sRayCastPauses;

	/// <summary>Also receives every event that an object receives.</summary>
	public static GameObject genericEventHandler;

	/// <summary>The object under the touch (the last one touched).</summary>
	public static GameObject hoveredObject;

	/// <summary>True while a touch is being dragged.</summary>
	public static bool isDragging;

	static GameObject sPressed;

	/// <summary>This project's pause of touch hit tests (touches reach nothing until ResumeRayCast).</summary>
	public static void PuaseRayCast() { sRayCastPauses = 1; }

	/// <summary>Ends PuaseRayCast.</summary>
	public static void ResumeRayCast() { sRayCastPauses = 0; }

	/// <summary>Whether a touch is held down on go.</summary>
	public static bool IsPressed(GameObject go) { return go != null && sPressed == go; }

	/// <summary>Whether the pointer is over go.</summary>
	public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }

	/// <summary>Sends the event by name to go's components (and to genericEventHandler), when go is active.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (!NGUITools.GetActive(go))
			return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Stand-in helper for tests (not NGUI API): a touch down and up on go, as a finger tap would give it: OnPress(true),
	/// OnPress(false), OnClick. Returns false when the tap reaches nothing: input stopped, hit tests paused, go
	/// inactive, or go's button disabled (a disabled button's collider takes no hits).
	/// </summary>
	public static bool SimulateClick(GameObject go)
	{
		if (InputStopping || sRayCastPauses > 0 || !NGUITools.GetActive(go))
			return false;
		UIButton button = go.FindComponent(typeof(UIButton)) as UIButton;
		if (button != null && !button.isEnabled)
			return false;
		hoveredObject = go;
		sPressed = go;
		Notify(go, "OnPress", true);
		sPressed = null;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}
}

/// <summary>EventDelegate lists fired by the events its object receives.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void Fire(List<EventDelegate> list)
	{
		if (current != null)
			return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}

	void OnPress(bool pressed) { Fire(pressed ? onPress : onRelease); }
	void OnClick() { Fire(onClick); }
}

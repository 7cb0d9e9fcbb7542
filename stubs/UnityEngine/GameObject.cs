// Stand-in for the Unity engine's GameObject: components, active state, Find, tags, layers, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_wasActive;          // active in hierarchy as last told to its components
		internal bool m_isAsset;            // a prefab asset (Resources.Load): never awake, never found
		internal int m_placeholder = -1;    // depth of a blank placeholder (see engine-api.md); -1: a real object
		internal string m_scene;            // scene of a root object
		string m_name;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) Engine.AddComponent(this, t);
		}
		internal GameObject(string name, bool asset)
		{
			m_name = name;
			m_isAsset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset) Engine.Register(this);
		}

		internal override string GetName() { return m_name ?? ""; }
		internal override void SetName(string value) { m_name = value; }
		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept in this stub, unlike Unity, which accepts only layers 0 to 31 and logs
		/// an error otherwise.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted in this stub, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy { get { return Engine.ComputeActive(this); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.RefreshActive(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// When no component matches, the result comes from Placeholders.AddOnRequest rather
			// than the plain null that Unity returns.
			if (c == null) c = Placeholders.AddOnRequest(this, type);
			return c;
		}
		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { List<T> r = new List<T>(); Collect(typeof(T), false, true, r); return r.ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			Collect(type, true, includeInactive, r);
			if (r.Count > 0) return r[0];
			return activeInHierarchy || includeInactive || m_isAsset ? Placeholders.AddOnRequest(this, type) : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> r = new List<T>(); Collect(typeof(T), true, includeInactive, r); return r.ToArray(); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		internal Component GetComponentInParent(Type type)
		{
			for (Transform t = m_transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy && !m_isAsset) continue;
				Component c = t.gameObject.FindComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>()
		{
			List<T> r = new List<T>();
			for (Transform t = m_transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy || m_isAsset) t.gameObject.Collect(typeof(T), false, true, r);
			return r.ToArray();
		}

		internal void Collect<T>(Type type, bool children, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !activeInHierarchy && !m_isAsset) return;
			foreach (Component c in m_components.ToArray())
				if (!c.m_destroyed && type.IsInstanceOfType(c)) result.Add((T)(object)c);
			if (children)
				foreach (Transform child in m_transform.m_children.ToArray()) child.gameObject.Collect(type, true, includeInactive, result);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_transform; t != null; t = t.parent) any |= Engine.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver && activeInHierarchy) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver && activeInHierarchy) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object parameter)
		{
			bool any = Engine.Send(this, methodName, parameter);
			foreach (Transform c in m_transform.m_children.ToArray()) any |= c.gameObject.Broadcast(methodName, parameter);
			return any;
		}

		// ---- find ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			string first = path.Split('/')[0];
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.name != first || !go.activeInHierarchy) continue;
				if (rooted && go.m_transform.parent != null) continue;
				if (first == path) return go;
				Transform t = go.m_transform.FindPath(path.Substring(first.Length + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Engine.LiveObjects()) if (go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}

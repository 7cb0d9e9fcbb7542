// Stand-in for the Unity engine's UnityEngine.Object: Unity's null semantics, Instantiate (a deep clone), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		int m_instanceId = Interlocked.Increment(ref s_nextId);
		internal bool m_destroyed;
		string m_name;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_name ?? ""; }
		internal virtual void SetName(string value) { m_name = value; }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return this == o;
		}
		public override int GetHashCode() { return m_instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// A copy of a plain asset (material, clip, text...): its fields copied, a new identity.
		internal virtual Object CloneAsset()
		{
			Object c = (Object)MemberwiseClone();
			c.m_instanceId = Interlocked.Increment(ref s_nextId);
			c.m_destroyed = false;
			return c;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go == null) return;
			go.transform.root.gameObject.m_scene = Engine.DontDestroyScene;
		}

		// ---- Find (active objects only, as in Unity) ----
		public static Object FindObjectOfType(Type type) { Object[] all = Engine.FindObjects(type, false); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type, false); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(Engine.FindObjects(typeof(T), false), o => (T)o); }
		internal void MarkDestroyed() { m_destroyed = true; }
	}
}

// Stand-in for what Unity's scenes and prefabs would have wired (not Unity API): blank placeholder objects, by one rule.
// A placeholder is a GameObject made for a missing prefab (Resources.Load), a clone of one, an object that a registered
// scene builds, or a blank child made by this rule. On a placeholder:
//   - GetComponent<T>/GetComponentInChildren<T> of a concrete component type that it lacks adds a blank T to it;
//   - transform.Find(path) of a missing child makes blank children along that path;
//   - when one of its scripts awakes, its null serialized fields (public or [SerializeField], not [HideInInspector]) of a
//     GameObject or concrete component type get a blank child object named after the field (holding a blank
//     component of that type), null arrays and lists get empty ones, null strings "" and null [Serializable] class
//     fields and array elements a new instance (as Unity's loader gives); the resource pool's marker is never added on request.
// Blank children count one level deeper; scripts on placeholders at depth MaxFillDepth or more get no filled fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		internal const int MaxFillDepth = 2;
		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Components the game adds to loaded objects at run time and no prefab holds (the resource pool's marker):
		// asking a placeholder for one finds none, as on a real prefab.
		static readonly HashSet<string> s_runtimeOnly = new HashSet<string> { "Corgi.GameLogic.ResourceObject" };

		static bool Blankable(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters;
		}

		internal static Component AddOnRequest(GameObject go, Type type)
		{
			if (go.m_placeholder < 0 || go.m_destroyed || !Blankable(type) || s_runtimeOnly.Contains(type.FullName)) return null;
			return Engine.AddComponent(go, type);
		}

		internal static Transform FindOnRequest(Transform t, string path)
		{
			if (t.m_gameObject.m_placeholder < 0 || t.m_destroyed) return null;
			Transform cur = t;
			foreach (string part in path.Split('/'))
			{
				if (part == "" || part == "..") return null;
				Transform next = cur.FindPath(part);
				cur = next != null ? next : NewChild(cur.m_gameObject, part, cur.m_gameObject.m_placeholder + 1, null).m_transform;
			}
			return cur;
		}

		static GameObject NewChild(GameObject parent, string name, int depth, Type component)
		{
			GameObject child;
			Engine.s_suspend++;
			try
			{
				child = new GameObject(name, parent.m_isAsset);
				child.m_placeholder = depth;
				child.m_transform.SetParent(parent.m_transform, false);
				if (component != null && component != typeof(Transform)) Engine.AddComponent(child, component);
			}
			finally { Engine.s_suspend--; }
			Engine.RefreshActive(child);
			return child;
		}

		// A [Serializable] class that Unity's loader makes an instance of for a serialized field or array element.
		static bool Creatable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void Fill(MonoBehaviour mb)
		{
			GameObject go = mb.m_gameObject;
			if (go == null || go.m_placeholder < 0 || go.m_placeholder >= MaxFillDepth) return;
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
				{
					if (!Engine.IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(mb);
					if (ft == typeof(GameObject) || Blankable(ft))
					{
						if ((Object)v != null) continue;
						GameObject child = NewChild(go, f.Name, go.m_placeholder + 1, ft == typeof(GameObject) ? null : ft);
						f.SetValue(mb, ft == typeof(GameObject) ? (object)child : child.FindComponent(ft));
					}
					else if (v is Array arr && Creatable(ft.GetElementType()))
					{
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null) arr.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
					}
					else if (v != null) continue;
					else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
					else if (ft == typeof(string)) f.SetValue(mb, "");
					else if (Creatable(ft)) f.SetValue(mb, Activator.CreateInstance(ft));
				}
		}
	}
}

// Stand-in for the Unity engine's player core (not Unity API): object registry, lifecycle messages, coroutines, Invoke, destroy, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const string DontDestroyScene = "DontDestroyOnLoad";
		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static int s_suspend;                 // > 0: objects made now get no Awake/OnEnable yet (scene build, cloning)
		internal static List<GameObject> s_capture;    // objects made during a scene build
		internal static string s_activeScene = "";

		static readonly List<KeyValuePair<AsyncOperation, int>> s_async = new List<KeyValuePair<AsyncOperation, int>>();
		class InvokeEntry { public MonoBehaviour owner; public string name; public float at; public float repeat; }

		// ---- registry ----
		internal static void Register(GameObject go)
		{
			go.m_scene = s_activeScene;
			s_objects.Add(go);
			if (s_capture != null) s_capture.Add(go);
			if (s_suspend == 0) go.m_wasActive = ComputeActive(go);
		}
		internal static GameObject[] LiveObjects() { return s_objects.FindAll(g => !g.m_destroyed).ToArray(); }
		internal static List<GameObject> Roots() { return s_objects.FindAll(g => !g.m_destroyed && g.m_transform.m_parent == null); }

		internal static bool ComputeActive(GameObject go)
		{
			for (Transform t = go.m_transform; t != null; t = t.m_parent)
			{
				GameObject g = t.m_gameObject;
				if (g.m_isAsset || g.m_destroyed || !g.m_activeSelf) return false;
			}
			return true;
		}

		internal static Object[] FindObjects(Type type, bool includeInactive)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}

		// ---- lifecycle ----
		internal static void RefreshActive(GameObject go)
		{
			if (s_suspend > 0 || go.m_destroyed || go.m_isAsset) return;
			bool now = ComputeActive(go);
			if (now != go.m_wasActive)
			{
				go.m_wasActive = now;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					if (now)
					{
						if (!go.m_wasActive) break;
						if (!mb.m_awoken) Awake(mb);
						if (go.m_wasActive && mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed) OnEnable(mb);
					}
					else
					{
						if (mb.m_onEnabled) OnDisable(mb);
						StopCoroutines(mb, co => true);
					}
				}
			}
			foreach (Transform child in go.m_transform.m_children.ToArray()) RefreshActive(child.m_gameObject);
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.m_awoken = true;
			s_behaviours.Add(mb);
			Placeholders.Fill(mb);
			CallMessage(mb, "Awake");
		}
		static void OnEnable(MonoBehaviour mb) { mb.m_onEnabled = true; CallMessage(mb, "OnEnable"); }
		static void OnDisable(MonoBehaviour mb) { mb.m_onEnabled = false; CallMessage(mb, "OnDisable"); }

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_awoken || mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.m_wasActive || s_suspend > 0) return;
			if (mb.m_enabled && !mb.m_onEnabled) OnEnable(mb);
			else if (!mb.m_enabled && mb.m_onEnabled) OnDisable(mb);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + type + "' is not a concrete Component type");
				return null;
			}
			if (type == typeof(Transform)) return go.m_transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.FindComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && s_suspend == 0 && go.m_wasActive)
			{
				Awake(mb);
				if (go.m_wasActive && mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed) OnEnable(mb);
			}
			return c;
		}

		// Start before the first Update, for every enabled behaviour of an active object that is not being destroyed (repeats for objects made by Start).
		static void ProcessStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
				{
					if (mb.m_started || mb.m_destroyed || !mb.m_enabled || !mb.m_gameObject.m_wasActive) continue;
					// One destroyed before its first frame (Destroy in its Awake) never starts.
					if (s_destroyQueue.Exists(e => (e.Key == mb || e.Key == mb.m_gameObject) && Time.s_time >= e.Value)) continue;
					mb.m_started = true;
					any = true;
					object r = CallMessage(mb, "Start");
					if (r is IEnumerator && !mb.m_destroyed) StartCoroutine(mb, (IEnumerator)r, null);
				}
				if (!any) return;
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_started && !mb.m_destroyed && mb.m_enabled && mb.m_gameObject.m_wasActive && FindMessage(mb.GetType(), message) != null)
					CallMessage(mb, message);
		}

		// ---- messages by name ----
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> s_methods = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		// Methods of that name, the most derived first, overridden ones once.
		static List<MethodInfo> Methods(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, List<MethodInfo>>();
			List<MethodInfo> list;
			if (byName.TryGetValue(name, out list)) return list;
			list = new List<MethodInfo>();
			HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AllInstance))
					if (m.Name == name && !m.ContainsGenericParameters && seen.Add(m.GetBaseDefinition())) list.Add(m);
			byName[name] = list;
			return list;
		}
		static MethodInfo FindMessage(Type type, string name)
		{
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}
		internal static object CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			return m == null ? null : Call(mb, m, null);
		}
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// One receiver method for a message with an optional argument.
		static MethodInfo PickMethod(Type type, string name, object value, out object[] args)
		{
			args = null;
			MethodInfo zero = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					if (value != null || zero == null) { args = new[] { value }; return m; }
				}
				else if (ps.Length == 0 && zero == null) zero = m;
			}
			return zero;
		}

		// SendMessage to every script of an active object; true when some script had the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				object[] args;
				MethodInfo m = PickMethod(mb.GetType(), name, value, out args);
				if (m == null) continue;
				any = true;
				object r = Call(mb, m, args);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
			}
			return any;
		}

		// ---- coroutines ----
		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string methodName, object value)
		{
			object[] args;
			MethodInfo m = PickMethod(mb.GetType(), methodName, value, out args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return (IEnumerator)Call(mb, m, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy || mb.m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = mb;
			co.m_routine = routine;
			co.m_methodName = methodName;
			co.m_stack.Push(routine);
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.m_owner == (object)mb && !co.m_done && which(co)) { co.m_done = true; s_coroutines.Remove(co); }
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Advance(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.m_done) return;
				if (!more)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.m_yieldFrame = Time.s_frameCount;
				if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
				Coroutine other = y as Coroutine;
				if (other != null && !other.m_done) { other.m_waiters.Add(co); co.m_wait = other; return; }
				co.m_wait = other != null ? null : y;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.m_resumeAt = Time.s_time + w.m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_done = true;
			s_coroutines.Remove(co);
			foreach (Coroutine w in co.m_waiters.ToArray())
				if (!w.m_done && w.m_wait == co) { w.m_wait = null; Advance(w); }
		}

		static void ResumeCoroutines(Predicate<Coroutine> ready)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_owner.m_destroyed) { co.m_done = true; s_coroutines.Remove(co); continue; }
				if (co.m_wait is Coroutine || !ready(co)) continue;
				Advance(co);
			}
		}
		static bool ReadyAfterUpdate(Coroutine co)
		{
			object w = co.m_wait;
			if (co.m_yieldFrame >= Time.s_frameCount) return false;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
			if (w is WaitForSeconds) return Time.s_time >= co.m_resumeAt;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = mb, name = name, at = Time.s_time + Mathf.Max(0f, time), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_invokes.RemoveAll(e => e.owner == (object)mb && (name == null || e.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_invokes.Exists(e => e.owner == (object)mb && (name == null || e.name == name)); }
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e) || Time.s_time < e.at) continue;
				if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
				if (e.repeat > 0f) e.at += e.repeat; else if (e.repeat == 0f) e.at = Time.s_time; else s_invokes.Remove(e);
				MethodInfo m = FindMessage(e.owner.GetType(), e.name);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else Call(e.owner, m, null);
			}
		}

		// ---- async operations done on the next frame ----
		internal static void CompleteNextFrame(AsyncOperation op) { s_async.Add(new KeyValuePair<AsyncOperation, int>(op, Time.s_frameCount)); }
		/// <summary>
		/// Every pending operation finishes on the first frame after it was queued. In Unity, an
		/// asynchronous operation can take several frames to complete.
		/// </summary>
		static void CompleteAsync()
		{
			List<KeyValuePair<AsyncOperation, int>> due = s_async.FindAll(e => e.Value < Time.s_frameCount);
			s_async.RemoveAll(e => e.Value < Time.s_frameCount);
			foreach (KeyValuePair<AsyncOperation, int> e in due) e.Key.Finish();
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.s_time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			Component c = obj as Component;
			if (c == null) { obj.MarkDestroyed(); return; }
			if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_onEnabled) OnDisable(mb);
				if (mb.m_awoken) CallMessage(mb, "OnDestroy");
				Forget(mb);
			}
			c.MarkDestroyed();
			if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_onEnabled && !mb.m_destroyed) OnDisable(mb);
				}
			foreach (GameObject g in tree)
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_awoken && !mb.m_destroyed) CallMessage(mb, "OnDestroy");
				}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Forget(mb);
					c.MarkDestroyed();
				}
				g.MarkDestroyed();
				g.m_wasActive = false;
			}
			Transform p = go.m_transform.m_parent;
			if (p != null) p.m_children.Remove(go.m_transform);
		}
		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go.m_transform.m_children.ToArray()) Collect(c.m_gameObject, into);
		}
		static void Forget(MonoBehaviour mb)
		{
			StopCoroutines(mb, co => true);
			CancelInvoke(mb, null);
		}

		static void ProcessDestroyQueue()
		{
			List<KeyValuePair<Object, float>> due = s_destroyQueue.FindAll(e => Time.s_time >= e.Value);
			s_destroyQueue.RemoveAll(e => Time.s_time >= e.Value);
			foreach (KeyValuePair<Object, float> e in due) DestroyNow(e.Key);
			s_objects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_gameObject : null);
			if (src == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			s_suspend++;
			try
			{
				clone = CloneTree(src, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				clone.name = src.name + "(Clone)";
				if (position.HasValue) { clone.m_transform.position = position.Value; clone.m_transform.rotation = rotation.Value; }
			}
			finally { s_suspend--; }
			RefreshActive(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_activeSelf = src.m_activeSelf;
			go.m_placeholder = src.m_placeholder;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform t = go.m_transform, st = src.m_transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)nc).m_enabled = b.m_enabled;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.m_children)
			{
				if (child.m_destroyed) continue;
				GameObject cc = CloneTree(child.m_gameObject, map);
				cc.m_transform.m_parent = t;
				t.m_children.Add(cc.m_transform);
			}
			return go;
		}

		// Copies what Unity serializes: public or [SerializeField] fields of serializable types; the engine's own
		// stand-in components copy all their fields. References into the cloned tree point at the clones.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Namespace == "UnityEngine";
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
					if (engine ? !f.IsStatic && !f.IsInitOnly : IsSerialized(f))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializable(f.FieldType);
		}
		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) r.Add(CopyValue(e, map, depth + 1));
				return r;
			}
			if (depth > 7) return null;
			object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
			for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllInstance))
					if (!f.IsStatic) f.SetValue(copy, IsSerialized(f) ? CopyValue(f.GetValue(v), map, depth + 1) : f.GetValue(v));
			return copy;
		}

		// ---- the frame ----
		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.NewFrame();
			ProcessStarts();
			// In this stub, deltaTime switches to fixedDeltaTime during the fixed step, but
			// Time.time keeps the frame's time; in Unity, Time.time inside FixedUpdate gives
			// fixedTime.
			Time.s_inFixed = true;
			// FixedUpdate runs exactly once per frame here, whatever dt is. Unity runs it as many
			// times as fixedDeltaTime fits into the elapsed time, which can be zero or several.
			CallAll("FixedUpdate");
			ResumeCoroutines(co => co.m_wait is WaitForFixedUpdate && co.m_yieldFrame < Time.s_frameCount);
			Time.s_inFixed = false;
			CallAll("Update");
			CompleteAsync();
			ResumeCoroutines(ReadyAfterUpdate);
			RunInvokes();
			CallAll("LateUpdate");
			ResumeCoroutines(co => co.m_wait is WaitForEndOfFrame);
			ProcessDestroyQueue();
		}

		internal static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed) continue;
				object[] args;
				MethodInfo m = PickMethod(mb.GetType(), message, value, out args);
				if (m != null) Call(mb, m, args);
			}
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in Roots()) DestroyNow(go);
			ProcessDestroyQueue();
		}

		internal static void Reset()
		{
			// The old engine's objects are gone, as after the player's teardown: `== null` holds for them.
			foreach (GameObject go in s_objects)
			{
				foreach (Component c in go.m_components) c.MarkDestroyed();
				go.MarkDestroyed();
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroyQueue.Clear();
			s_async.Clear();
			s_suspend = 0;
			s_capture = null;
			s_activeScene = "";
		}
	}
}

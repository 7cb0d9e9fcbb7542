// Stand-in for the Unity engine's UnityEngine.SceneManagement: scenes load through the table registered with EngineLoop.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string m_name;
		internal Scene(string name) { m_name = name; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Scenes.Queue(sceneName, mode, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			Scenes.Queue(sceneName, mode, op);
			return op;
		}
		public static Scene GetSceneByName(string name) { return new Scene(Scenes.s_loaded.Contains(name) ? name : null); }
	}

	// The scene table and the loads waiting for the end of a frame (not Unity API).
	internal static class Scenes
	{
		internal static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
		internal static readonly List<string> s_loaded = new List<string>();
		class Pending { public string name; public LoadSceneMode mode; public AsyncOperation op; public int frame; }
		static readonly List<Pending> s_pending = new List<Pending>();

		internal static void Queue(string name, LoadSceneMode mode, AsyncOperation op)
		{
			// An async load reports progress 0.9 from the moment it is queued, whereas in Unity
			// the progress of a load starts near 0 and climbs as the scene loads.
			if (op != null) op.m_progress = 0.9f;
			s_pending.Add(new Pending { name = name, mode = mode, op = op, frame = Time.s_frameCount });
		}

		// At the end of a frame: a LoadScene is done at the end of the frame that asked for it, a LoadSceneAsync one frame later.
		internal static void ProcessPending()
		{
			while (s_pending.Count > 0)
			{
				Pending p = s_pending[0];
				if (p.op != null && p.frame >= Time.s_frameCount) return;
				s_pending.RemoveAt(0);
				Load(p.name, p.mode);
				if (p.op != null) p.op.Finish();
			}
		}

		internal static bool Load(string name, LoadSceneMode mode)
		{
			Action build;
			if (name == null || !s_builders.TryGetValue(name, out build))
			{
				Debug.LogWarning("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return false;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject root in Engine.Roots())
					if (root.m_scene != Engine.DontDestroyScene) Engine.DestroyNow(root);
				s_loaded.Clear();
			}
			s_loaded.Remove(name);
			s_loaded.Add(name);
			string active = Engine.s_activeScene;
			List<GameObject> made = new List<GameObject>();
			Engine.s_suspend++;
			Engine.s_capture = made;
			Engine.s_activeScene = name;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally
			{
				Engine.s_suspend--;
				Engine.s_capture = null;
				if (mode == LoadSceneMode.Additive && active != "") Engine.s_activeScene = active;
			}
			foreach (GameObject go in made)
			{
				if (go.m_placeholder < 0) go.m_placeholder = 0;
				go.m_scene = name;
			}
			foreach (GameObject go in made)
				if (go.m_transform.m_parent == null) Engine.RefreshActive(go);
			return true;
		}

		internal static void Reset() { s_builders.Clear(); s_loaded.Clear(); s_pending.Clear(); }
	}
}

// Stand-in for the Unity engine's Resources, TextAsset and AssetBundle. Text assets are read from <run>/Data/Resources
// (<path>.txt, .xml, .json or .bytes); missing ones are null. Missing art and prefabs are blank placeholders of the
// requested type (a prefab is a blank GameObject, see Placeholders.cs). No asset bundle can be opened here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_bytes = new byte[0];
		public TextAsset() { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return Networking.DecodeText(m_bytes); } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset { get { return m_asset; } }
	}

	public static class Resources
	{
		static readonly string[] s_textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (!s_loaded.TryGetValue(path, out o) || !o || !Fits(o, systemTypeInstance))
			{
				o = LoadFile(path, systemTypeInstance) ?? Blank(path, systemTypeInstance);
				if ((object)o != null) s_loaded[path] = o;
			}
			GameObject prefab = o as GameObject;
			if (prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
				return prefab.FindComponent(systemTypeInstance) ?? Placeholders.AddOnRequest(prefab, systemTypeInstance);
			return o;
		}
		static bool Fits(Object o, Type type) { return type.IsInstanceOfType(o) || (o is GameObject && typeof(Component).IsAssignableFrom(type)); }

		// A resource is ready on the next frame.
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			r.m_onDone = () => r.m_asset = Load(path, type);
			Engine.CompleteNextFrame(r);
			return r;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> e in new List<KeyValuePair<string, Object>>(s_loaded))
				if (ReferenceEquals(e.Value, assetToUnload)) s_loaded.Remove(e.Key);
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			Engine.CompleteNextFrame(op);
			return op;
		}

		// Every loaded asset and every object (inactive ones too) of that type.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> r = new List<Object>(Engine.FindObjects(type, true));
			foreach (Object o in s_loaded.Values) if (o && type.IsInstanceOfType(o) && !r.Contains(o)) r.Add(o);
			return r.ToArray();
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Array.ConvertAll(FindObjectsOfTypeAll(typeof(T)), o => (T)o); }

		static Object LoadFile(string path, Type type)
		{
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in s_textExtensions)
			{
				string file = Application.dataPath + "/Resources/" + path + ext;
				if (File.Exists(file)) { TextAsset t = new TextAsset(File.ReadAllBytes(file)); t.name = Path.GetFileName(path); return t; }
			}
			return null;
		}

		// A blank stand-in for missing art or a prefab; missing text data stays null.
		static Object Blank(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = new GameObject(name, true);
				prefab.m_placeholder = 0;
				return prefab;
			}
			if (type.IsAbstract) return null;
			Object o;
			if (type == typeof(Material)) o = new Material((Shader)null);
			else if (type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
			else o = (Object)RuntimeHelpers.GetUninitializedObject(type);
			o.name = name;
			return o;
		}

		internal static void Reset() { s_loaded.Clear(); }
	}

	public class AssetBundle : Object
	{
		// No bundle can be opened on this player: loading answers null, as for a missing file.
		public static AssetBundle LoadFromFile(string path) { Debug.LogError("Unable to open archive file: " + path); return null; }
		public static AssetBundle LoadFromMemory(byte[] binary) { Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'."); return null; }
		public Object mainAsset { get { return null; } }
		public Object[] LoadAllAssets() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}

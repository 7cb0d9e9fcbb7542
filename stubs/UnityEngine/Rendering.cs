// Stand-in for the Unity engine's rendering types (Camera, Renderer, Material, Shader, textures, sprites, lines, fonts):
// nothing is drawn; each keeps the state the code sets and reads back; Camera does real projection math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float fieldOfView { get; set; } = 60f;
		const float NearClipPlane = 0.3f;
		public RenderTexture targetTexture { get; set; }

		// The first enabled camera tagged MainCamera, as in Unity.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Object o in Engine.FindObjects(typeof(Camera), false)) if (((Camera)o).enabled) r.Add((Camera)o);
				return r.ToArray();
			}
		}

		float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float HalfHeight(float z) { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z), w = h * pixelWidth / pixelHeight;
			if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / w * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * pixelWidth / pixelHeight;
			Vector3 l = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { Vector3 v = WorldToViewportPoint(position); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}

	public class Shader : Object
	{
		// No shader is compiled here: Find answers a blank shader of that name.
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			renderQueue = source.renderQueue;
			m_colors = new Dictionary<string, Color>(source.m_colors);
			m_floats = new Dictionary<string, float>(source.m_floats);
			m_textures = new Dictionary<string, Texture>(source.m_textures);
			m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
			m_scales = new Dictionary<string, Vector2>(source.m_scales);
		}
		internal override Object CloneAsset() { return new Material(this); }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string name) { Color c; return m_colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { m_colors[name] = value; }
		public void SetFloat(string name, float value) { m_floats[name] = value; }
		Texture GetTexture(string name) { Texture t; return m_textures.TryGetValue(name, out t) ? t : null; }
		public void SetTexture(string name, Texture value) { m_textures[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_offsets[name] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_scales[name] = value; }
		public Vector2 mainTextureScale { get { Vector2 v; return m_scales.TryGetValue("_MainTex", out v) ? v : Vector2.one; } set { m_scales["_MainTex"] = value; } }
		// No shader source is here: a material has the properties that have been set on it.
		public bool HasProperty(string name) { return m_colors.ContainsKey(name) || m_floats.ContainsKey(name) || m_textures.ContainsKey(name); }
	}

	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture { }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { m_width = width; m_height = height; }
		public bool generateMips { get; set; }
		public void Release() { }
	}

	public class Sprite : Object { }

	public class Mesh : Object { }

	public class Font : Object { }

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class Renderer : Component
	{
		Material m_shared;
		bool m_instanced;
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return false; } }
		public string sortingLayerName { get; set; } = "Default";
		// .material hands out this renderer's own copy of the shared material, as Unity does.
		public Material material
		{
			get
			{
				if (m_shared != null && !m_instanced) { m_shared = new Material(m_shared); m_instanced = true; }
				return m_shared;
			}
			set { m_shared = value; m_instanced = true; }
		}
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
		public Material[] sharedMaterials
		{
			get { return m_shared == null ? new Material[0] : new[] { m_shared }; }
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		Color m_startColor = Color.white, m_endColor = Color.white;
		float m_startWidth = 1f, m_endWidth = 1f;
		public void SetColors(Color start, Color end) { m_startColor = start; m_endColor = end; }
		public void SetWidth(float start, float end) { m_startWidth = start; m_endWidth = end; }
		public void SetVertexCount(int count) { Array.Resize(ref m_positions, Mathf.Max(0, count)); }
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
	}
}

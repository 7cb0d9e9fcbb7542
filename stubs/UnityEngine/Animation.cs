// Stand-in for the Unity engine's animation types: AnimationCurve (real keyframe evaluation), the legacy Animation with
// its states (clock-driven time, no poses), and Animator (parameters and a blank state of 1 s per played state name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_keys.Clone(); }
			set { m_keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time)); }
		}

		// Cubic Hermite between the two keys around time (a key made from time and value has flat tangents), clamped to
		// the first and last key outside them.
		public float Evaluate(float time)
		{
			if (m_keys.Length == 0) return 0f;
			if (time <= m_keys[0].time) return m_keys[0].value;
			Keyframe last = m_keys[m_keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (m_keys[i].time < time) i++;
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (-2f * t3 + 3f * t2) * b.value;
		}
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Settable in this stub, unlike Unity, where AnimationClip.length is read-only and comes
		/// from the clip's own curves.
		/// </summary>
		public float length { get; set; }
	}

	// A clip's playing state; its time runs with the game clock while it is enabled.
	public class AnimationState
	{
		float m_time, m_stamp, m_speed = 1f;
		bool m_enabled;
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
		public WrapMode wrapMode { get; set; }
		public float speed { get { return m_speed; } set { m_time = time; m_stamp = Time.s_time; m_speed = value; } }
		public float time
		{
			get { return m_enabled ? m_time + (Time.s_time - m_stamp) * m_speed : m_time; }
			set { m_time = value; m_stamp = Time.s_time; }
		}
		internal bool enabled
		{
			get { return m_enabled; }
			set { m_time = time; m_stamp = Time.s_time; m_enabled = value; }
		}
		// Playing while enabled and, unless it loops, inside the clip.
		internal bool playing
		{
			get
			{
				if (!m_enabled) return false;
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
				float t = time;
				return m_speed >= 0f ? t < length : t > 0f;
			}
		}
	}

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		// A clip this animation lacks: null, as in Unity; on a placeholder object a blank clip (length 0) of that name.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState o in m_states) if (o.name == name) return o;
				if (gameObject == null || gameObject.m_placeholder < 0) return null;
				AnimationState s = new AnimationState(name, new AnimationClip { name = name });
				s.wrapMode = wrapMode;
				m_states.Add(s);
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return m_states.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = Find(name); return s != null && s.playing; }
		AnimationState Find(string name) { return m_states.Find(s => s.name == name); }

		public bool Play() { return clip != null ? Play(clip.name) : false; }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The AnimationState could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			foreach (AnimationState o in m_states) if (o != s) o.enabled = false;
			if (!s.enabled && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) s.time = s.speed >= 0f ? 0f : s.length;
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; } }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Sample applies the current state of every
		/// enabled clip to the object's pose at once.
		/// </summary>
		public void Sample() { }
	}

	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal int m_hash, m_fullHash;
		internal float m_length, m_normalizedTime;
		public int nameHash { get { return m_fullHash; } }
		public float length { get { return m_length; } }
		public float normalizedTime { get { return m_normalizedTime; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_hash || h == m_fullHash; }
	}

	public struct AnimatorClipInfo
	{
		/// <summary>
		/// Always null clip and zero weight in this stub, unlike Unity, which gives the playing
		/// clip and its blend weight. This stub's GetCurrentAnimatorClipInfo returns no entries
		/// anyway.
		/// </summary>
		public AnimationClip clip { get { return null; } }
		public float weight { get { return 0f; } }
	}

	// No controller asset is loaded: each state the code plays is a blank state of 1 s (as Unity's empty state); the
	// parameters are the ones the code has set.
	public class Animator : Behaviour
	{
		const float StateLength = 1f;
		readonly List<AnimatorControllerParameter> m_params = new List<AnimatorControllerParameter>();
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		string m_state = "";
		int m_stateHash;
		float m_startNormalized, m_stamp, m_extra;

		public float speed { get; set; } = 1f;
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorControllerParameter[] parameters { get { return m_params.ToArray(); } }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			if (stateNameHash != 0 && stateNameHash != m_stateHash) { m_stateHash = stateNameHash; if (normalizedTime == float.NegativeInfinity) normalizedTime = 0f; }
			if (normalizedTime != float.NegativeInfinity) { m_startNormalized = normalizedTime; m_stamp = Time.s_time; m_extra = 0f; }
		}
		public void Rebind() { m_stateHash = 0; m_state = ""; m_startNormalized = 0f; m_stamp = Time.s_time; m_extra = 0f; }
		public void Update(float deltaTime) { m_extra += deltaTime * speed; }
		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : null; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_hash = m_stateHash;
			info.m_fullHash = m_state != "" ? StringToHash("Base Layer." + m_state) : m_stateHash;
			info.m_length = StateLength;
			info.m_normalizedTime = m_startNormalized + ((Time.s_time - m_stamp) * speed + m_extra) / StateLength;
			return info;
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }

		void Set(string name, object value)
		{
			if (!m_values.ContainsKey(name)) m_params.Add(new AnimatorControllerParameter { name = name });
			m_values[name] = value;
		}
		T Get<T>(string name) { object v; return m_values.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetInteger(string name, int value) { Set(name, value); }
		public void SetFloat(string name, float value) { Set(name, value); }
		public void SetTrigger(string name) { Set(name, true); }
		public void ResetTrigger(string name) { Set(name, false); }

		// Unity's state and parameter hash: CRC-32 of the name.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}
	}
}

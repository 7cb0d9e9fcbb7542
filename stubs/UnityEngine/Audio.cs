// Stand-in for the Unity engine's audio types: no sound is made; a source "plays" for its clip's length (or loops).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float m_start = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying
		{
			get { return m_start >= 0f && clip != null && (loop || Time.s_unscaledTime - m_start < clip.length); }
		}
		public void Play() { m_start = clip != null ? Time.s_unscaledTime : -1f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_start = -1f; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}

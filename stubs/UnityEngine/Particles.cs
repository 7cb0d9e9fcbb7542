// Stand-in for the Unity engine's ParticleSystem: no particles; it keeps whether it plays.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool loop { get; set; } = true;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_playing = true; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_playing = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }
		// Simulate leaves the system paused at that time, as Unity does: not playing.
		public void Simulate(float t) { Simulate(t, true); }
		public void Simulate(float t, bool withChildren) { m_playing = false; if (withChildren) ForChildren(p => p.Simulate(t, false)); }
		void ForChildren(System.Action<ParticleSystem> a)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
		}
	}
}

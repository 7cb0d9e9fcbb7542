// Stand-in for the Unity engine's ParticleSystem: no particles; it keeps whether it plays and its simulated time.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_playing, m_paused;
		public float time { get; set; }
		public bool loop { get; set; } = true;
		public bool isPlaying { get { return m_playing && !m_paused; } }
		public bool isPaused { get { return m_paused; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_playing = true; m_paused = false; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { if (m_playing) m_paused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_playing = false; m_paused = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { time = 0f; if (withChildren) ForChildren(p => p.Clear(false)); }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			time = restart ? t : time + t;
			m_playing = true; m_paused = true;
			if (withChildren) ForChildren(p => p.Simulate(t, false, restart));
		}
		void ForChildren(System.Action<ParticleSystem> a)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
		}
	}
}

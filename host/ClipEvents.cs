using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The animation events of a scene object's clips (scene data, not code): the stand-in
	/// Animator plays no clips, so each event is sent by name when its clip would reach it, as
	/// Unity sends an animation event to the components of the animator's object.
	/// A clip starts when the object is enabled (its default state) or when an Animator bool
	/// parameter turns true.
	/// </summary>
	public class ClipEvents : MonoBehaviour
	{
		private class ClipEvent
		{
			public string startBool;   // null: the default state, started on enable
			public float at;
			public string function;
			public float startedAt = -1f;
			public bool sent;
		}

		private readonly List<ClipEvent> m_events = new List<ClipEvent>();
		private Animator m_animator;

		/// <summary>An event of the default state's clip, at seconds after the object is enabled.</summary>
		public ClipEvents OnDefault(float at, string function)
		{
			m_events.Add(new ClipEvent { at = at, function = function });
			return this;
		}

		/// <summary>An event of the clip that the Animator bool parameter starts.</summary>
		public ClipEvents OnBool(string parameter, float at, string function)
		{
			m_events.Add(new ClipEvent { startBool = parameter, at = at, function = function });
			return this;
		}

		private void OnEnable()
		{
			m_animator = GetComponent<Animator>();
			foreach (ClipEvent e in m_events)
				if (e.startBool == null && !e.sent)
					e.startedAt = Time.time;
		}

		private void Update()
		{
			foreach (ClipEvent e in m_events)
			{
				if (e.sent)
					continue;
				if (e.startedAt < 0f && e.startBool != null && m_animator != null && m_animator.GetBool(e.startBool))
					e.startedAt = Time.time;
				if (e.startedAt >= 0f && Time.time - e.startedAt >= e.at)
				{
					e.sent = true;
					SendMessage(e.function, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

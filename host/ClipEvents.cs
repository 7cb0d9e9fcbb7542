using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The animation events of a scene object's clips (scene data, not code): the stand-in
	/// Animator plays no clips, so each event is sent by name when its clip would reach it, as
	/// Unity sends an animation event to the components of the animator's object.
	/// A clip starts when the object is enabled (its default state), when an Animator bool
	/// parameter turns true, when a trigger is set, when Animator.Play starts its state, or when
	/// a legacy Animation's Play starts the clip (a blank clip is given its length here).
	/// </summary>
	public class ClipEvents : MonoBehaviour
	{
		[System.Serializable]
		private class ClipEvent
		{
			public string startBool;   // an Animator bool whose turning true starts the clip
			public string trigger;     // an Animator trigger that starts the clip (its transition takes it)
			public string state;       // the state whose Animator.Play starts the clip
			public string clip;        // the legacy Animation clip that Animation.Play starts
			public float length;       // that clip's length
			public float at;
			public string function;
			public string stringParameter;   // the event's parameter, by its type (none, string or float)
			public float floatParameter;
			public System.TypeCode parameter;
			public float startedAt = -1f;
			public bool on;            // the start as last seen: the clip starts again when it turns true again
		}

		// Serialized, as clip data is: a prefab's clones have its events.
		[SerializeField]
		private List<ClipEvent> m_events = new List<ClipEvent>();
		private Animator m_animator;

		/// <summary>An event of the default state's clip, at seconds after the object is enabled.</summary>
		public ClipEvents OnDefault(float at, string function)
		{
			m_events.Add(new ClipEvent { at = at, function = function });
			return this;
		}

		/// <summary>An event of the default state's clip with a string parameter.</summary>
		public ClipEvents OnDefault(float at, string function, string parameter)
		{
			m_events.Add(new ClipEvent { at = at, function = function, stringParameter = parameter, parameter = System.TypeCode.String });
			return this;
		}

		/// <summary>An event of the default state's clip with a float parameter.</summary>
		public ClipEvents OnDefault(float at, string function, float parameter)
		{
			m_events.Add(new ClipEvent { at = at, function = function, floatParameter = parameter, parameter = System.TypeCode.Single });
			return this;
		}

		/// <summary>An event of the clip that the Animator bool parameter starts.</summary>
		public ClipEvents OnBool(string parameter, float at, string function)
		{
			m_events.Add(new ClipEvent { startBool = parameter, at = at, function = function });
			return this;
		}

		/// <summary>An event of the clip that the Animator trigger starts.</summary>
		public ClipEvents OnTrigger(string trigger, float at, string function)
		{
			m_events.Add(new ClipEvent { trigger = trigger, at = at, function = function });
			return this;
		}

		/// <summary>An event of the clip of the state that Animator.Play starts.</summary>
		public ClipEvents OnState(string state, float at, string function)
		{
			m_events.Add(new ClipEvent { state = state, at = at, function = function });
			return this;
		}

		/// <summary>An event of the legacy Animation's clip (of its length in seconds) that Animation.Play starts.</summary>
		public ClipEvents OnClip(string clip, float length, float at, string function)
		{
			m_events.Add(new ClipEvent { clip = clip, length = length, at = at, function = function });
			return this;
		}

		private void OnEnable()
		{
			m_animator = GetComponent<Animator>();
			foreach (ClipEvent e in m_events)
				if (e.clip != null)
					GetComponent<Animation>()[e.clip].clip.length = e.length;
				else if (e.startBool == null && e.trigger == null && e.state == null)
					e.startedAt = Time.time;
		}

		private void Update()
		{
			foreach (ClipEvent e in m_events)
			{
				if (e.clip != null || m_animator != null && (e.startBool != null || e.state != null))
				{
					bool on = e.clip != null ? GetComponent<Animation>().IsPlaying(e.clip) : e.startBool != null ? m_animator.GetBool(e.startBool) : m_animator.GetCurrentAnimatorStateInfo(0).IsName(e.state);
					if (on && !e.on)
						e.startedAt = Time.time;
					e.on = on;
				}
				else if (m_animator != null && e.trigger != null && m_animator.GetBool(e.trigger))
				{
					m_animator.ResetTrigger(e.trigger);
					e.startedAt = Time.time;
				}
				if (e.startedAt >= 0f && Time.time - e.startedAt >= e.at)
				{
					e.startedAt = -1f;
					if (e.parameter == System.TypeCode.String)
						SendMessage(e.function, e.stringParameter, SendMessageOptions.DontRequireReceiver);
					else if (e.parameter == System.TypeCode.Single)
						SendMessage(e.function, e.floatParameter, SendMessageOptions.DontRequireReceiver);
					else
						SendMessage(e.function, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

// Stand-in for the Unity engine's coroutine handle and yield instructions (WaitForSeconds, WaitUntil, AsyncOperation...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;            // what the top routine yielded
		internal float m_resumeAt;         // for WaitForSeconds
		internal int m_yieldFrame;         // frame of the last yield
		internal bool m_done;
		internal bool m_running;
		internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A yield that is itself an enumerator: the coroutine waits while keepWaiting is true (checked once a frame).
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_waitUntil = -1f;
		readonly float m_waitTime;
		public WaitForSecondsRealtime(float time) { m_waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_waitUntil < 0f) m_waitUntil = Time.realtimeSinceStartup + m_waitTime;
				bool wait = Time.realtimeSinceStartup < m_waitUntil;
				if (!wait) m_waitUntil = -1f;
				return wait;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;
		public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
		public override bool keepWaiting { get { return m_predicate(); } }
	}

	// A piece of work that ends on a later frame (a scene load, a resource load): isDone, progress.
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		internal float m_progress;
		internal Action m_onDone;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : m_progress; } }
		internal void Finish()
		{
			if (m_done) return;
			if (m_onDone != null) m_onDone();
			m_progress = 1f;
			m_done = true;
		}
	}
}

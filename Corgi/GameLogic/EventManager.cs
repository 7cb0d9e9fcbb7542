/*
 * Dispatches combat events to two sets of listeners: delegates registered per event type, and
 * child ICorgiEvent objects that receive every event. OnEvent calls all of them and reports
 * whether any returned true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	[System.Serializable]
	public class EventManager
	{
		public delegate bool OnEventDelegate(IEventParam eventParam, CombatLogNode logNode);

		/// <summary>
		/// Not serialized, so it is null after deserialization. Register and OnEvent recreate it
		/// empty, and delegates must then be registered again.
		/// </summary>
		[System.NonSerialized]
		private Dictionary<CombatEventType, List<OnEventDelegate>> _eventMap = new Dictionary<CombatEventType, List<OnEventDelegate>>();

		private List<ICorgiEvent> _eventList = new List<ICorgiEvent>();

		public EventManager()
		{
		}
				
		/// <summary>
		/// Duplicate registrations are kept, and each one is called.
		/// </summary>
		public void Register(CombatEventType eventType, OnEventDelegate callback)
		{
			if (_eventMap == null)
				_eventMap = new Dictionary<CombatEventType, List<OnEventDelegate>>();
			if (!_eventMap.ContainsKey(eventType))
				_eventMap[eventType] = new List<OnEventDelegate>();
			_eventMap[eventType].Add(callback);
		}

		public void RegisterChild(ICorgiEvent eventInst)
		{
			if (eventInst == null)
			{
				DebugUtils.Assert(false);
				return;
			}
			// A child already in the list is not added twice.
			if (_eventList.Contains(eventInst))
				return;
			_eventList.Add(eventInst);
		}

		public void UnRegisterChild(ICorgiEvent eventInst)
		{
			_eventList.Remove(eventInst);
		}

		public void ClearChild()
		{
			_eventList.Clear();
		}

		public bool OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
		{
			if (_eventMap == null)
				_eventMap = new Dictionary<CombatEventType, List<OnEventDelegate>>();

			bool bPerform = false;

			if (_eventMap.ContainsKey(eventType))
			{
				// The delegate list is enumerated directly, so a callback must not register for
				// the event type being dispatched.
				foreach (OnEventDelegate eventDelegate in _eventMap[eventType])
				{
					// Every listener runs; a true result does not stop the rest.
					if (eventDelegate(eventParam, logNode))
						bPerform = true;
				}
			}

			// Children run from a copy, so one may register or unregister during dispatch; the
			// change applies from the next event.
			List<ICorgiEvent> checkList = new List<ICorgiEvent>();
			checkList.AddRange(_eventList);

			foreach (ICorgiEvent eventInst in checkList)
			{
				if (eventInst.OnEvent(eventType, eventParam, logNode))
					bPerform = true;
			}

			return bPerform;
		}

		public void OnDestroy()
		{
			if (_eventMap != null) _eventMap.Clear();
			_eventList.Clear();
		}
	}
}

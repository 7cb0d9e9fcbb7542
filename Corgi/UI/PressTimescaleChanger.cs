/*
 * Speeds the game to four times while the object is pressed and restores normal speed on release,
 * enable and disable.
 */
using UnityEngine;
using Corgi;

namespace Corgi.UI
{
	public class PressTimescaleChanger : MonoBehaviour
	{
		private BoxCollider box;
		private UIEventTrigger trigger;

		void Awake()
		{
			box = gameObject.GetComponent<BoxCollider>();
			if(box == null)
			{
				box = gameObject.AddComponent<BoxCollider>();
				// A 720 by 1280 trigger box is added only when none exists.
				box.size = new Vector3(720f, 1280f, 0f);
				box.isTrigger = true;
			}
			
			trigger = gameObject.GetComponent<UIEventTrigger>();
			// An existing UIEventTrigger is used as is; the press handlers are added only to a
			// newly created one.
			if(trigger == null)
			{
				trigger = gameObject.AddComponent<UIEventTrigger>();
				trigger.onPress.Add(new EventDelegate( OnPressChangeTimescale));
				trigger.onRelease.Add(new EventDelegate(OnReleaseTimescale));
			}
		}

		void OnEnable()
		{
			GamePhaseManager.Instance.TimeScale = 1f;
		}

		void OnDisable()
		{
			GamePhaseManager.Instance.TimeScale = 1f;
		}

		void OnPressChangeTimescale()
		{
			GamePhaseManager.Instance.TimeScale = 4f; 
		}

		void OnReleaseTimescale()
		{
			GamePhaseManager.Instance.TimeScale = 1f; 
		}
	}
}

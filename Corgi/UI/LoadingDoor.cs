/*
 * Loading door whose open and closed callbacks are static and shared by all instances. CloseDoor
 * shows the global cover and activates the animator object. OnNtyCloseDoor, reached through
 * messages sent upward by the DoorEventListener added in Awake, marks the door closed and fires
 * the closed callbacks. OpenDoor works only while the door is closed and fires the open trigger.
 * OnNtyOpenDoor hides the cover and the animator object, then fires the opened callbacks. IsMoving
 * stays true from each request until its notification arrives.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Corgi.UI
{
	public class LoadingDoor : PanelBase
	{
		public delegate void OnNotifyDelegate();
		/// <summary>
		/// These are static, so a subscription outlives any single door and reaches every instance;
		/// firing the callbacks does not clear them.
		/// </summary>
		static OnNotifyDelegate s_onClosedCallback;
		static OnNotifyDelegate s_onOpenedCallback;
		static public event OnNotifyDelegate OnClosedCallback
		{
			add { s_onClosedCallback = (OnNotifyDelegate)System.Delegate.Combine(s_onClosedCallback, value); }
			remove { s_onClosedCallback = (OnNotifyDelegate)System.Delegate.Remove(s_onClosedCallback, value); }
		}
		static public event OnNotifyDelegate OnOpenedCallback
		{
			add { s_onOpenedCallback = (OnNotifyDelegate)System.Delegate.Combine(s_onOpenedCallback, value); }
			remove { s_onOpenedCallback = (OnNotifyDelegate)System.Delegate.Remove(s_onOpenedCallback, value); }
		}


		[SerializeField]
		Animator m_Animator;

		[SerializeField]
		private List<GameObject> _dragonHeadList = new List<GameObject>();

		bool m_isClose;
		public bool IsClose
		{
			get { return m_isClose; }
		}

		public bool m_isMoving = false;
		public bool IsMoving
		{
			get { return m_isMoving; }
		}

		void Awake()
		{
			// Attaches the listener that relays the animation's finish calls back to this
			// component as OnNty messages.
			m_Animator.gameObject.AddComponent<DoorEventListener>();
			m_Animator.gameObject.SetActive(false);
			this.SetDragonHead();
		}

		public void OpenDoor()
		{
			if (m_isClose == false) return;
			m_Animator.SetTrigger("open");
			m_isMoving = true;
			SoundHelper.PlayUISound("sound_ui_door_openclose");
		}

		public void CloseDoor()
		{
			m_isMoving = true;
			this.SetDragonHead();
			GlobalUI.instance.uiGlobalCover.Open();
			m_Animator.gameObject.SetActive(true);
		}


		void SetDragonHead()
		{
			if (OptionManager.Instance.EnterSeason2 == true)
				this.SetDragonHeadWithIndex(1);
			else
				this.SetDragonHeadWithIndex(0);
		}

		public void SetDragonHeadWithIndex(int index)
		{
			if (_dragonHeadList == null)
				return;

			if (index >= _dragonHeadList.Count)
				index = 0;

			for (int i = 0; i < _dragonHeadList.Count; i++)
			{
				GameObject dragonHeadObj = _dragonHeadList[i];
				if (dragonHeadObj != null)
					dragonHeadObj.SetActive(i == index ? true : false);
			}
		}

		public void OnNtyCloseDoor()
		{
			// Duplicate close notifications are dropped. The callbacks run before m_isClose is
			// set, so a callback that reads IsClose still sees false.
			if (m_isClose) return;

			if (s_onClosedCallback != null)
				s_onClosedCallback();

			m_isClose = true;

			SoundHelper.PlayUISound("sound_ui_door_openclose");

			m_isMoving = false;
		}

		public void OnNtyOpenDoor()
		{
			// Open notifications that arrive while the door is already open are ignored.
			if (m_isClose == false) return;
			GlobalUI.instance.uiGlobalCover.Close();
			m_Animator.gameObject.SetActive(false);

			if (s_onOpenedCallback != null)
				s_onOpenedCallback();

			m_isClose = false;
			m_isMoving = false;
		}
	}
}

/*
 * Door overlay driven by an Animator. CloseDoor activates the object and plays the close clip with
 * a sound, while OpenDoor fires the open trigger. The OnFinished methods clear the matching busy
 * flag and invoke OnCloseDoor or OnOpenDoor, and after opening the object hides itself again.
 * Which dragon head is shown follows the season option.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class GNBDoor : UIWidgetRegister
	{
		public delegate void OnAnimationEvent();
		public OnAnimationEvent OnCloseDoor;
		public OnAnimationEvent OnOpenDoor;

		private Animator _animator;

		[SerializeField]
		private List<GameObject> _dragonHeadList = new List<GameObject>();

		private bool _isOpenning = false;
		public bool IsOpenning { get { return _isOpenning; } }
		private bool _isClosing = false;
		public bool IsClosing { get { return _isClosing; } }

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GNBDoor;
			base.Awake();

			_animator = GetComponent<Animator>();
			this.SetDragonHead();
			// Starts hidden; CloseDoor or OpenDoor activates it before animating.
			this.gameObject.SetActive(false);
		}

		public void CloseDoor()
		{
			_isClosing = true;
			this.SetDragonHead();
			this.gameObject.SetActive(true);
			_animator.Play("ui_dooropening_close");
			SoundHelper.PlayUISound("sound_ui_door_openclose");
		}

		public void OpenDoor()
		{
			_isOpenning = true;
			this.gameObject.SetActive(true);
			_animator.SetTrigger("open");
		}

		public void OnFinishedCloseDoor()
		{
			_isClosing = false;
			// The animator switches to the idle state before listeners are notified.
			_animator.Play("ui_dooropening_idle");
			if (OnCloseDoor != null)
				OnCloseDoor();
		}

		public void OnFinishedOpenDoor()
		{
			_isOpenning = false;
			this.gameObject.SetActive(false);
			if (OnOpenDoor != null)
				OnOpenDoor();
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

			// An index past the end falls back to 0, so index 1 on a one-element list shows
			// element 0. A negative index matches no element and hides every head. Null entries
			// are skipped.
			if (index >= _dragonHeadList.Count)
				index = 0;

			for (int i = 0; i < _dragonHeadList.Count; i++)
			{
				GameObject dragonHeadObj = _dragonHeadList[i];
				if (dragonHeadObj != null)
					dragonHeadObj.SetActive(i == index ? true : false);
			}
		}
	}
}

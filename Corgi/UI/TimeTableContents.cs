/*
 * Shows one timetable cell. Set caches a subject and shows its title and pin. A click toggles the
 * subject's pin flag, then shows the pin and registers or removes a push notification to match
 * IsReserved.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class TimeTableContents : MonoBehaviour 
	{
		public UILabel SubjectLabel;
		public GameObject PinObject;

		private TimeTableSubject _cachedSubject;

		private void OnDestroy()
		{
	
			_cachedSubject = null;
		}


		public void OnClickSubect()
		{
			if(_cachedSubject == null)
				return;

			// The flag is flipped first, so the icon and push calls below read IsReserved after
			// the flip.
			_cachedSubject.isPinCheck = !_cachedSubject.isPinCheck;

			if(PinObject != null)
			{
				PinObject.SetActive(_cachedSubject.IsReserved);
			}

			if(_cachedSubject.IsReserved == true)
			{
				if(OptionManager.Instance.OptionValues.alimGame == true)
					CorgiHiveHelper.Instance.RegisterPushTimeTable(_cachedSubject);
			}
			else
			{
				// Only registration checks the game-alarm option; removal runs whatever the option
				// is.
				CorgiHiveHelper.Instance.UnRegisterPushTimeTable(_cachedSubject);
			}

		}

		public void Set(TimeTableSubject subject)
		{
			// The subject is cached before the null check, so a null subject makes later clicks
			// return at once.
			_cachedSubject = subject;

			if(subject == null)
				return;

			if(SubjectLabel !=  null)
			{
				SubjectLabel.text = subject.SubjectTitle;
			}

			if(PinObject != null && _cachedSubject != null)
			{
				PinObject.SetActive(_cachedSubject.IsReserved);
			}

		}

		public void Reset()
		{
			if(SubjectLabel !=  null)
			{
				SubjectLabel.text = string.Empty;
			}

			if(PinObject != null)
			{
				PinObject.SetActive(false);
			}
		}
	}
}

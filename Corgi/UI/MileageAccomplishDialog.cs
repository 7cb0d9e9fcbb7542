/*
 * Shows a completed achievement's reward item with a background effect and a sound. The effect
 * object is hidden in Awake and Close and shown in Open, so it is visible only while the dialog is
 * open.
 */
using UnityEngine;

namespace Corgi.UI {
	public class MileageAccomplishDialog : DialogBase {
		//----------------------------------------------------------------
		// inspector variables
		//----------------------------------------------------------------
		public AttendanceRewardSlot rewardSlot;
		public UILabel labelAchievementName;
		public UILabel labelAchievementDesc;
		public GameObject buttonLinkAchievement;
		public GameObject buttonNextAchievement;
		public GameObject fxBackground;

		//----------------------------------------------------------------
		// overridden functions
		//----------------------------------------------------------------
		// change widget type
		protected override void Awake() {
			CorgiWidgetType = UIWidgetType.MileageAccomplishDialog;
			base.Awake();

			if (fxBackground != null) {
				fxBackground.SetActive(false);
			}
		}
		
		// open, close
		public override void Open() {	
			base.Open();

			if (fxBackground != null) {
				fxBackground.SetActive(true);
			}

			SoundHelper.PlayUISound("sound_ui_achievement_complete");
		}

		public override void Close() {	
			base.Close();

			if (fxBackground != null) {
				fxBackground.SetActive(false);
			}
		}

		//----------------------------------------------------------------
		// public functions
		//----------------------------------------------------------------
		// set reward item
		public void SetItem(long ItemCode) {
			if (null != rewardSlot) {
				// The reward is shown with a count of 1, and "gacha" is passed as given to the
				// slot.
				rewardSlot.SetMailRewardItem("gacha", ItemCode, 1);
			}
		}

		//----------------------------------------------------------------
		// button callbacks 
		//----------------------------------------------------------------
		// 확인 button callback
		public void OnClickOkButton() {
			// Closing also hides the background effect through the Close override.
			Close();
		}
	}
}

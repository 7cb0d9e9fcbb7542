/*
 * Fills one row of the achievement list from an AchievementState and its spec step, and sends the
 * claim-reward request when the row's button is clicked. Set caches the state, id and completed
 * flag that the click handler later checks, so Set must run before the button is usable. A
 * successful reply refreshes the player's achievement data and the owner popup, shows a
 * confirmation dialog, may hide new-tag icons and may unlock a Google Play Games achievement. A
 * flag blocks a second request while one is in flight.
 */
using UnityEngine;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class AchievementScrollItem : MonoBehaviour
	{
		public UILabel labelTitle;
		public UILabel labelComment;
		public UILabel labelAccomplish;
		public UISprite spriteAchievementFlag;
		public UISprite spriteAchievementType;
		public UIButton buttonReward;
		public AchievementRewardSlot rewardSlot;
		public UISprite spriteProcessGauge;
		public UILabel labelProcessDesc;
		public GameObject CoverSprite;

		/// <summary>
		/// Popup that holds this row; the reward callback refreshes its list and the dialog handler
		/// calls back into it.
		/// </summary>
		[HideInInspector] public AchievementPopupManager owner = null;

		string achievementId = null;
		bool achievementCompleted = false;
		AchievementState cachedAchievementState;
		/// <summary>
		/// True from sending the reward request until its callback runs, so repeated clicks send
		/// only one request.
		/// </summary>
		bool sendAchievementRewardRequest = false;

		/// <summary>
		/// The three cached fields are stored before the spec lookups, so if either lookup fails
		/// the labels keep their old content but the click handler still sees the new state.
		/// </summary>
		public void Set(AchievementState achievementState, bool isCompleted)
		{
			achievementId = achievementState.AchievementId;
			achievementCompleted = isCompleted;
			cachedAchievementState = achievementState;
			SpecAchievementInfo achievement = CorgiLogicHelper.GetSpecAchievementInfo(achievementState.AchievementCode);
			if(achievement == null)
				return;

			SpecAchievementStepInfo achievementStep = CorgiLogicHelper.GetSpecAchievementStepInfo(achievementState.AchievementStepCode);
			if(achievementStep == null)
				return;

			labelTitle.text = achievementStep.subject;
			labelComment.text = achievementStep.desc;

			// The target comes from the step's type, while the current value comes from the
			// achievement's type further down.
			long achievementMaxValue = 0L;
			long achievementCurrentValue = 0L;

			if(achievementStep.achievementType == "dungeonClear")
			{
				achievementMaxValue = 1L;
			}
			else
			{
				achievementMaxValue = achievementStep.conditionValue;
			}

			// Types level, additionalLevel, dungeonClear, characterScore and vipGrade read Value;
			// every other type, listed or not, reads StackValue.
			if(achievement.achievementType == "goldStack")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "level")
				achievementCurrentValue = cachedAchievementState.Value;
			else if(achievement.achievementType == "additionalLevel")
				achievementCurrentValue = cachedAchievementState.Value;
			else if(achievement.achievementType == "dungeonClear")
				achievementCurrentValue = cachedAchievementState.Value;
			else if(achievement.achievementType == "characterScore")
				achievementCurrentValue = cachedAchievementState.Value;
			else if(achievement.achievementType == "equipGrade")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "skillLevel")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "skillEnhance")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "equipEnhanceStack")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "equipEnhanceLevel")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "connectionStack")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "scrollMastery")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "newInscribeCount")
				achievementCurrentValue = cachedAchievementState.StackValue;
			else if(achievement.achievementType == "vipGrade")
				achievementCurrentValue = cachedAchievementState.Value;
			else
				achievementCurrentValue = cachedAchievementState.StackValue;

			// A state with no id has no progress yet and shows an empty gauge against the target.
			if(achievementState.AchievementId != null)
			{
				labelAccomplish.enabled = false;
				spriteAchievementFlag.spriteName = "flagAchienements_normal";
				CoverSprite.SetActive(true);

				// Accomplished or rewarded rows clamp progress to the target: with target 10 the
				// text becomes "10/10" and the gauge is full, whatever the stored value is.
				if(achievementState.Accomplished || achievementState.Rewarded)
				{
					achievementCurrentValue = achievementMaxValue;
					labelAccomplish.enabled = true;
					spriteAchievementFlag.spriteName = "flagAchienements_complete";
					CoverSprite.SetActive(false);
				}

				// Example: current 3 and max 10 give a fill of 0.3 and the text "3/10".
				float processingRate = (float)achievementCurrentValue / (float)achievementMaxValue;
				spriteProcessGauge.fillAmount = processingRate;
				labelProcessDesc.text = CorgiString.Format("{0}/{1}", achievementCurrentValue, achievementMaxValue);
			}
			else
			{
				labelAccomplish.enabled = false;
				spriteAchievementFlag.spriteName = "flagAchienements_normal";
				CoverSprite.SetActive(true);				
				spriteProcessGauge.fillAmount = 0.0f;
				labelProcessDesc.text = CorgiString.Format("0/{0}", achievementMaxValue);
			}

			spriteAchievementType.spriteName = achievement.icon;

			// A completed row shows the "complete" reward icon instead of the step's reward.
			if(isCompleted == true)
			{
				rewardSlot.SetRewardIcon("complete", 0, 0);
			}
			else
			{
				rewardSlot.SetRewardIcon(achievementStep.rewardType, achievementStep.rewardValue, achievementStep.rewardStack);
			}
		}

		public void OnClickAchievementRewardButton()
		{
			// Clicks do nothing for completed rows, while a request is pending, once rewarded, or
			// before the achievement is accomplished.
			if(achievementCompleted)	return;
			if(sendAchievementRewardRequest) return;
			if(cachedAchievementState.Rewarded) return;
			if(!cachedAchievementState.Accomplished) return;

			sendAchievementRewardRequest = true;
			Singleton<CorgiClient>.Instance.Request(new UserGetAchievementReward(achievementId, OnAchievementRewardCallback));

		}

		void OnAchievementRewardCallback(CorgiRequest req)
		{
			// The pending flag is cleared before the IsOk check, so a failed request lets the
			// player click again.
			sendAchievementRewardRequest = false;
			if(req.IsOk == false) return;

			UserGetAchievementReward request = req as UserGetAchievementReward;

			Singleton<Player>.Instance.Achievement.CheckDeleteAccomplishAchievement(request.AchievementId);

			SoundHelper.PlayUISound("sound_ui_get_item");
			string dialogString = CorgiString.Format(GameDataString.GetString("DialogTextAchievementRewardGet"));
			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if(dialog != null)
			{
				dialog.ShowDialog(dialogString, DialogType.OKOnly, OnAchievementRewardDialogHandler);
			}

            // Refreshing the owner's list may rebuild this row; the PGS step below reads the
            // cached state, not the rebuilt row.
            if (owner != null)
                owner.UpdateAchievementList();

			// New Tag Icon
			if(Singleton<Player>.Instance.Achievement.GetNextAchievementCount() == 0)
			{
				Singleton<NewTagIconManager>.Instance.HideNew(NewTagIconType.ComboMenu);
				Singleton<NewTagIconManager>.Instance.HideNew(NewTagIconType.IntroduceMenu);
			}

			// PGS 성과 달성
			if(Singleton<CorgiUserInfo>.Instance.isPgsLogined == true)
			{
				Debug.Log("cachedAchievementState.AchievementStepCode : " + cachedAchievementState.AchievementStepCode.ToString());
				SpecAchievementStepInfo specAchievementStep = CorgiLogicHelper.GetSpecAchievementStepInfo(cachedAchievementState.AchievementStepCode);
				if(specAchievementStep == null)
				{
					Debug.Log("specAchievementStep == null : " + cachedAchievementState.AchievementStepCode.ToString());
					// This return only ends the PGS part, since it is the last block of the
					// callback.
					return;
				}
				Debug.Log("PGS Achievement : " + specAchievementStep.PGS_achievementID);
				if(specAchievementStep.PGS_achievementID != null && specAchievementStep.PGS_achievementID.Length > 0)
				{
					string achievementID = specAchievementStep.PGS_achievementID;
					Debug.Log("unlock PGS Achievement : " + achievementID);
					Singleton<GooglePlayManager>.Instance.setGooglePlayServiceSubmit(GooglePlayManager.BOARD_TYPE_ACHIEVEMENT, achievementID, -1);
				}
			}

        }

		/// <summary>
		/// Any dialog answer sends the owner back to its achievement tab.
		/// </summary>
		public void OnAchievementRewardDialogHandler(DialogAnswerType answer)
		{
			owner.OnClickAchievementTabButton();
		}

	}
}

/*
 * Renders one guild personal mission row: title, description, step count, condition progress,
 * rewards and a reward button. SetMissionInfo must run first, because it loads the step codes that
 * CheckProgress and RewardCheck index into; it shows step 1 with zero progress and the button
 * disabled. CheckProgress refreshes the progress text for the current step. RewardCheck decides
 * whether the button is enabled for the first accomplished but unrewarded step. Pressing the
 * button sends a reward request, and its success callback reruns RewardCheck with the updated
 * missions.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class UserMissionPrefab : MonoBehaviour
    {
        public GuildMissionDialog Owner;
        public GuildMissionNavi missionNavi;
        public UILabel MissionTitle;
        public UILabel MissionCount;
        public UILabel MissionDesc;
        public UILabel MissionValue;        
        public UILabel MissionStepText;

		public UILabel MissionGoldReward;
		public UILabel MissionGEXPReward;
		public UILabel MissionContributeReward;
		
        public UIButton RewardGetButton;
        public UILabel RewardGetLabel;
        public UILabel RewardGetNum;        
		public GameObject CoverObj;

		/// <summary>
		/// Titles longer than 18 characters go through CorgiString.Truncate with a limit of 18;
		/// shorter ones are shown as given.
		/// </summary>
		private string missionTitle{ set{ if (value.Length > 18 )MissionTitle.text = CorgiString.Truncate(value,18); else MissionTitle.text = value; } }
		/// <summary>
		/// Step codes in step order; a 1-based step number n maps to index n - 1.
		/// </summary>
		private long[] missionStepCodes;
		private long _tempMissionCode;
        private GuildMissions _tempGuildMissions;
        /// <summary>
        /// Set once a step is chosen for the reward state. While it is true, RewardCheck skips its
        /// step loop, and only a successful reward callback clears it.
        /// </summary>
        private bool rewardCheck = false;
        private long rewardIndex;
        /// <summary>
        /// Set once the whole mission is complete; from then on RewardCheck stops after drawing the
        /// finished state.
        /// </summary>
        private bool IsComplete = false;
        /// <summary>
        /// The accomplished, unrewarded step found by RewardCheck; its id is what
        /// OnClickRewardButton sends.
        /// </summary>
        private GuildPersonalMissionInfo _tempMissionInfo;


		public void SetMissionInfo(long missionCode,GuildMissions guildMissions)
		{
			_tempMissionCode = missionCode;
			_tempGuildMissions = guildMissions;
			// The step codes are kept for later calls, and the navigator is sized to their count.
			missionStepCodes = GuildManager.Instance.GetGuildPersonalMissionStepCodes(missionCode);
			missionNavi.Init((int)missionStepCodes.Length);
            int index = 0;
            // The first step's spec. If it is missing, the navigator is already initialised but no
            // text is set.
            SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[index]);
            if (spec == null)
            {
                return;
            }                

            missionTitle = spec.name;
		
			MissionDesc.text = CorgiString.Format(spec.desc,spec.conditionValue);
			
			// With 4 step codes this shows (1/4).
			MissionCount.text = CorgiString.Format ("({0}/{1})", index + 1, missionStepCodes.Length);
			
			// Progress starts at zero, for example (0/10) for a condition value of 10.
			string conditionString = CorgiString.Format ("({0}/{1})", 0, spec.conditionValue);            
			MissionValue.text = conditionString;
			
			RewardSet (spec);

			string rewardString = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "labelString_scene0_main_66");
			RewardGetLabel.text = rewardString;
		
			RewardGetButton.isEnabled = false; //기본은 false
			// The count stays light red while no reward is claimable; RewardCheck switches it to
			// green.
			RewardGetNum.text = CorgiString.Format ("{0}({1}/{2})",CorgiColor.BBC_COLOR_LIGHT_RED, index + 1, missionStepCodes.Length);


			rewardString = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "guildMissionContinue");
			MissionStepText.text = CorgiString.Format (rewardString, 1);

			CoverObj.SetActive (false);
		}

		/// <summary>
		/// Each reward label is written only when its amount is positive, so a label keeps its
		/// earlier text when the new step has no reward of that kind.
		/// </summary>
		private void RewardSet(SpecGuildPersonalMissionStepInfo stepInfo)
		{
			string resultString = string.Empty;

			if (stepInfo.rewardGold > 0)
			{
				resultString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem,"gameGold");
				MissionGoldReward.text = CorgiString.Format("{0} {1}", stepInfo.rewardGold.ToString(), resultString);

			}			

			if (stepInfo.rewardGuildExp > 0)
			{
				resultString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem,"guildLvExp");
				MissionGEXPReward.text = CorgiString.Format("{0}{1}.{2}", CorgiColor.BBC_COLOR_LIGHT_GREEN, resultString, stepInfo.rewardGuildExp.ToString());

			}
			if (stepInfo.rewardContributePoint > 0)
			{
				resultString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem,"guildContributeExp");
				MissionContributeReward.text = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_YELLOW,resultString, stepInfo.rewardContributePoint.ToString());

			}
		}
		
		/// <summary>
		/// Needs SetMissionInfo to have filled the step codes first. A complete mission draws the
		/// last step as finished and covers the row; otherwise the current step's spec and capped
		/// progress are shown.
		/// </summary>
		public void CheckProgress(long missionCode,GuildMissions guildMissions)
		{
            //모두 완료했을 경우
            if (guildMissions.IsCompleteGuildPersonalMission(missionCode))
            {
                CoverObj.SetActive(true);                
                missionNavi.SetDotList((int)missionStepCodes.Length, (int)missionStepCodes.Length);
                // The last step's spec, used for the title, the description and full (n/n)
                // progress.
                SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[missionStepCodes.Length - 1]);
                MissionCount.text = CorgiString.Format("({0}/{1})", missionStepCodes.Length, missionStepCodes.Length);
                missionTitle = spec.name;                
                MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);                
                string conditionString2 = CorgiString.Format("({0}/{1})", spec.conditionValue, spec.conditionValue);
                MissionValue.text = conditionString2;
                RewardGetNum.text = CorgiString.Format("{0}({1}/{2})",CorgiColor.BBC_COLOR_GREEN, missionStepCodes.Length, missionStepCodes.Length);                
                string rewardString2 = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionFinish");
                MissionStepText.text = CorgiString.Format(rewardString2, missionStepCodes.Length);
                RewardGetLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_scene0_main_120");
                RewardSet(spec);
                IsComplete = true;
                return;
            }
            GuildPersonalMissionInfo currentMissionInfo = guildMissions.GetCurrentGuildPersonalMissionInfo(missionCode);
            if (currentMissionInfo == null)
            {
                return;
            }

            // Navigator dots use the server's step total and current step rather than the local
            // step-code count.
            missionNavi.SetDotList( (int)currentMissionInfo.stepTotal , (int)currentMissionInfo.step);

            // Step is 1-based, so step 2 reads missionStepCodes[1].
            SpecGuildPersonalMissionStepInfo spec2 = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[currentMissionInfo.step-1]);

            if (spec2 == null)
            {
                return;
            }

			missionTitle = spec2.name;

			MissionDesc.text = CorgiString.Format(spec2.desc,spec2.conditionValue);

			MissionCount.text = CorgiString.Format ("({0}/{1})", currentMissionInfo.step, missionStepCodes.Length);

			long stackValue=0;
			// Progress is capped at the condition value: a stack of 12 against a condition of 10
			// shows (10/10), and a stack of 4 shows (4/10).
			if (currentMissionInfo.stackValue > spec2.conditionValue)
			{
				stackValue = spec2.conditionValue;
			}
			else
			{
				stackValue = currentMissionInfo.stackValue;
			}
			string conditionString = CorgiString.Format ("({0}/{1})", stackValue, spec2.conditionValue);
			float pos = ((float)stackValue/(float)spec2.conditionValue);
			MissionValue.text = conditionString;

			string rewardString = CorgiStaticStringData.Instance.GetString (LangStringType.guildSystem, "guildMissionContinue");
			MissionStepText.text = CorgiString.Format (rewardString, currentMissionInfo.step);
		}
		
        //갱신할 때 rewardgetbutton을 갱신한다.
		public void RewardCheck(long missionCode, GuildMissions guildMissions)
		{


            //모두 완료했을 경우
            if (guildMissions.IsCompleteGuildPersonalMission(missionCode))
            {
                // Draws the same finished state as CheckProgress, except for the title and
                // description.
                CoverObj.SetActive(true);
                missionNavi.SetDotList((int)missionStepCodes.Length, (int)missionStepCodes.Length);
                MissionCount.text = CorgiString.Format("({0}/{1})", missionStepCodes.Length, missionStepCodes.Length);
                SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[missionStepCodes.Length - 1]);
                string conditionString = CorgiString.Format("({0}/{1})", spec.conditionValue, spec.conditionValue);
                MissionValue.text = conditionString;
                RewardGetNum.text = CorgiString.Format("{0}({1}/{2})", CorgiColor.BBC_COLOR_GREEN, missionStepCodes.Length, missionStepCodes.Length);
                string rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionFinish");
                MissionStepText.text = CorgiString.Format(rewardString, missionStepCodes.Length);
                RewardGetLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_scene0_main_120");
                RewardSet(spec);
                IsComplete = true;                
            }
            
			
            // This can also be true from an earlier call, so once complete, the row never returns
            // to per-step reward handling.
            if (IsComplete)
            {
                return;
            }
			GuildPersonalMissionInfo[] personalMissionInfos = guildMissions.GetGuildPersonalMissionInfo(missionCode);
            // Steps are scanned in array order. A rewarded step draws its state and moves on, so a
            // later step can overwrite it. The first accomplished-but-unrewarded or unaccomplished
            // step sets rewardCheck, which ends the scan on the next pass.
            for (int i = 0; i < personalMissionInfos.Length;i++)
            {

                if (rewardCheck == true)
                    break;
                GuildPersonalMissionInfo personalMissionInfo = personalMissionInfos[i];

                // A claimable step: it is remembered for the reward request, and the button is
                // enabled in green.
                if (!personalMissionInfo.rewarded && personalMissionInfo.accomplished)
                {
                    _tempMissionInfo = personalMissionInfo;
                    rewardCheck = true;
                    rewardIndex = personalMissionInfo.step;
                    string rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_scene0_main_66");
                    RewardGetLabel.text = rewardString;
                    RewardGetButton.isEnabled = true;                    
                    RewardGetNum.text = CorgiString.Format("{0}({1}/{2})",CorgiColor.BBC_COLOR_GREEN, personalMissionInfo.step, personalMissionInfo.stepTotal);
                    rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionFinish");
                    MissionStepText.text = CorgiString.Format(rewardString, personalMissionInfo.step);
                    SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(personalMissionInfo.missionStepCode);
                    RewardSet(spec);
                    continue;
                }
                else if (personalMissionInfo.rewarded && personalMissionInfo.accomplished)
                {
                    // Already claimed: the button is off, and the loop continues to the next step.
                    string rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_scene0_main_66");
                    RewardGetLabel.text = rewardString;
                    RewardGetButton.isEnabled = false;
                    RewardGetNum.text = CorgiString.Format("{0}({1}/{2})", CorgiColor.BBC_COLOR_LIGHT_RED, personalMissionInfo.step, personalMissionInfo.stepTotal);
                    rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionContinue");
                    MissionStepText.text = CorgiString.Format(rewardString, personalMissionInfo.step);
                    SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(personalMissionInfo.missionStepCode);
                    RewardSet(spec);
                    continue;
                }
                else if (!personalMissionInfo.rewarded && !personalMissionInfo.accomplished)
                {
                    // The first unfinished step: the button is off, and rewardCheck stops the scan
                    // without storing a step.
                    rewardCheck = true;                    
                    string rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_scene0_main_66");
                    RewardGetLabel.text = rewardString;
                    RewardGetButton.isEnabled = false;
                    RewardGetNum.text = CorgiString.Format("{0}({1}/{2})", CorgiColor.BBC_COLOR_LIGHT_RED, personalMissionInfo.step, personalMissionInfo.stepTotal);
                    rewardString = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionContinue");
                    MissionStepText.text = CorgiString.Format(rewardString, personalMissionInfo.step);
                    SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(personalMissionInfo.missionStepCode);
                    RewardSet(spec);
                    continue;
                }
			}						
			
		}


		/// <summary>
		/// Opens the detail view in the owning dialog for the stored mission; does nothing if there
		/// is no owner.
		/// </summary>
		public void OnClick()
		{
			if (Owner == null)
				return;

			Owner.ShowMissionDetail(_tempMissionCode,_tempGuildMissions,true);

		}

		public void OnClickRewardButton()
		{
			// Uses the step stored by RewardCheck; the button is enabled only right after
			// RewardCheck stores one.
			GuildManager.Instance.RequestGuildRewardGuildPersonalMission(_tempMissionInfo.guildPersonalMissionId, OnCallbackGuildRewardGuildPersonalMission);
		}

        private void OnCallbackGuildRewardGuildPersonalMission(CodeType resultCode, GuildMissions guildMissions, GuildInfo guildInfo)
        {
            if (resultCode == CodeType.Ok)
            {
                // Clearing rewardCheck lets RewardCheck rescan the updated steps; any other result
                // code leaves the row unchanged.
                rewardCheck = false;
                RewardCheck(_tempMissionCode, guildMissions);
            }
        }

    }
}

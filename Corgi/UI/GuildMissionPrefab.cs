/*
 * Renders one guild mission tile. SetMissionInfo must run first: it stores the mission code and
 * the shared GuildMissions, loads the mission's step codes and shows step 1 with zero progress.
 * CheckProgress then overwrites that with either the completed final step or the current step's
 * capped progress. RewardSet turns a step's reward fields into one colored label. A click hands
 * the stored code to the owning dialog's detail popup as a guild mission, not a personal one.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class GuildMissionPrefab : MonoBehaviour
    {
        public GuildMissionDialog Owner;
        public GuildMissionNavi missionNavi;

        public UILabel MissionTitle;
        public UILabel MissionCount;
        public UILabel MissionDesc;
        public UILabel MissionValue;
        public UILabel MissionRewardLabel;
        public UISprite MissionProgress;

        public UILabel MissionProgressText;
        public GameObject CoverObj;

        /// <summary>
        /// Step codes for the current mission, filled by SetMissionInfo and indexed by
        /// CheckProgress. The _temp fields are kept so OnClick can reopen the same mission.
        /// </summary>
        long[] missionStepCodes;
        long _tempMissionCode;
        GuildMissions _tempGuildMissions;

        string missionTitle
        {
            set
            {
                // Titles longer than 17 characters go through CorgiString.Truncate with that
                // limit.
                if (value.Length > 17)
                    MissionTitle.text = CorgiString.Truncate(value, 17);
                else
                    MissionTitle.text = value;
            }
        }

        public void SetMissionInfo(long missionCode, GuildMissions guildMissions)
        {
            _tempMissionCode = missionCode;
            _tempGuildMissions = guildMissions;

            missionStepCodes = GuildManager.Instance.GetGuildMissionStepCodes(missionCode);
            // The navi shows one dot per step, with the first marked current.
            missionNavi.Init(missionStepCodes.Length);

            int i = 0;  //원래는 값 갱신하는 방식을 썼는데 미션도 여러개 완료할수 있게 바뀌어서 하나의 미션은 항상 1번 step을 출력
            // Step index 0 is always shown here, so missionStepCodes needs at least one entry. If
            // that step's spec is missing, the method returns before the cover is hidden.
            SpecGuildMissionStepInfo stepInfo = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[i]);
            if (stepInfo == null)
                return;

            missionTitle = stepInfo.name;
            MissionDesc.text = CorgiString.Format(stepInfo.desc, stepInfo.conditionValue);
            MissionCount.text = CorgiString.Format("({0}/{1})", i+1, missionStepCodes.Length);            

            // Progress starts at zero out of the step's conditionValue, for example (0/5), until
            // CheckProgress fills in real values.
            string missionProgText = CorgiString.Format("({0}/{1})", 0, stepInfo.conditionValue);
            float progPercent = 0f;
            MissionProgress.fillAmount = progPercent;
            MissionValue.text = missionProgText;
            MissionProgressText.text = missionProgText; 

            RewardSet(stepInfo);

            CoverObj.SetActive(false);
        }

        /// <summary>
        /// Builds the reward text in a fixed order: guild gold, then guild exp, then ranking
        /// points. Each part is added only when its amount is above zero. For example, gold 100
        /// alone gives "100 " followed by the gold label.
        /// </summary>
        void RewardSet(SpecGuildMissionStepInfo stepInfo)
        {
            // 미션 보상 처리
            string reward = string.Empty;
            string temp = string.Empty;
            if(stepInfo.rewardGuildGold > 0){
                reward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildGold");
                temp = CorgiString.Format("{0} {1}", stepInfo.rewardGuildGold.ToString(), reward);
            }   

            if(stepInfo.rewardGuildExp > 0){
                reward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildLvExp");
                // The exp and ranking point parts are joined to the text so far with a comma, and
                // each starts with a color code.
                temp = CorgiString.Format("{0}, {1}{2}.{3}", temp, CorgiColor.BBC_COLOR_LIGHT_GREEN, reward, stepInfo.rewardGuildExp.ToString());
            }

            if(stepInfo.rewardRankingPoint > 0){
                reward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "gameRP");
                temp = CorgiString.Format("{0}, {1}{2} {3}", temp, CorgiColor.BBC_COLOR_YELLOW, reward, stepInfo.rewardRankingPoint.ToString());
            }

            MissionRewardLabel.text = temp;
        }

        /// <summary>
        /// 보상수령여부에 대한 함수. 마지막 스탭깨면 미션완료.
        /// </summary>
        /// <param name="guildMissions">Guild missions.</param>
        public void CheckProgress(long missionCode, GuildMissions guildMissions)
        {
            if (guildMissions.IsCompleteGuildMission(missionCode)){
                CoverObj.SetActive(true);
                // Passing the step count as both arguments marks every dot past except the last,
                // which shows as current.
                missionNavi.SetDotList(missionStepCodes.Length, missionStepCodes.Length);
                MissionCount.text = CorgiString.Format("({0}/{1})", missionStepCodes.Length, missionStepCodes.Length);

                // A completed mission shows its last step, a full bar and the reward-finished text
                // in place of the rewards.
                SpecGuildMissionStepInfo stepInfo = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[missionStepCodes.Length-1]);

                missionTitle = stepInfo.name;
                MissionDesc.text = CorgiString.Format(stepInfo.desc, stepInfo.conditionValue);
                string missionProgText = CorgiString.Format("({0}/{1})", stepInfo.conditionValue, stepInfo.conditionValue);

                float progPercent = 1f;
                MissionProgress.fillAmount = progPercent;
                MissionValue.text = missionProgText;
                MissionProgressText.text = missionProgText;

                string temp = CorgiString.Format("({0}/{1})", stepInfo.conditionValue, stepInfo.conditionValue);
                MissionValue.text = temp;

                MissionRewardLabel.text = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_RewardFinish");
            }
            else //performing
            {
                // GuildMissionInfo.step is 1-based, so step 2 reads missionStepCodes[1]. The navi
                // uses the server's stepTotal, while the count label uses the length of the local
                // step list.
                GuildMissionInfo curMissionInfo = guildMissions.GetCurrentGuildMissionInfo(missionCode);
                if (curMissionInfo == null)
                    return;

                missionNavi.SetDotList(curMissionInfo.stepTotal, curMissionInfo.step);

                SpecGuildMissionStepInfo stepInfo = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[curMissionInfo.step - 1]);
                if (stepInfo == null)
                    return;

                missionTitle = stepInfo.name;
                MissionDesc.text = CorgiString.Format(stepInfo.desc, stepInfo.conditionValue);
                MissionCount.text = CorgiString.Format("({0}/{1})", curMissionInfo.step, missionStepCodes.Length);

                long currValue = 0;
                
				// AreaClear steps measure value and all other types measure stackValue. Either is
				// capped at conditionValue. With a condition of 10, a stack of 13 shows (10/10)
				// and a full bar, while 4 shows (4/10) and a 0.4 fill.
				if (stepInfo.missionType == GuildMissionType.AreaClear){
                    if(curMissionInfo.value > stepInfo.conditionValue)
                        currValue = stepInfo.conditionValue;
                    else    
                        currValue = curMissionInfo.value;
                }
                else{
                    if(curMissionInfo.stackValue > stepInfo.conditionValue)
                        currValue = stepInfo.conditionValue;
                    else
                        currValue = curMissionInfo.stackValue;
                }

                string missionProgText = CorgiString.Format("({0}/{1})", currValue, stepInfo.conditionValue);
                float progPercent = (float)currValue / (float)stepInfo.conditionValue;
                MissionProgress.fillAmount = progPercent;
                MissionValue.text = missionProgText;
                MissionProgressText.text = missionProgText; 

                RewardSet(stepInfo);
            }            
        }

        #region Button Event

        /// <summary>
        /// Passes false for isPersonal, so the dialog fills the popup with guild mission detail.
        /// </summary>
        public void OnClick()
        {
			if (Owner == null)
				return;
			
			Owner.ShowMissionDetail(_tempMissionCode, _tempGuildMissions, false);
        }

        #endregion
    }
}

/*
 * Shows the step-by-step detail of either a guild mission or a personal guild mission in one
 * popup, using curIndex to point into the mission's step codes. A Set*MissionDetailInfo call first
 * loads the step codes and draws the chosen step with empty progress; the Check*Progress calls
 * then jump to the current step and fill the bar, and the Check*ProgressByIndex calls redraw
 * progress for whichever step the previous and next buttons have moved to. The guild and personal
 * branches keep parallel methods and share the labels and bar but use separate button sets. For
 * personal missions, RewardUserMissionCheck enables the claim button for an accomplished,
 * unclaimed step, and a successful claim redraws that state and refreshes the owner's mission
 * list.
 */
using UnityEngine;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    using SC = CorgiStaticStringData;
    public class MissionDetailPopup : DialogBase
    {
        public UILabel MissionTitle;
        public UILabel MissionDesc;
        public UILabel MissionRewardLabel;
        public UISprite MissionProgress;
        public UILabel MissionProgressText;

        public GameObject UserMissionButton;
        public GameObject GuildMissionButton;

        public UIButton GuildMissionPreButton;
        public UIButton GuildMissionNextButton;

        public UIButton UserMissionPreButton;
        public UIButton UserMissionNextButton;
        public UIButton UserMissionRewardButton;

        public UILabel UserMissionRewardLabel;

        /// <summary>
        /// Receives the updated mission list after a personal reward is claimed.
        /// </summary>
        public GuildMissionDialog owner;

        /// <summary>
        /// Step codes of the current mission, filled by a Set*MissionDetailInfo call; every other
        /// method indexes this array with curIndex, so one of those calls must come first.
        /// </summary>
        private long[] missionStepCodes;

        /// <summary>
        /// Zero-based step being shown; it persists across calls and only the buttons, the
        /// Check*Progress calls and Reset change it.
        /// </summary>
        private long curIndex;
        
        private bool IsGuildMission = false;

        /// <summary>
        /// The mission code and mission data from the last Set*MissionDetailInfo call, kept so the
        /// previous and next buttons can redraw without new arguments.
        /// </summary>
        private long _tempMissionCode;
        private GuildMissions _tempGuildMissions;
        private GuildPersonalMissionInfo _tempMissionInfo;

        /// <summary>
        /// Progress value loaded by the last Check*Progress call for the current step; later
        /// redraws of other steps start from it.
        /// </summary>
        private long curStack;

        /// <summary>
        /// Switches the popup to guild mode and draws the step at the current curIndex with a 0 of
        /// conditionValue bar and the step's rewards. If no spec exists for that step, the method
        /// returns after the mode, buttons and step codes are set, leaving the labels unchanged.
        /// </summary>
        public void SetGuildMissionDetailInfo(long missionCode, GuildMissions guildMissions)
        {
            IsGuildMission = true;
            _tempMissionCode = missionCode;
            _tempGuildMissions = guildMissions;
            UserMissionButton.SetActive(false);
            GuildMissionButton.SetActive(true);
            missionStepCodes = GuildManager.Instance.GetGuildMissionStepCodes(missionCode);
            SpecGuildMissionStepInfo spec = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex + 1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);

            string missionFillString = CorgiString.Format("({0}/{1})", 0, spec.conditionValue);
            float fill = 0.0f;

            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetReward(spec);

            CheckGuildMissionButton();
        }

        /// <summary>
        /// Joins each positive reward into one line, in the order guild gold, guild exp, ranking
        /// point. For example gold 100 and ranking point 5 with no exp gives the gold amount and
        /// name, then ", " and a yellow-coloured ranking-point name followed by 5.
        /// </summary>
        void SetReward(SpecGuildMissionStepInfo stepInfo)
        {
            string rewardStrType = string.Empty;
            string rewardString = string.Empty;

            if (stepInfo.rewardGuildGold > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildGold");
                rewardString = CorgiString.Format("{0} {1}", stepInfo.rewardGuildGold.ToString(), rewardStrType);
            }
            if (stepInfo.rewardGuildExp > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildLvExp");
                rewardString = CorgiString.Format("{0}, {1}{2}.{3}", rewardString, CorgiColor.BBC_COLOR_LIGHT_GREEN, rewardStrType, stepInfo.rewardGuildExp.ToString());
            }
            if (stepInfo.rewardRankingPoint > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "gameRP");
                rewardString = CorgiString.Format("{0}, {1}{2} {3}", rewardString, CorgiColor.BBC_COLOR_YELLOW, rewardStrType, stepInfo.rewardRankingPoint.ToString());
            }

            MissionRewardLabel.text = rewardString;
        }

        /// <summary>
        /// Moves curIndex to the mission's current step and fills the bar from real progress.
        /// info.step is read as 1-based, so step 3 gives curIndex 2. Relies on missionStepCodes
        /// from an earlier SetGuildMissionDetailInfo call.
        /// </summary>
        public void CheckGuildMissionProgress(long missionCode, GuildMissions guildMissions)
        {
            GuildMissionInfo info = guildMissions.GetCurrentGuildMissionInfo(missionCode);
            if (info == null)
                return;

            curIndex = info.step - 1;           
            SpecGuildMissionStepInfo spec = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex+1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);
            
            // GuerillaClear steps take progress from value; all other mission types use
            // stackValue.
            if (spec.missionType == GuildMissionType.GuerillaClear)
            {
                curStack = info.value;
            }
            else
            {
                curStack = info.stackValue;
            }

            // Progress is capped at the goal, so the bar never passes full: with conditionValue 10
            // and a stack of 14, the text reads (10/10) and the fill is 1.
            if (curStack > spec.conditionValue)
            {
                curStack = spec.conditionValue;
            }
            string missionFillString = CorgiString.Format("({0}/{1})", curStack, spec.conditionValue);
            float fill = (float)curStack / (float)spec.conditionValue;


            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetReward(spec);

            CheckGuildMissionButton();
        }

        /// <summary>
        /// Redraws the step chosen by the buttons. stack starts at curStack from the current step;
        /// for GuerillaClear it is replaced by that step's own value when info holds an entry at
        /// curIndex. The cap to conditionValue is decided from curStack.
        /// </summary>
        void CheckGuildMissionProgressByIndex()
        {
            GuildMissionInfo[] info = _tempGuildMissions.GetGuildMissionInfo(_tempMissionCode);
            if (info.Length==0)
                return;

            SpecGuildMissionStepInfo spec = GuildManager.Instance.GetSpecGuildMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex + 1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);

            long stack = curStack;

            if (spec.missionType == GuildMissionType.GuerillaClear && curIndex < info.Length)
            {
                stack = info[curIndex].value; ;
            }

            if (spec.conditionValue <= curStack)
            {
                stack = spec.conditionValue;
            }

            string missionFillString = CorgiString.Format("({0}/{1})", stack, spec.conditionValue);
            float fill = (float)stack / (float)spec.conditionValue;

            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetReward(spec);

            CheckGuildMissionButton();
        }

        /// <summary>
        /// Step 0 disables previous and enables next, the last step does the opposite, and any step
        /// between enables both.
        /// </summary>
        void CheckGuildMissionButton()
        {
            if (curIndex == 0)
            {
                GuildMissionPreButton.isEnabled = false;
                GuildMissionNextButton.isEnabled = true;
                return;
            }
            if (curIndex == missionStepCodes.Length - 1)
            {
                GuildMissionPreButton.isEnabled = true;
                GuildMissionNextButton.isEnabled = false;
                return;
            }

            GuildMissionPreButton.isEnabled = true;
            GuildMissionNextButton.isEnabled = true;
        }
        
        /// <summary>
        /// Steps back one, staying at 0, then redraws in the active mode: the Set call resets
        /// labels and the bar, the ByIndex call fills progress, and in personal mode the reward
        /// button state is then rechecked for the new step.
        /// </summary>
        public void OnClickPreButton()
        {
            if (curIndex > 0)
            {
                curIndex = curIndex - 1;
            }
            if (IsGuildMission)
            {
                SetGuildMissionDetailInfo(_tempMissionCode, _tempGuildMissions);
                CheckGuildMissionProgressByIndex();
            }
            else
            {
                SetUserMissionDetailInfo(_tempMissionCode, _tempGuildMissions);
                CheckUserMissionProgressByIndex();
                RewardUserMissionCheck(_tempMissionCode, _tempGuildMissions);
            }
        }
               
        /// <summary>
        /// Because curIndex carries over between calls, this is how the next mission opened starts
        /// at its first step.
        /// </summary>
        public void Reset()
        {
            curIndex = 0;
        }

        /// <summary>
        /// Same redraw sequence as the previous button, after advancing curIndex by one while it is
        /// below the last step.
        /// </summary>
        public void OnClickNextButton()
        {
            if (curIndex < missionStepCodes.Length - 1)
            {
                curIndex = curIndex + 1;
            }
            if (IsGuildMission)
            {
                SetGuildMissionDetailInfo(_tempMissionCode, _tempGuildMissions);
                CheckGuildMissionProgressByIndex();
            }
            else
            {
                SetUserMissionDetailInfo(_tempMissionCode, _tempGuildMissions);
                CheckUserMissionProgressByIndex();
                RewardUserMissionCheck(_tempMissionCode, _tempGuildMissions);
            }
        }

        /// <summary>
        /// Personal-mission counterpart of SetGuildMissionDetailInfo; it also sets the reward
        /// button label and disables the button, leaving RewardUserMissionCheck to enable it.
        /// </summary>
        public void SetUserMissionDetailInfo(long missionCode, GuildMissions guildMissions)
        {
            IsGuildMission = false;
            _tempMissionCode = missionCode;
            _tempGuildMissions = guildMissions;
            UserMissionButton.SetActive(true);
            GuildMissionButton.SetActive(false);
            missionStepCodes = GuildManager.Instance.GetGuildPersonalMissionStepCodes(missionCode);
            SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex + 1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);

            string missionFillString = CorgiString.Format("({0}/{1})", 0, spec.conditionValue);
            float fill = 0.0f;

            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetUserReward(spec);

            string labelReward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_RewardButton");
            UserMissionRewardLabel.text = labelReward;

            UserMissionRewardButton.isEnabled = false;

            CheckUserMissionButton();
        }
        
        /// <summary>
        /// Builds the reward line like SetReward but from gold, guild exp and contribution points,
        /// using the personal reward strings.
        /// </summary>
        void SetUserReward(SpecGuildPersonalMissionStepInfo stepInfo)
        {
            string rewardStrType = string.Empty;
            string rewardString = string.Empty;

            if (stepInfo.rewardGold > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.
                GetString(LangStringType.guildSystem, "gameGold");
                rewardString = CorgiString.Format("{0} {1}", stepInfo.rewardGold.ToString(), rewardStrType);
            }
            if (stepInfo.rewardGuildExp > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildLvExp");
                rewardString = CorgiString.Format("{0}, {1}{2}.{3}", rewardString, CorgiColor.BBC_COLOR_LIGHT_GREEN, rewardStrType, stepInfo.rewardGuildExp.ToString());
            }
            if (stepInfo.rewardContributePoint > 0)
            {
                rewardStrType = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildContributeExp");
                rewardString = CorgiString.Format("{0}, {1}{2} {3}", rewardString, CorgiColor.BBC_COLOR_YELLOW, rewardStrType, stepInfo.rewardContributePoint.ToString());
            }

            MissionRewardLabel.text = rewardString;

        }

        /// <summary>
        /// Personal counterpart of CheckGuildMissionProgress: curIndex becomes info.step - 1 and
        /// the bar shows stackValue capped at conditionValue, with no GuerillaClear case.
        /// </summary>
        public void CheckUserMissionProgress(long missionCode, GuildMissions guildMissions)
        {
            GuildPersonalMissionInfo info = guildMissions.GetCurrentGuildPersonalMissionInfo(missionCode);
            if (info == null)
                return; 
            curIndex = info.step - 1;
            SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex + 1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);

            curStack = info.stackValue;

            if (curStack > spec.conditionValue)
            {
                curStack = spec.conditionValue;
            }
            string missionFillString = CorgiString.Format("({0}/{1})", curStack, spec.conditionValue);
            float fill = (float)curStack / (float)spec.conditionValue;


            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetUserReward(spec);

            CheckUserMissionButton();
        }

        /// <summary>
        /// Looks through every step entry and acts on the one whose step equals curIndex + 1.
        /// Accomplished and unclaimed: remember it for the claim and enable the button;
        /// accomplished and claimed: show the finished label and disable it; otherwise the button
        /// keeps its earlier state.
        /// </summary>
        public void RewardUserMissionCheck(long missionCode, GuildMissions guildMissions)
        {
            GuildPersonalMissionInfo[] infoList = guildMissions.GetGuildPersonalMissionInfo(missionCode);

            foreach (var info in infoList)
            {
                if (info.step == curIndex+1)
                {
                    if (!info.rewarded && info.accomplished)
                    {
                        _tempMissionInfo = info;
                        string labelReward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_RewardButton");
                        UserMissionRewardLabel.text = labelReward;
                        UserMissionRewardButton.isEnabled = true;
                    }
                    else if (info.rewarded && info.accomplished)
                    {
                        string labelReward = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "labelString_RewardFinish");
                        UserMissionRewardLabel.text = labelReward;
                        UserMissionRewardButton.isEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the step chosen by the buttons from curStack, capped at the step's
        /// conditionValue; there is no per-step value lookup as in the guild version.
        /// </summary>
        public void CheckUserMissionProgressByIndex()
        {
            GuildPersonalMissionInfo[] info = _tempGuildMissions.GetGuildPersonalMissionInfo(_tempMissionCode);
            if (info.Length == 0)
                return;

            SpecGuildPersonalMissionStepInfo spec = GuildManager.Instance.GetSpecGuildPersonalMissionStep(missionStepCodes[curIndex]);
            if (spec == null)
                return;

            string stepString = CorgiString.Format("({0}/{1})", curIndex + 1, missionStepCodes.Length);
            MissionTitle.text = CorgiString.Format("{0} {1}", spec.name, stepString);
            MissionDesc.text = CorgiString.Format(spec.desc, spec.conditionValue);

            long stack = curStack;

            if (spec.conditionValue <= curStack)
            {
                stack = spec.conditionValue;
            }

            string missionFillString = CorgiString.Format("({0}/{1})", stack, spec.conditionValue);
            float fill = (float)stack / (float)spec.conditionValue;


            MissionProgress.fillAmount = fill;
            MissionProgressText.text = missionFillString;

            SetUserReward(spec);

            CheckUserMissionButton();

        }

        void CheckUserMissionButton()
        {
            if (curIndex == 0)
            {
                UserMissionPreButton.isEnabled = false;
                UserMissionNextButton.isEnabled = true;
                return;
            }
            if (curIndex == missionStepCodes.Length - 1)
            {
                UserMissionPreButton.isEnabled = true;
                UserMissionNextButton.isEnabled = false;
                return;
            }

            UserMissionPreButton.isEnabled = true;
            UserMissionNextButton.isEnabled = true;
        }

        /// <summary>
        /// Sends a claim only when RewardUserMissionCheck has found a claimable entry; the server
        /// replies through the callback below.
        /// </summary>
        public void OnClickRewardButton()
        {
            if (_tempMissionInfo == null)
            {
                return;
            }

            GuildManager.Instance.RequestGuildRewardGuildPersonalMission(_tempMissionInfo.guildPersonalMissionId, OnCallbackGuildRewardGuildPersonalMission);

        }

        /// <summary>
        /// On CodeType.Ok the reward state is rechecked against the returned data and the owner's
        /// list is refreshed; any other result code changes nothing.
        /// </summary>
        private void OnCallbackGuildRewardGuildPersonalMission(CodeType resultCode, GuildMissions guildMissions, GuildInfo guildInfo)
        {
            if (resultCode== CodeType.Ok)
            {
                RewardUserMissionCheck(_tempMissionCode, guildMissions);
                owner.SetMissionList(guildMissions);
            }
        }
    }
}

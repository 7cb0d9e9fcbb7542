namespace Corgi.UI
{
    using Corgi.GameLogic;
    using Corgi.Spec;
    using System;
    using UnityEngine;

    /// <summary>
    /// One row of the guild achievement list. It shows a step's text, its progress or completion
    /// date and its reward mark, and for Myself or Officer auth it can offer that mark as the new
    /// guild icon.
    /// </summary>
    public class GuildAchievePrefab : MonoBehaviour
    {
        public UILabel Category;
        public UILabel Name;
        public UILabel Date;
        public UILabel Explain;
        public UILabel ProgressLabel;
        public UISprite ProgressSprite;
        public UISprite RewardMarkSprite;
        public GameObject MarkChangeButton;
        public GameObject SelectObj;
        public GameObject CoverObj;
        public GameObject ProgressCoverObj;
        private SpecGuildAchievementStepInfo _cachedStepInfo;  

        /// <summary>
        /// A null info leaves the row as it was. Otherwise every toggle is first reset to the
        /// unachieved look, and the achievement data then changes it. The step info is cached
        /// because CheckAchieve and OnClickChangeGuildMark read it later.
        /// </summary>
        public void SetAchieveInfo(Corgi.Spec.SpecGuildAchievementStepInfo info, Corgi.GameLogic.GuildAchievement achievement)
        {
            if (info == null)
            {
                return;
            }

            this._cachedStepInfo = info;

            if (SelectObj != null)
            {
                SelectObj.SetActive(false);
            }

            if (MarkChangeButton != null)
            {
                MarkChangeButton.SetActive(false);
            }

            if (CoverObj != null)
            {
                CoverObj.SetActive(true);
            }

            if (ProgressCoverObj != null)
            {
                ProgressCoverObj.SetActive(false);
            }

            // Other auth levels never reach SetMarkSelect, so they keep the button hidden by the
            // reset above.
            if (GuildManager.Instance.MyAuth == GuildMember.eAuth.Captain || GuildManager.Instance.MyAuth == GuildMember.eAuth.Officer)
            {
                // SetMarkSelect returns false when this mark is already the guild icon, so the
                // change button appears only for other marks.
                if (SetMarkSelect(info))
                {
                    MarkChangeButton.SetActive(true);
                }
                else
                {
                    MarkChangeButton.SetActive(false);
                }
            }

            Name.text = info.name;
            Explain.text = info.desc;
            Category.text = info.achievementTypeLang;
            // Only an accomplished matching entry fills the date again.
            Date.text = string.Empty;

            string markName = GuildManager.Instance.GetGuildMarkIconName(info.guildMarkCode);
            UIAtlasManager.Instance.SetUISprite(RewardMarkSprite, CorgiConst.UI_GUILD_MARK, markName);

            CheckAchieve(achievement);
        }

        /// <summary>
        /// Entries are matched to the cached step by code. With no match, the row keeps the reset
        /// state. If several entries match, the last one wins.
        /// </summary>
        private void CheckAchieve(Corgi.GameLogic.GuildAchievement achievement)
        {
            GuildAchievementInfo[] infos = achievement.aGuildAchievementInfo;

            for (int i = 0; i < infos.Length; ++i)
            {
                if (infos[i].achievementStepCode == _cachedStepInfo.code)
                {
                    if (infos[i].accomplished == false)
                    {
                        ProgressCoverObj.SetActive(true);
                        CoverObj.SetActive(false);

                        int val = 0;

                        // For GuildLevel the shown number is value, and for other types it is
                        // stackValue. The fill always uses stackValue: stackValue 3 with
                        // conditionValue 10 gives "3/10" and fill 0.3.
                        if (_cachedStepInfo.achievementType == GuildAchievementType.GuildLevel)
                        {
                            val = infos[i].value;
                        }
                        else
                        {
                            val = infos[i].stackValue;
                        }

                        ProgressLabel.text = CorgiString.Format("{0}/{1}", val, _cachedStepInfo.conditionValue);
                        ProgressSprite.fillAmount = (float)infos[i].stackValue / (float)_cachedStepInfo.conditionValue;
                    }
                    else
                    {
                        ProgressCoverObj.SetActive(false);
                        CoverObj.SetActive(false);
                        // A finished GuildBuff step always reads "1/1". Other types repeat
                        // conditionValue, e.g. "5/5".
                        if (_cachedStepInfo.achievementType == GuildAchievementType.GuildBuff)
                        {
                            ProgressLabel.text = CorgiString.Format("{0}/{1}", 1, 1);
                        }
                        else
                        {
                            ProgressLabel.text = CorgiString.Format("{0}/{1}", _cachedStepInfo.conditionValue, _cachedStepInfo.conditionValue);
                        }
                        
                        ProgressSprite.fillAmount = 1;

                        // accomplishTime must be a string DateTime.Parse accepts under the current
                        // culture, or Parse throws.
                        Date.text = DateTime.Parse(infos[i].accomplishTime).ToShortDateString();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when no guild info dialog exists or its achieve popup has
        /// MyGuildAchievement false, so neither case gets a change button.
        /// </summary>
        private bool SetMarkSelect(SpecGuildAchievementStepInfo info)
        {
            GuildInfoDialog guildInfoDialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (guildInfoDialog == null)
            {
                return false;
            }

            if (guildInfoDialog.guildAchievePopup.MyGuildAchievement == false)
            {
                return false;
            }

            // 선택된 마크인가요?
            if (info.guildMarkCode == GuildManager.Instance.MyGuildInfo.iconCode)
            {
                SelectObj.SetActive(true);
                return false;
            }

            return true;
        }

        public void OnClickChangeGuildMark()
        {
            GuildInfo guildInfo = GuildManager.Instance.MyGuildInfo;
            string guildIntro = string.Empty; // 변경이 발생하지 않음

            // Only the mark code changes. Policy and description are resent from the current guild
            // info.
            GuildManager.Instance.RequestGuildEditInfo(
                guildInfo.policyCode.ToString(),
                this._cachedStepInfo.guildMarkCode.ToString(),
                guildInfo.desc,
                guildIntro,
                OnCallbackGuildEditInfo);
        }

        /// <summary>
        /// The result code is not read. Both views are rebuilt either way, so the select mark and
        /// buttons follow whatever icon the guild info now holds.
        /// </summary>
        private void OnCallbackGuildEditInfo(CodeType resultCode)
        {
            GuildInfoDialog guildInfoDialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (guildInfoDialog != null)
            {
                guildInfoDialog.SetDetailInfo();
                guildInfoDialog.guildAchievePopup.UpdateAchieve();
            }
        }
    }
}

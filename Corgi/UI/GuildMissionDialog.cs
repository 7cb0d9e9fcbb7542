/*
 * Builds the guild mission screen. SetMissionList clones one tile per personal mission code and
 * one per guild mission code, gives every tile the same GuildMissions state, fills both
 * remaining-time labels and reopens the last shown tab. The tab handlers only toggle panels and
 * relayout, so the tiles must already exist. Tiles call back through ShowMissionDetail to fill the
 * shared detail popup. Close and SetMissionList both empty the grids through Clear, so repeated
 * calls never stack duplicate tiles.
 */
using System;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildMissionDialog : DialogBase
    {
        public GameObject UserMissionPanel;
        public GameObject GuildMissionPanel;

		public GameObject UserMissionPrefab;
		public GameObject GuildMissionPrefab;

        public UIScrollView UserMissionScrollView;
        public UIScrollView GuildMissionScrollView;

		public UIGrid UserMissionRoot;
		public UIGrid GuildMissionRoot;

        public UILabel UserMissionRemainTime;
		public UILabel GuildMissionRemainTime;

        public MissionDetailPopup missionDetailPopup;        

        /// <summary>
        /// Remembers the visible tab: 0 is the personal tab and any other value is the guild tab.
        /// SetMissionList reads it, so a refresh keeps the tab the user was on.
        /// </summary>
        private int _curPageIndex = 0;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GuildMissionPopup;

            // The prefab templates are hidden so only the clones made by NGUITools.AddChild
            // appear; each clone is switched on explicitly in SetMissionList.
            if (UserMissionPrefab != null)
                UserMissionPrefab.SetActive(false);

			if (GuildMissionPrefab != null)
                GuildMissionPrefab.SetActive(false);

            if (missionDetailPopup != null)
            {
                // The popup gets this dialog as owner and stays hidden until ShowMissionDetail
                // opens it.
                missionDetailPopup.owner = this;
                missionDetailPopup.gameObject.SetActive(false);
            }
                
            base.Awake();
            // Set after base.Awake so the first list shown opens on the personal tab.
            _curPageIndex = 0;
        }

        public override void Close(){
            // Tiles are destroyed before the main panel rechecks its new-mission tag and the
            // dialog closes.
            Clear();

            if (GuildMainPanel.instance != null)
                GuildMainPanel.instance.CheckGuildMissionNewTag();

            base.Close();
        }

        #region MissionList

        public void SetMissionList(GuildMissions guildMissions)
        {            
            long[] guildMissionCodes = GuildManager.Instance.GetSpecGuildMissionCodes();
            long[] userMissionCodes = GuildManager.Instance.GetSpecGuildPersonalMissionCodes();
            // Clear runs before any tile is made, so calling SetMissionList again replaces the
            // tiles rather than appending to them.
            Clear();
            
            string guildMissionLimiTime = CorgiStaticStringData.Instance.GetString(LangStringType.guildSystem, "guildMissionLimiTime");

            // Each personal tile gets three calls in order: mission info, then progress, then
            // reward state. The guild tiles below skip the reward call.
            for (int i = 0; i < userMissionCodes.Length; i++)
            {
			    UserMissionPrefab tileSource = NGUITools.AddChild(UserMissionRoot.gameObject, UserMissionPrefab).GetComponent<UserMissionPrefab>();
                tileSource.gameObject.SetActive(true);
				tileSource.Owner = this;
				tileSource.SetMissionInfo(userMissionCodes[i], guildMissions);
				tileSource.CheckProgress(userMissionCodes[i], guildMissions);
				tileSource.RewardCheck(userMissionCodes[i], guildMissions);
            }

            // The remaining time is the reset timestamp minus the current UTC time. For example, a
            // reset 1 day 3 hours 20 minutes away passes 1, 3 and 20 into the localized format. A
            // timestamp of zero or less blanks the label.
            if (guildMissions.GuildPersonalMissionResetTimestamp > 0){
                DateTime utcNow = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
                DateTime resetTime = CorgiTime.ConvertToDatetime(guildMissions.GuildPersonalMissionResetTimestamp);

                TimeSpan tempTimeSpan = resetTime - utcNow;
                UserMissionRemainTime.text = CorgiString.Format(guildMissionLimiTime, tempTimeSpan.Days, tempTimeSpan.Hours, tempTimeSpan.Minutes);
            }
            else
                UserMissionRemainTime.text = string.Empty;

            // Scroll and grid are reset after all tiles are added, so the new children are laid
            // out from the top.
            if (UserMissionScrollView != null)
                UserMissionScrollView.ResetPosition();

			if (UserMissionRoot != null)
				UserMissionRoot.Reposition();

            for (int i = 0; i < guildMissionCodes.Length; i++)
            {
				GuildMissionPrefab tileSource = NGUITools.AddChild(GuildMissionRoot.gameObject, GuildMissionPrefab).GetComponent<GuildMissionPrefab>();

                tileSource.gameObject.SetActive(true);
				tileSource.Owner = this;
				tileSource.SetMissionInfo(guildMissionCodes[i], guildMissions);
                tileSource.CheckProgress(guildMissionCodes[i], guildMissions);
            }

            if (guildMissions.GuildMissionResetTimestamp > 0){
                DateTime utcNow = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());
                DateTime resetTime = CorgiTime.ConvertToDatetime(guildMissions.GuildMissionResetTimestamp);

                TimeSpan tempTimeSpan = resetTime - utcNow;
                GuildMissionRemainTime.text = CorgiString.Format(guildMissionLimiTime, tempTimeSpan.Days, tempTimeSpan.Hours, tempTimeSpan.Minutes);
            }
            else
                GuildMissionRemainTime.text = string.Empty;

			if (GuildMissionScrollView != null)
                GuildMissionScrollView.ResetPosition();

			if (GuildMissionRoot != null)
				GuildMissionRoot.Reposition();

            // SetMissionList never sets panel visibility itself; reopening the stored tab does
            // that.
            switch (_curPageIndex)
            {
                case 0:
                    OnClickUserMissionTab();
                    break;
                
                default:
                    OnClickGuildMissionTab();
                    break;
            }            
        }

        void Clear()
        {
			Transform temp = null;

			// The loop always takes child 0 and never advances i. It ends because
			// NGUITools.Destroy detaches each child from its parent during play, so childCount
			// drops by one per pass.
			for (int i = 0; i < UserMissionRoot.transform.childCount; )
			{
				temp = UserMissionRoot.transform.GetChild(0);

				if (temp == null)
					continue;

				if (temp.gameObject == null)
					continue;

				NGUITools.Destroy(temp.gameObject);

				temp = null;
			}


			// Same removal for the guild grid.
			for (int i = 0; i < GuildMissionRoot.transform.childCount; )
			{
				temp = GuildMissionRoot.transform.GetChild(0);

				if (temp == null)
					continue;

				if (temp.gameObject == null)
					continue;

				NGUITools.Destroy(temp.gameObject);

				temp = null;
			}
        }

        #endregion

        #region Event

        /// <summary>
        /// Shows only the personal panel and records index 0 for the next SetMissionList. The
        /// relayout lets the newly activated grid position its tiles.
        /// </summary>
        public void OnClickUserMissionTab()
        {
            _curPageIndex = 0;
            UserMissionPanel.SetActive(true);
            GuildMissionPanel.SetActive(false);

            if (UserMissionScrollView != null)
                UserMissionScrollView.ResetPosition();

			if (UserMissionRoot != null)
				UserMissionRoot.Reposition();
        }

        public void OnClickGuildMissionTab()
        {
            _curPageIndex = 1;
            UserMissionPanel.SetActive(false);
            GuildMissionPanel.SetActive(true);

			if (GuildMissionScrollView != null)
                GuildMissionScrollView.ResetPosition();

			if (GuildMissionRoot != null)
				GuildMissionRoot.Reposition();
        }
        #endregion
        /// <summary>
        /// Tiles call this with their stored mission code and state. isPersonal picks which popup
        /// fill methods run, and the guild branch makes no reward check call.
        /// </summary>
        public void ShowMissionDetail(long missionCode, Corgi.GameLogic.GuildMissions guildMissions, bool isPersonal)
        {
            if (missionDetailPopup == null)
                return;

            // The popup is reset and opened first, then filled with the mission's info and
            // progress.
            missionDetailPopup.Reset();
            missionDetailPopup.Open();
            if (isPersonal)
            {
                missionDetailPopup.SetUserMissionDetailInfo(missionCode, guildMissions);
                missionDetailPopup.CheckUserMissionProgress(missionCode, guildMissions);
                missionDetailPopup.RewardUserMissionCheck(missionCode, guildMissions);
            }
            else
            {
                missionDetailPopup.SetGuildMissionDetailInfo(missionCode, guildMissions);
                missionDetailPopup.CheckGuildMissionProgress(missionCode, guildMissions);
            }
        }
    }
}

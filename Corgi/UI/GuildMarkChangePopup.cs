/*
 * Lists the guild marks of one achievement category as child items in a grid and sends the
 * selected mark to the server. Each GuildMarkPrefab reports its selection back through
 * curSelectMarkCode and ResetSelect. ChangeButton resubmits the guild's current policy,
 * description and language with the new mark. The reply refreshes the guild info and setting
 * dialogs before the popup closes.
 */
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildMarkChangePopup : DialogBase
    {
        /// <summary>
        /// Updated by GuildMarkPrefab when built for the guild's current mark and when a usable
        /// mark is selected.
        /// </summary>
        private long _curSelectMarkCode;

        private List<GuildMarkPrefab> guildMarkList = new List<GuildMarkPrefab>();

        /// <summary>
        /// Starts at SEASON; SetMarkCategory rebuilds the list only when the category actually
        /// changes.
        /// </summary>
        private GuildAchievementCategory markCategory = GuildAchievementCategory.SEASON;

        public GameObject markPrefab;

        public UIScrollView scrollView;

        public UIGrid grid;

        public long curSelectMarkCode
        {
            get { return _curSelectMarkCode; }
            set { _curSelectMarkCode = value; }
        }

        /// <summary>
        /// The widget type is set before base.Awake, and grid and scroll view fall back to child
        /// components when not assigned.
        /// </summary>
        protected override void Awake()
        {
            this.CorgiWidgetType = UIWidgetType.GuildMarkChangePopup;
            
            if (grid == null)
            {
                grid = gameObject.GetComponentInChildren<UIGrid>();
            }
            if (scrollView == null)
            {
                scrollView = gameObject.GetComponentInChildren<UIScrollView>();
            }
            base.Awake();
        }

        public void ChangeButton()
        {
            GuildInfo info = Singleton<GuildManager>.Instance.MyGuildInfo;

            // Only the mark code changes; policy, description and language are resent from
            // MyGuildInfo as they stand.
            Singleton<GuildManager>.Instance.RequestGuildEditInfo(info.policyCode.ToString(),
                curSelectMarkCode.ToString(), info.desc, info.lang, OnCallbackGuildEditInfo);
        }

        /// <summary>
        /// Refreshes the open info dialog and its achievement popup, passes the new mark to the
        /// setting dialog, and then closes.
        /// </summary>
        private void OnCallbackGuildEditInfo(CodeType resultCode)
        {
            GuildInfoDialog dialog = Singleton<GamePhaseManager>.Instance.GetGuildInfoDialog();
            if (dialog != null)
            {
                dialog.SetDetailInfo();
                dialog.guildAchievePopup.UpdateAchieve();
            }

            GuildSettingDialog setting = Singleton<GamePhaseManager>.Instance.GetGuildSettingDialog();
            if (setting != null)
            {
                setting.ChangeMark(curSelectMarkCode);
            }

            Close();
        }

        /// <summary>
        /// Destroys the old grid children and rebuilds one prefab per mark code, then repositions
        /// the grid and resets scrolling.
        /// </summary>
        public void SetMarkList()
        {
            Clear();
            guildMarkList.Clear();

            int[] markCodeList = Singleton<GuildManager>.Instance.GetGuildMarkCodes(markCategory);
            for (int i = 0; i < markCodeList.Length; i++)
            {
                GameObject markObj = NGUITools.AddChild(grid.gameObject, markPrefab);
                var markPre = markObj.GetComponent<GuildMarkPrefab>();
                markPre.gameObject.SetActive(true);
                markPre.SetMarkInfo(markCodeList[i], this);

                guildMarkList.Add(markPre);
            }

            grid.Reposition();
            scrollView.ResetPosition();
        }

        public void ResetSelect()
        {
            for (int i = 0; i < guildMarkList.Count; i++)
            {
                guildMarkList[i].SelectRelease();
            }
        }

        /// <summary>
        /// The int is cast straight to GuildAchievementCategory, so callers pass the enum's numeric
        /// value.
        /// </summary>
        public void SetMarkCategory(int type)
        {
            if (markCategory == (GuildAchievementCategory) type)
                return;

            this.markCategory = (GuildAchievementCategory) type;
            SetMarkList();
        }

        /// <summary>
        /// The child count is read once up front, and each pass takes the child at index 0.
        /// </summary>
        void Clear()
        {
            Transform child = null;
            int childCount = grid.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                child = grid.transform.GetChild(0);
                if (child == null)
                {
                    continue;
                }

                if (child.gameObject == null)
                {
                    continue;
                }

                NGUITools.Destroy(child.gameObject);
                child = null;
            }
        }
    }
}

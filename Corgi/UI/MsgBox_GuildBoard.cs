/*
 * Fills the guild achievement popup with one prefab row per achievement step, split across three
 * category tabs. GuildAchievePopup.InitAchieve gives each GuildAchieveList the step codes for its
 * category together with the guild's GuildAchievement. Each list then rebuilds its grid and resets
 * its scroll view, while Reset and SwitchTab show one list and hide the others.
 */
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
    using UnityEngine;

    public class GuildAchieveList : MonoBehaviour
    {
        public GameObject achievePrefab;
        public UIScrollView scrollView;
        public UIGrid gridRoot;

        /// <summary>
        /// The template is hidden so that only its copies appear in the grid.
        /// </summary>
        private void Awake()
        {
            if (achievePrefab != null)
            {
                achievePrefab.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: old rows are destroyed, then one copy of the prefab is
        /// added for each step code, activated, and given that step's spec plus the shared
        /// achievement data. An empty array leaves the grid empty.
        /// </summary>
        public void SetAchieveList(long[] achieveList, GuildAchievement achievement)
        {
            Clear();
            for (int i = 0; i < achieveList.Length; ++i)
            {
                var item = NGUITools.AddChild(gridRoot.gameObject, achievePrefab).GetComponent<GuildAchievePrefab>();
                item.gameObject.SetActive(true);
                item.SetAchieveInfo(GuildManager.Instance.GetSpecAchievementStep(achieveList[i]), achievement);
            }

            UpdateScroll();
        }

        public void UpdateScroll()
        {
            // Repositioning the grid and resetting the scroll view lay out the new rows and scroll
            // back to the start.
            gridRoot.repositionNow = true;
            scrollView.ResetPosition();
        }

        private void Clear()
        {
            Transform child = null;
            // The index never advances and child 0 is always taken, so the loop ends only as each
            // destroyed child leaves gridRoot's children.
            for (int i = 0; i < gridRoot.transform.childCount; )
            {
                child = gridRoot.transform.GetChild(0);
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

    public class GuildAchievePopup : MonoBehaviour
    {
        /// 리스트에 넣어주는 컴포넌트들
        public GuildAchieveList[] achieveList = new GuildAchieveList[3];
        public UIToggle[] achieveCategoryTab = new UIToggle[3];

        private int curTabIndex = 0;
        private GuildAchievement _cachedAchievement;
        public bool MyGuildAchievement = false;

        /// <summary>
        /// Null achievement data is ignored and leaves the earlier lists in place. List index i
        /// shows category i + 1, so index 0 holds category 1.
        /// </summary>
        public void InitAchieve(GuildAchievement achievement, bool isMyGuild = true)
        {
            if (achievement == null)
            {
                return;
            }

            _cachedAchievement = achievement;
            MyGuildAchievement = isMyGuild;

            for (int i = 0; i < achieveList.Length; ++i)
            {
                achieveList[i].SetAchieveList(
                    GuildManager.Instance.GetSpecGuildAchievementStepCodes((GuildAchievementCategory) (i + 1)),
                    _cachedAchievement);
            }
        }

        public void UpdateAchieve()
        {
            // A refresh always treats the data as the player's own guild.
            InitAchieve(_cachedAchievement, true);
        }

        /// <summary>
        /// Reactivates the popup, selects the first tab and hides the other lists.
        /// </summary>
        public void Reset()
        {
            gameObject.SetActive(true);
            curTabIndex = 0;
            for (int i = 0; i < achieveList.Length; ++i)
            {
                if (i == 0)
                {
                    achieveCategoryTab[i].value = true;
                    achieveList[i].gameObject.SetActive(true);
                }
                else
                {
                    achieveCategoryTab[i].value = false;
                    achieveList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Selecting the tab that is already shown does nothing.
        /// </summary>
        public void SwitchTab(int tabIndex)
        {
            if (curTabIndex == tabIndex)
            {
                return;
            }

            achieveList[curTabIndex].gameObject.SetActive(false);

            curTabIndex = tabIndex;

            achieveList[curTabIndex].gameObject.SetActive(true);
        }
    }
}

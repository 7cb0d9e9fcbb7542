/*
 * Shows one dungeon group as a popup. SetDungeonList records the group, updates the navigation
 * title, the info panels and the tier button, then uses a static coroutine to fill the explore
 * slot, the dungeon slots and the prev/next neighbours from the scene manager's active group list,
 * and replays the staggered entrance tweens. Page callbacks from the centering widget switch to a
 * stored neighbour: they tween the background colour, tell the scene manager, and run
 * SetDungeonList again. Each background tween starts from the previous target colour held in
 * m_oldTweenColor, and ExitDungeonGroup resets that colour to black.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class DungeonListPanelS2 : PopupBase
    {
        #region serializeField
        [SerializeField]
        private SlotItemDungeon m_slotExplore = null;
        [SerializeField]
        private SlotItemDungeon[] m_aSlotDungeons = null;
        [SerializeField]
        private UICenterOnChild m_centerOnChild = null;
        [SerializeField]
        private UIGrid m_grid = null;
        [SerializeField]
        private UIScrollView m_scrollview = null;
        [SerializeField]
        private GameObject m_goTitleTween = null;
        [SerializeField]
        private UIDungeonGroupInfo m_UIDungeonGroupInfoNormal = null;
        [SerializeField]
        private UIDungeonGroupInfo m_UIDungeonGroupInfoHeroic = null;
        [SerializeField]
        private UIDungeonGroupInfo m_UIDungeonGroupInfoTier = null;
        /// <summary>
        /// Every tween in this array gets the same from/to colour pair in TweenBG, so all tinted
        /// widgets change together.
        /// </summary>
        [SerializeField]
        private TweenColor[] m_tweenColor = null;

        [System.Serializable]
        public class DungeonGroupBGClor
        {
            public long dungeonGroupCode;
            public Color bgColor = Color.black;
        }
        [SerializeField]
        private DungeonGroupBGClor[] m_DungeonGroupBGColor = null;
        [SerializeField]
        private ExploreCharacterIconList m_CharacterIconList = null;

        [SerializeField]
        private UIButton m_bntTier = null;
        #endregion // serializeField

        #region field
        /// <summary>
        /// Group currently shown; UpdateExplore, UpdateExploreCharacterIconList and
        /// OpenTierDungeonGroup all read it.
        /// </summary>
        private SpecDungeonGroupInfo m_dungeonGroupInfo = null;

        /// <summary>
        /// Neighbours of the shown group in the active list, recomputed on every fill; null at
        /// either end of the list.
        /// </summary>
        private SpecDungeonGroupInfo m_prevDungeonGroupInfo = null;
        private SpecDungeonGroupInfo m_nextDungeonGroupInfo = null;

        /// <summary>
        /// Target colour of the last background tween, used as the start colour of the next one.
        /// </summary>
        Color m_oldTweenColor = Color.black;

        #endregion // field

        #region mono
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.DungeonListS2;
            base.Awake();

            this.SetCloseBasePopup(true);

            if (null != m_centerOnChild)
            {
                // Page changes from the centering widget are routed to the neighbour callbacks:
                // onNextPage calls OnPrevPageCallback and onPrevPage calls OnNextPageCallback.
                m_centerOnChild.onNextPage = this.OnPrevPageCallback;
                m_centerOnChild.onPrevPage = this.OnNextPageCallback;
            }

            // All slots are switched on once here. Later passes in this class toggle the explore
            // slot and hide dungeon slots the shown group does not use.
            this.OnCreateSlotDungeon();
        }
        #endregion // mono

        #region method
        public override void Open()
        {
            base.Open();
        }

        /// <summary>
        /// Resets the tween start colour, so the next group opened fades in from black, then closes
        /// and notifies the scene manager if one is present.
        /// </summary>
        public void ExitDungeonGroup()
        {
            m_oldTweenColor = Color.black;
            this.Close();
            NewWorldmapSceneManager mng = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
            if (null != mng)
            {
                mng.OnDungeonListClose();
            }
        }
        /// <summary>
        /// Escape takes the same exit path as leaving the group directly.
        /// </summary>
        public override void OnClickEscape()
        {
            ExitDungeonGroup();
        }

        /// <summary>
        /// Activates the explore slot and every non-null dungeon slot; null entries in the array
        /// are skipped.
        /// </summary>
        private void OnCreateSlotDungeon()
        {
            if (null != m_slotExplore)
            {
                m_slotExplore.gameObject.SetActive(true);
            }

            if (null != m_aSlotDungeons)
            {
                for (int i = 0; i < m_aSlotDungeons.Length; ++i)
                {
                    SlotItemDungeon slot = m_aSlotDungeons[i];
                    if (null == slot)
                    {
                        continue;
                    }

                    slot.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Linear search that returns the colour of the first entry whose code matches; black when
        /// the array is null or nothing matches.
        /// </summary>
        private Color GetDungeonBGColor(long dungeonBGColor)
        {
            if (null == m_DungeonGroupBGColor)
            {
                return Color.black;
            }

            foreach (var info in m_DungeonGroupBGColor)
            {
                if (null == info)
                {
                    continue;
                }

                if (info.dungeonGroupCode != dungeonBGColor)
                {
                    continue;
                }

                return info.bgColor;
            }

            return Color.black;
        }

        /// <summary>
        /// For example, going from a group with a red entry to one with no entry tweens red to
        /// black over 0.35 s. ResetToBeginning rewinds the tween so it replays even if it has
        /// already finished. The old colour is updated only when the tween array exists.
        /// </summary>
        public void TweenBG(long dungeonGroupColor)
        {
            if (null != m_tweenColor)
            {
                Color c = GetDungeonBGColor(dungeonGroupColor);
                for (int i = 0; i < m_tweenColor.Length; ++i)
                {
                    TweenColor tw = m_tweenColor[i];
                    if (null != tw)
                    {
                        tw.duration = 0.35f;
                        tw.from = m_oldTweenColor;
                        tw.to = c;
                        tw.ResetToBeginning();
                        tw.Play();
                    }
                }
                m_oldTweenColor = c;
            }
        }

        public void OpenWithTween()
        {
            this.Open();
            OnTween();
        }

        /// <summary>
        /// Staggers the entrance animation by 0.1 s steps. The title starts at 0 s, the explore
        /// slot at 0.1 s, and dungeon slots at 0.2 s, 0.3 s, 0.4 s and so on. Hidden slots still
        /// take a step, but null slots do not.
        /// </summary>
        private void OnTween()
        {
            const float delay = 0.1f;
            float start = 0;
            if (null != m_goTitleTween)
            {
                TweenAlpha twAlpha = m_goTitleTween.GetComponent<TweenAlpha>();
                if (twAlpha != null)
                {
                    twAlpha.delay = start;
                    twAlpha.ResetToBeginning();
                    twAlpha.Play();
                }

                TweenPosition twPosition = m_goTitleTween.GetComponent<TweenPosition>();
                if (twPosition != null)
                {
                    twPosition.delay = start;
                    twPosition.ResetToBeginning();
                    twPosition.Play();
                }
            }

            start += delay;
            if (null != m_slotExplore)
            {
                m_slotExplore.SetTweenStartDelay(start);
                m_slotExplore.TweenPlay();
            }

            start += delay;
            if (null != m_aSlotDungeons)
            {
                for (int i = 0; i < m_aSlotDungeons.Length; ++i)
                {
                    SlotItemDungeon slot = m_aSlotDungeons[i];
                    if (null == slot)
                    {
                        continue;
                    }

                    slot.SetTweenStartDelay(start);
                    // The delay is advanced after it is assigned, so each later non-null slot
                    // starts 0.1 s after the previous one.
                    start += delay;
                    slot.TweenPlay();
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no neighbour on this side. Otherwise the order is background,
        /// then scene manager, then SetDungeonList, which recomputes the neighbours around the new
        /// group.
        /// </summary>
        private void OnPrevPageCallback(GameObject centeredObject)
        {
            if (null != m_prevDungeonGroupInfo)
            {
                TweenBG(m_prevDungeonGroupInfo.code);
                NewWorldmapSceneManager mng = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
                if (null != mng)
                {
                    mng.MoveDungeonGroupS2(m_prevDungeonGroupInfo.code);
                }
                SetDungeonList(m_prevDungeonGroupInfo);
            }
        }
        private void OnNextPageCallback(GameObject centeredObject)
        {
            if (null != m_nextDungeonGroupInfo)
            {
                TweenBG(m_nextDungeonGroupInfo.code);
                NewWorldmapSceneManager mng = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
                if (null != mng)
                {
                    mng.MoveDungeonGroupS2(m_nextDungeonGroupInfo.code);
                }
                SetDungeonList(m_nextDungeonGroupInfo);
            }
        }

        private IEnumerator OnCrtReposition()
        {
            yield return 0;

            if (null != m_scrollview)
            {
                m_scrollview.ResetPosition();
            }

            if (null != m_grid)
            {
                m_grid.Reposition();
            }
        }

        /// <summary>
        /// The normal info panel is always shown here, and the heroic and tier panels are hidden.
        /// The tier button is visible only when the player reports an active tier dungeon for this
        /// group.
        /// </summary>
        public void SetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
        {
            m_dungeonGroupInfo = dungeonGroupInfo;

            GlobalNavigationManager gnv = GamePhaseManager.Instance.GetGNB();
            if (null != gnv)
            {
                gnv.Title = dungeonGroupInfo.name;
            }

            if (null != m_UIDungeonGroupInfoNormal)
            {
                m_UIDungeonGroupInfoNormal.gameObject.SetActive(true);
            }

            if (null != m_UIDungeonGroupInfoHeroic)
            {
                m_UIDungeonGroupInfoHeroic.gameObject.SetActive(false);
            }

            if(null != m_UIDungeonGroupInfoTier)
            {
                m_UIDungeonGroupInfoTier.gameObject.SetActive(false);
            }

            if (null != m_bntTier && null != dungeonGroupInfo)
            {
                bool isActiveTier = Player.Instance.IsActiveTierDungeon(dungeonGroupInfo.code);
                m_bntTier.gameObject.SetActive(isActiveTier);
            }

            // Any pending fill is ended before a new one starts, so fast page changes do not fill
            // the slots from an older group.
            StaticCoroutine.EndCoroutine("OnCrtSetDungeonList");
            StaticCoroutine.DoCoroutine(OnCrtSetDungeonList(dungeonGroupInfo));
        }
        /// <summary>
        /// The whole fill runs synchronously on the coroutine's first step; the single yield only
        /// ends the coroutine a frame later.
        /// </summary>
        private IEnumerator OnCrtSetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
        {
            long dungeonCode = dungeonGroupInfo.Code;

            OnSetDungeonList(dungeonGroupInfo);
            yield return 0;
        }
        /// <summary>
        /// Publishes the group code and map id on GamePhaseManager, finds the neighbours, and then
        /// fills the explore slot and the dungeon slots.
        /// </summary>
        private void OnSetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
        {
            NewWorldmapSceneManager mng = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();
            GamePhaseManager.Instance.ActiveDungeonGroupCode = dungeonGroupInfo.Code;
            GamePhaseManager.Instance.ActiveMapID = dungeonGroupInfo.mapId;

            // Both neighbours are cleared first, so a group that is not in the active list leaves
            // paging disabled in both directions.
            m_prevDungeonGroupInfo = null;
			m_nextDungeonGroupInfo = null;
            List<SpecDungeonGroupInfo> dungeonGroupInfos = null;
            // The Normal worldmap type uses the normal group list; every other type uses the
            // heroic list.
            if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Normal)
            {
                dungeonGroupInfos = mng.ActiveNormalDungeonGroupsS2;
            }
            else
            {
                dungeonGroupInfos = mng.ActiveHeroicDungeonGroupsS2;
            }

            // For example, with the groups [A, B, C] and B shown, prev becomes A and next becomes
            // C. With A shown, prev stays null and next becomes B.
            for (int i = 0; i < dungeonGroupInfos.Count; ++i)
            {
                SpecDungeonGroupInfo info = dungeonGroupInfos[i];
                if (info.Code != dungeonGroupInfo.Code)
                {
                    continue;
                }

                int prev = i - 1;
                int next = i + 1;

                if (0 <= prev)
                {
                    m_prevDungeonGroupInfo = dungeonGroupInfos[prev];
                }
                if (next < dungeonGroupInfos.Count)
                {
                    m_nextDungeonGroupInfo = dungeonGroupInfos[next];
                }

                break;
            }

            if(null != m_UIDungeonGroupInfoNormal)
            {
                m_UIDungeonGroupInfoNormal.Set(dungeonGroupInfo);
            }

            // The explore slot is visible only when the player has an explore dungeon for this
            // group; UpdateExplore repeats this check later.
            bool bHaveExploreDungeon = Player.Instance.HaveExploreDungeon(dungeonGroupInfo.Code);
            if(null != m_slotExplore)
            {
                m_slotExplore.worldSceneManager = mng;
                m_slotExplore.SetExploreGroupInfo(m_dungeonGroupInfo);
                m_slotExplore.gameObject.SetActive(bHaveExploreDungeon);
            }
            UpdateExploreCharacterIconList();

            // For example, with 2 dungeon codes and 4 slots, slots 0 and 1 are filled and shown,
            // and slots 2 and 3 are hidden.
            int countDungeon = -1;
			{
				countDungeon = dungeonGroupInfo.dungeonCodeList.Count;
			}
            int countSlot = null != m_aSlotDungeons ? m_aSlotDungeons.Length : 0;
            for (int i = 0; i < countSlot; ++i)
            {
                if (i >= countDungeon)
                {
                    if (null != m_aSlotDungeons[i])
                    {
                        m_aSlotDungeons[i].gameObject.SetActive(false);
                    }
                    continue;
                }
                long code = -1;
                SpecDungeonInfo dungeonInfo = null;
                // The same code list is read in both branches; only the static data table differs.
                // Heroic uses "heroicDungeonInfo" and any other type uses "dungeonInfo".
                if (GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Heroic)
                {
                    code = dungeonGroupInfo.dungeonCodeList[i];
                    dungeonInfo = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("heroicDungeonInfo", code);
                }
                else
                {
                    code = dungeonGroupInfo.dungeonCodeList[i];
                    dungeonInfo = (SpecDungeonInfo)CorgiStaticData.Instance.GetData("dungeonInfo", code);
                }

                SlotItemDungeon slot = m_aSlotDungeons[i];
                if (null != slot)
                {
                    slot.gameObject.SetActive(true);
                    slot.worldSceneManager = mng;
                    slot.SetDungeonInfoS2(code, dungeonInfo);
                }
            }
            // Entrance tweens replay after every fill, including fills caused by page changes.
            OnTween();
        }

        /// <summary>
        /// Returns early until a group has been shown; afterwards it refreshes the explore slot and
        /// the character icons without rebuilding the dungeon slots.
        /// </summary>
        public void UpdateExplore()
        {
            if (null == m_dungeonGroupInfo)
            {
                return;
            }

            bool bHaveExploreDungeon = Player.Instance.HaveExploreDungeon(m_dungeonGroupInfo.Code);
            if (null != m_slotExplore)
            {
                m_slotExplore.SetExploreGroupInfo(m_dungeonGroupInfo);
                m_slotExplore.gameObject.SetActive(bHaveExploreDungeon);
            }
            UpdateExploreCharacterIconList();
        }

        /// <summary>
        /// Collects the character type of every character that has an ExploreId and whose
        /// ExploreDungeonGroupCode equals the shown group's code. The list object is hidden when no
        /// character matches, but it still receives the empty list, so stale icons are cleared.
        /// </summary>
        public void UpdateExploreCharacterIconList()
        {
            if (null != m_CharacterIconList && null != Player.Instance && null != Player.Instance.CharList)
            {
                List<CharacterType> newList = new List<CharacterType>();
                for (int i = 0; i < Player.Instance.CharList.Count; ++i)
                {
                    CharacterItem ch = Player.Instance.CharList[i];
                    if (null == ch || null == ch.ExploreId)
                    {
                        continue;
                    }

                    if (m_dungeonGroupInfo.code != ch.ExploreDungeonGroupCode)
                    {
                        continue;
                    }

                    newList.Add(ch.CharType);
                }

                m_CharacterIconList.gameObject.SetActive(newList.Count > 0);
                m_CharacterIconList.SetCharacterIcon(newList);
            }
        }

        /// <summary>
        /// Acts only when the tier panel exists and a group has been shown. It closes this popup
        /// first and then opens the tier panel for the group's tierDungeonGroupCode.
        /// </summary>
        public void OpenTierDungeonGroup()
        {
            UnityEngine.Debug.Log("OpenTierDungeonGroup");
            TierDungeonGroupPanel panel = GamePhaseManager.Instance.GetTierDungeonGroupPanel();
            if(null == panel)
            {
                return;
            }

            if(null != m_dungeonGroupInfo)
            {
                Close();
                
                panel.SetTierDungeonGroup(m_dungeonGroupInfo.tierDungeonGroupCode);
                panel.Open();
            }
        }
        #endregion // method
    }
}

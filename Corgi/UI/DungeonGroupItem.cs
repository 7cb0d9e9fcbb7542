/*
 * Builds the world-map dungeon buttons by cloning hidden template SlotItemDungeon objects, setting
 * each clone up from static spec tables and player state, and recording it in slotDungeonList.
 * Each of the three builders (SetDungeonList, SetSpecialDungeonList, SetSpecialDungeonGroupList)
 * first destroys the previous clones, so only one set exists at a time. The two special builders
 * end by repositioning the grids one frame later through CoReposition. The class also runs a paged
 * term-dungeon carousel: centering callbacks, arrow clicks and the OnCrtLoop timer all move the
 * DotIndicator page and keep the shown monster model on the same page. A rank tip hides itself
 * five seconds after it is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class DungeonGroupItem : MonoBehaviour
    {
        /// <summary>
        /// Passed on to every slot this component creates.
        /// </summary>
        [HideInInspector]
        public NewWorldmapSceneManager worldSceneManager;
        /// <summary>
        /// Parent of the slots built by SetDungeonList and SetSpecialDungeonList; CoReposition lays
        /// it out once the new children are in place.
        /// </summary>
        public UIGrid grid;
        public UIGrid gridTerm;
        /// <summary>
        /// Its callbacks are wired in Awake. SetTerm turns it off while a per-slot centerer jumps
        /// to a page, and DisableTermUICenterOnChild turns it back on 0.5 s later.
        /// </summary>
        public UICenterOnChildEx centerOnChildTerm;
        /// <summary>
        /// Parent of the vertical menu built by SetSpecialDungeonGroupList, whose entries get
        /// explicit local positions instead of grid layout.
        /// </summary>
        public Transform m_rootSpecialDungeon;
        /// <summary>
        /// Templates only: Awake deactivates them, and the builders copy them with Instantiate,
        /// then activate each copy.
        /// </summary>
        public SlotItemDungeon baseSlotDungeon;
        public SlotItemDungeon exploreSlotDungeon;
        public SlotItemDungeon slotSpecialDungeonGroup;
        public SlotItemDungeon slotAbyssDungeonGroup;
        public SlotItemDungeon slotSubStory;
        public SlotItemDungeon slotTermDungeon;
        /// <summary>
        /// Current is the carousel page shared by the change callback, the arrow clicks, the auto
        /// loop and the monster model set.
        /// </summary>
        public DotIndicator dotIndicatorTermDungeon;
        public GameObject m_rootTermDungeon;
        public UIScrollView m_termScollView;
        public MonsterModelSet m_MonsterModelSet;
        /// <summary>
        /// Every clone made by the three builders; each builder destroys these clones and clears
        /// the list before it adds new ones.
        /// </summary>
        private List<SlotItemDungeon> slotDungeonList = new List<SlotItemDungeon>();
        /// <summary>
        /// Term slots that SetTerm searches by their Index to find the one to center.
        /// </summary>
        private List<SlotItemDungeon> listTerm = new List<SlotItemDungeon>();
        /// <summary>
        /// Set only by SetDungeonList; both special builders reset it to null.
        /// </summary>
        public SpecDungeonGroupInfo cachedDungeonGroupInfo;
        public UIButton btnRight;
        public UIButton btnLeft;
        public GameObject rankTipObj;
        public UILabel rankTipText;
        public GameObject m_goInfoBtn;
        /// <summary>
        /// Set by OnCrtLoop just before it changes the page, so that the next OnChangeCallback
        /// skips StopAllCoroutines and the loop keeps running; that callback clears it again.
        /// </summary>
        private bool m_isAutoLoop;
        /// <summary>
        /// True from a page change or an arrow click until OnFinishedCallback; arrow clicks are
        /// ignored while it is set.
        /// </summary>
        private bool isDraging;

        private void OnDestroy()
        {
            cachedDungeonGroupInfo = null;
        }

        void Awake()
        {
            // Each template is null-checked, so an instance that leaves a template unassigned
            // still wakes up without error.
            if (baseSlotDungeon)
            {
                baseSlotDungeon.gameObject.SetActive(false);
            }
            if (exploreSlotDungeon)
            {
                exploreSlotDungeon.gameObject.SetActive(false);
            }
            if (slotSpecialDungeonGroup)
            {
                slotSpecialDungeonGroup.gameObject.SetActive(false);
            }
            if (slotAbyssDungeonGroup)
            {
                slotAbyssDungeonGroup.gameObject.SetActive(false);
            }
            if (slotSubStory)
            {
                slotSubStory.gameObject.SetActive(false);
            }
            if (slotTermDungeon)
            {
                slotTermDungeon.gameObject.SetActive(false);
            }
            if (rankTipObj != null)
            {
                rankTipObj.SetActive(false);
            }

            // Hooks the carousel callbacks once, before any page change can fire.
            if (centerOnChildTerm != null)
            {
                centerOnChildTerm.onChangePage = OnChangeCallback;
                centerOnChildTerm.onNextPage = OnNextCallback;
                centerOnChildTerm.onPrevPage = OnPrevCallback;
                centerOnChildTerm.onCenter = OnCenterCallback;
                centerOnChildTerm.onFinished = OnFinishedCallback;
            }
        }

        /// <summary>
        /// Advances the carousel every 3 seconds and wraps at the end: with MaxCount 4 and Current
        /// 3, Page becomes 4, which is not below 4, so it resets to 0. It runs until the
        /// component's coroutines are stopped.
        /// </summary>
        System.Collections.IEnumerator OnCrtLoop()
        {
            while (true)
            {
                yield return new WaitForSeconds(3);
                int Page = dotIndicatorTermDungeon.Current + 1;
                if (dotIndicatorTermDungeon.MaxCount <= Page)
                {
                    Page = 0;
                }

                m_isAutoLoop = true;
                SetTerm(Page);
            }
        }
        /// <summary>
        /// Runs on every page change. A change that OnCrtLoop did not flag stops all coroutines on
        /// this component, which ends the auto loop and also any pending rank-tip hide or
        /// reposition.
        /// </summary>
        void OnChangeCallback(GameObject centeredObject, Transform closet)
        {
            if (!m_isAutoLoop)
            {
                StopAllCoroutines();
            }

            m_isAutoLoop = false;
            isDraging = true;

            // isDraging stays set even when nothing is centered, so the arrows remain blocked
            // until OnFinishedCallback.
            if (null == centeredObject)
            {
                return;
            }

            // The closest transform's slot supplies the page index, which the indicator and the
            // monster model then follow.
            SlotItemDungeon slot = closet.gameObject.GetComponent<SlotItemDungeon>();
            dotIndicatorTermDungeon.MaxCount = dotIndicatorTermDungeon.MaxCount;
            dotIndicatorTermDungeon.Current = slot.Index;
            m_MonsterModelSet.ActiveMonster(slot.Index);

            // Both arrows are shown, then the left one is hidden on the first page and the right
            // one on the last page. With MaxCount 1 and Index 0, both are hidden.
            if (null != btnLeft && null != btnRight)
            {
                btnLeft.gameObject.SetActive(true);
                btnRight.gameObject.SetActive(true);

                if (slot.Index == 0)
                {
                    btnLeft.gameObject.SetActive(false);
                }
                if (slot.Index == dotIndicatorTermDungeon.MaxCount - 1)
                {
                    btnRight.gameObject.SetActive(false);
                }
            }
        }
        void OnNextCallback(GameObject centeredObject, Transform closet)
        {
        }
        void OnPrevCallback(GameObject centeredObject, Transform closet)
        {
        }
        void OnCenterCallback(GameObject centeredObject)
        {
            if (null == centeredObject)
            {
                return;
            }
        }

        /// <summary>
        /// The centering has ended, so arrow clicks are accepted again.
        /// </summary>
        void OnFinishedCallback()
        {
            isDraging = false;
        }

        /// <summary>
        /// Stopping the pending hide first means that showing the tip again restarts the full
        /// five-second countdown instead of letting an earlier one cut it short.
        /// </summary>
        public void SetRankTip(bool isActive)
        {
            StopCoroutine("RankTipActive");

            rankTipObj.SetActive(isActive);
            if (!isActive)
            {
                return;
            }

            // A limit above 1 fills the format with the current and the previous rank labels. For
            // example, MyRankLimit 3 reads the keys "rankLimit3" and "rankLimit2". A limit of 1 or
            // lower shows the no-limit text instead.
            int rankLimit = Singleton<Player>.Instance.MyRankLimit;
            if (rankLimit > 1)
            {
                string tipString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "labelString_RankingLimited");
                string curRank = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "rankLimit" + Singleton<Player>.Instance.MyRankLimit);
                string preRank = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "rankLimit" + (Singleton<Player>.Instance.MyRankLimit - 1));
                rankTipText.text = CorgiString.Format(tipString, curRank, preRank);
            }
            else
            {
                string tipString = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "labelString_RankingNoLimited");
                rankTipText.text = tipString;
            }

            // Started by name so that StopCoroutine("RankTipActive") above can cancel it.
            StartCoroutine("RankTipActive");
        }

        System.Collections.IEnumerator RankTipActive()
        {
            yield return new WaitForSeconds(5);
            rankTipObj.SetActive(false);
        }
        /// <summary>
        /// Rebuilds the grid for one normal or heroic group: one slot per dungeon code, and then an
        /// explore slot if the player has one for this group. The term root and the info button are
        /// hidden because they belong to the special menu.
        /// </summary>
        public void SetDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
        {
            cachedDungeonGroupInfo = dungeonGroupInfo;

            if (null != m_rootTermDungeon)
            {
                m_rootTermDungeon.SetActive(false);
            }
            if (null != m_goInfoBtn)
            {
                m_goInfoBtn.SetActive(false);
            }

            foreach (SlotItemDungeon slot in slotDungeonList)
            {
                GameObject.Destroy(slot.gameObject);
            }
            slotDungeonList.Clear();

            bool isHide = false;
            // While the group is being explored, no regular slots are made and only the explore
            // slot below can appear.
            isHide = Singleton<GamePhaseManager>.Instance.IsExploring(dungeonGroupInfo.Code);

            // 참조 던전 리스트 순회 ---------
            int count = -1;
            count = dungeonGroupInfo.dungeonCodeList.Count;

            float tweenDelay = 0.1f;
            for (int i = 0; i < count; ++i)
            {
                long dungeonInfoCode = -1;
                SpecDungeonInfo dungeonInfo = null;
                // Heroic maps read the same code from the "heroicDungeonInfo" table, and every
                // other map type reads it from "dungeonInfo".
                if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic)
                {
                    dungeonInfoCode = dungeonGroupInfo.dungeonCodeList[i];
                    dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("heroicDungeonInfo", dungeonInfoCode);
                }
                else
                {
                    dungeonInfoCode = dungeonGroupInfo.dungeonCodeList[i];
                    dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("dungeonInfo", dungeonInfoCode);
                }

                // 파견/탐색버튼 인 경우는 별도로 만들기 때문에 정규화된 슬롯은 제거 한다.
                if (!isHide)
                {
                    // Assigning Transform.parent keeps the world transform, so the local scale is
                    // reset to one after the clone is placed under the grid.
                    GameObject slot = Instantiate(baseSlotDungeon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = grid.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);

                    // The tutorial tag carries the list index, so each dungeon button gets its own
                    // tag.
                    slot.SetTutorialTag(CorgiTutorialTag.WORLDMAP_DUNGEON_BUTTON_PREFIX, i);

                    SlotItemDungeon slotDungeon = slot.GetComponent<SlotItemDungeon>();
                    slotDungeon.worldSceneManager = worldSceneManager;
                    slotDungeon.SetDungeonInfo(dungeonInfoCode, dungeonInfo);
                    // Staggers the entry tweens. For three dungeons plus an explore slot, the
                    // delays are 0.1, 0.12, 0.14 and 0.16.
                    slotDungeon.SetTweenStartDelay(tweenDelay);
                    tweenDelay += 0.02f;
                    slotDungeonList.Add(slotDungeon);
                }
            }

            // 노멀 - 던전 그룹에 대한 탐색 물건이 있는 경우만 생성 한다.
            if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Normal)
            {
                bool have = Singleton<Player>.Instance.HaveExploreDungeonNormal(dungeonGroupInfo.Code);
                if (have && Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Normal && exploreSlotDungeon != null)
                {
                    GameObject slot = Instantiate(exploreSlotDungeon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = grid.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);
                    slot.SetTutorialTag(CorgiTutorialTag.WORLDMAP_EXPLORE_BUTTON);

                    SlotItemDungeon slotDungeon = slot.GetComponent<SlotItemDungeon>();
                    slotDungeon.worldSceneManager = worldSceneManager;
                    slotDungeon.SetExploreInfo(dungeonGroupInfo.code, dungeonGroupInfo);

                    slotDungeon.SetTweenStartDelay(tweenDelay);
                    tweenDelay += 0.02f;

                    slotDungeonList.Add(slotDungeon);
                }
            }
            else if (Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic)
            {
                bool have = Singleton<Player>.Instance.HaveExploreHeroicDungeon(dungeonGroupInfo.code);
                if (have && Singleton<GamePhaseManager>.Instance.ActiveWorldmapType == WorldmapType.Heroic && exploreSlotDungeon != null)
                {
                    GameObject slot = Instantiate(exploreSlotDungeon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    slot.transform.parent = grid.transform;
                    slot.transform.localScale = Vector3.one;
                    slot.SetActive(true);
                    slot.SetTutorialTag(CorgiTutorialTag.WORLDMAP_EXPLORE_BUTTON);

                    SlotItemDungeon slotDungeon = slot.GetComponent<SlotItemDungeon>();
                    slotDungeon.worldSceneManager = worldSceneManager;
                    slotDungeon.SetExploreInfo(dungeonGroupInfo.code, dungeonGroupInfo);

                    slotDungeon.SetTweenStartDelay(tweenDelay);
                    tweenDelay += 0.02f;

                    slotDungeonList.Add(slotDungeon);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid for one special group: a title slot first, then one slot for each
        /// dungeon code in the group. Viewing the group also clears its "new" mark.
        /// </summary>
        public void SetSpecialDungeonList(SpecDungeonGroupInfo dungeonGroupInfo)
        {
            if (null != m_rootTermDungeon)
            {
                m_rootTermDungeon.SetActive(false);
            }
            cachedDungeonGroupInfo = null;

            foreach (SlotItemDungeon slot in slotDungeonList)
            {
                GameObject.Destroy(slot.gameObject);
            }
            slotDungeonList.Clear();

            if (m_goInfoBtn)
            {
                m_goInfoBtn.SetActive(false);
            }


            GameObject gameObject = Instantiate(slotSpecialDungeonGroup.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            gameObject.transform.parent = grid.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.SetActive(true);

            SlotItemDungeon slotDungeon = gameObject.GetComponent<SlotItemDungeon>();
            slotDungeon.worldSceneManager = worldSceneManager;
            slotDungeon.SetSpecialDungeonGroupInfo_Title(0, dungeonGroupInfo);
            slotDungeonList.Add(slotDungeon);

            // 참조 던전 리스트 순회 ---------
            for (int i = 0, count = dungeonGroupInfo.dungeonCodeList.Count; i < count; ++i)
            {
                long dungeonInfoCode = dungeonGroupInfo.dungeonCodeList[i];
                SpecDungeonInfo dungeonInfo = null;
                dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("dungeonInfo", dungeonInfoCode);
                // Each code is looked up in dungeonInfo, then termDungeonInfo, then
                // periodicDungeonInfo, then heroicDungeonInfo, and the first table that returns
                // data wins. If none match, the slot is still made and gets null as its info.
                if (null == dungeonInfo)
                {
                    dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("termDungeonInfo", dungeonInfoCode);
                }
                if (null == dungeonInfo)
                {
                    dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("periodicDungeonInfo", dungeonInfoCode);
                }
                if (null == dungeonInfo)
                {
                    dungeonInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonInfo>("heroicDungeonInfo", dungeonInfoCode);
                }

                GameObject slot = Instantiate(baseSlotDungeon.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                slot.transform.parent = grid.transform;
                slot.transform.localScale = Vector3.one;
                slot.SetActive(true);

                SlotItemDungeon SlotDungeon = slot.GetComponent<SlotItemDungeon>();
                SlotDungeon.worldSceneManager = worldSceneManager;
                SlotDungeon.SetTermDungeonInfo(dungeonInfoCode, dungeonInfo);
                slotDungeonList.Add(SlotDungeon);
            }

            // Only the first term entry and the first periodic entry with this group code lose
            // their new flag, because the loops break at the first match.
            foreach (var item in Singleton<Player>.Instance.TermDungeonList)
            {
                if (item.dungeonGroupCode == dungeonGroupInfo.Code)
                {
                    item.isNew = false;
                    break;
                }
            }

            foreach (var item in Singleton<Player>.Instance.PeriodDungeonList)
            {
                if (item.dungeonGroupCode == dungeonGroupInfo.Code)
                {
                    item.isNew = false;
                    break;
                }
            }

            // Layout waits one frame; see CoReposition.
            StartCoroutine("CoReposition");
        }

        /// <summary>
        /// Builds the special-dungeon menu from the top down: abyss, sub-story, periodic groups
        /// open at the moment, the current term group, and then the info button. Each entry sits
        /// 100 units below the one before, starting at y 230. It returns the number of slots
        /// created. For example, with two open periodic groups and a visible term group, the slots
        /// sit at 230, 130, 30, -70 and -170, the info button at -270, and it returns 5.
        /// </summary>
        public int SetSpecialDungeonGroupList()
        {
            if (null != m_rootTermDungeon)
            {
                m_rootTermDungeon.SetActive(true);
            }
            cachedDungeonGroupInfo = null;
            foreach (SlotItemDungeon slot in slotDungeonList)
            {
                GameObject.Destroy(slot.gameObject);
            }
            slotDungeonList.Clear();
            listTerm.Clear();

            int count = 0;

            // The term group shown here is the first termDungeonGroup of spec map 1.
            SpecDungeon.DungeonSpecMap map = Singleton<CorgiStaticData>.Instance.GetMap(1L);

            float posY = 230;

            int abyssClearNormalDungeonCode = Singleton<CorgiStaticData>.Instance.GetConfig("AbyssEntryConditionDungeonCode");

            PeriodicDungeonInfo periodicDungeonInfo = new PeriodicDungeonInfo();
            var periodicDungeonGroupInfo = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonGroupInfo>("periodicDungeonGroup", periodicDungeonInfo.dungeonGroupCode) as SpecDungeonGroupInfo;

            GameObject goAbyss = Instantiate(slotAbyssDungeonGroup.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            goAbyss.transform.parent = m_rootSpecialDungeon.transform;
            goAbyss.transform.localScale = Vector3.one;
            goAbyss.SetActive(true);
            count++;

            SlotItemDungeon slotAbyssDungeon = goAbyss.GetComponent<SlotItemDungeon>();
            slotAbyssDungeon.worldSceneManager = worldSceneManager;
            slotAbyssDungeon.SetAbyssDungeonInfo();
            // Abyss is playable only after the player clears the normal dungeon named by the
            // AbyssEntryConditionDungeonCode config; only then does the label show the highest
            // cleared floor.
            slotAbyssDungeon.SetAbyssEnable(Singleton<Player>.Instance.IsClearNormalDungeon(abyssClearNormalDungeonCode));

            slotDungeonList.Add(slotAbyssDungeon);

            if (Singleton<Player>.Instance.IsClearNormalDungeon(abyssClearNormalDungeonCode))
            {
                string labelStr = GameDataString.GetLabelString("labelString_AbyssRecord");
                int nFloor = Singleton<Player>.Instance.AbyssInfo.nHighestClearFloor;
                slotAbyssDungeon.labelRemindTime.enabled = true;
                slotAbyssDungeon.labelRemindTime.text = CorgiString.Format(labelStr, nFloor);
            }

            goAbyss.transform.localPosition = new Vector3(0, posY, 0);
            posY -= 100;

            int subStoryclearDungeonCode = Singleton<CorgiStaticData>.Instance.GetConfig("SubStoryEntryConditionDungeonCode");


            GameObject goSubStory = Instantiate(slotSubStory.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            goSubStory.transform.parent = m_rootSpecialDungeon.transform;
            goSubStory.transform.localScale = Vector3.one;
            goSubStory.SetActive(true);
            count++;

            SlotItemDungeon slotSubStoryDungeon = goSubStory.GetComponent<SlotItemDungeon>();
            slotSubStoryDungeon.worldSceneManager = worldSceneManager;
            slotSubStoryDungeon.setSubSroty();
            // Sub-story uses the same gate, but with its own configured dungeon code.
            slotSubStoryDungeon.SetSubStoryEnable(Singleton<Player>.Instance.IsClearNormalDungeon(subStoryclearDungeonCode));

            slotDungeonList.Add(slotSubStoryDungeon);

            goSubStory.transform.localPosition = new Vector3(0, posY, 0);
            posY -= 100;
            // Periodic

            List<PeriodicDungeonInfo> periodList = Singleton<Player>.Instance.GetPeriodicDungeonList();
            if (periodList != null)
            {
                foreach (var item in periodList)
                {
                    var info = Singleton<CorgiStaticData>.Instance.GetData<SpecDungeonGroupInfo>("periodicDungeonGroup", item.dungeonGroupCode) as SpecDungeonGroupInfo;
                    // Groups with no spec entry are skipped, and so are groups whose window does
                    // not contain the server time; both ends of the window count as open.
                    if (null == info)
                    {
                        continue;
                    }

                    long now = CorgiTime.serverTimestamp;
                    if (now < item.startTimestamp || now > item.endTimestamp)
                    {
                        continue;
                    }

                    GameObject gameObject = Instantiate(slotSpecialDungeonGroup.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    gameObject.transform.parent = m_rootSpecialDungeon.transform;
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.SetActive(true);

                    // count already includes abyss and sub-story, so the first periodic group gets
                    // tutorial index 2 and the term group follows on from there.
                    gameObject.SetTutorialTag(CorgiTutorialTag.WORLDMAP_SPECIAL_DUNGEON_GROUP_BUTTON_PREFIX, count);
                    ++count;

                    SlotItemDungeon slotDungeon = gameObject.GetComponent<SlotItemDungeon>();
                    slotDungeon.worldSceneManager = worldSceneManager;
                    slotDungeon.SetSpecialDungeonGroupInfo_Periodic(item.id, info);
                    slotDungeonList.Add(slotDungeon);

                    gameObject.transform.localPosition = new Vector3(0, posY, 0);
                    posY -= 100;
                }
            }

            SpecDungeonGroupInfo dungeonGroup = map.termDungeonGroup[0];

            // The term group is shown only when the player has term info for it and the current
            // UTC milliseconds fall within its start and end timestamps, both ends included.
            bool visible = true;

            TermDungeonInfo termInfo = Singleton<Player>.Instance.GetTermDungeonInfo(dungeonGroup.Code);
            if (termInfo == null)
            {
                visible &= false;
            }

            if (visible)
            {
                long nowTime = CorgiTime.GetUtcNowMillisOffset();
                if (nowTime < termInfo.startTimestamp || nowTime > termInfo.endTimestamp)
                {
                    visible &= false;
                }
            }

            if (visible)
            {
                GameObject gameObject = Instantiate(slotSpecialDungeonGroup.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                gameObject.transform.parent = m_rootSpecialDungeon.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.SetActive(true);

                gameObject.SetTutorialTag(CorgiTutorialTag.WORLDMAP_SPECIAL_DUNGEON_GROUP_BUTTON_PREFIX, count);
                ++count;

                SlotItemDungeon slotDungeon = gameObject.GetComponent<SlotItemDungeon>();
                slotDungeon.worldSceneManager = worldSceneManager;
                slotDungeon.SetSpecialDungeonGroupInfo_Term(dungeonGroup.Code, dungeonGroup);
                slotDungeonList.Add(slotDungeon);

                gameObject.transform.localPosition = new Vector3(0, posY, 0);
                posY -= 100;
            }

            // The info button goes below the last slot but is not counted in the return value.
            if (null != m_goInfoBtn)
            {
                m_goInfoBtn.SetActive(true);
                m_goInfoBtn.transform.localPosition = new Vector3(0, posY, 0);
                posY -= 100;
            }

            StartCoroutine("CoReposition");
            return count;
        }

        /// <summary>
        /// Shows the monster model for the indicator's current page.
        /// </summary>
        void OnModelLoadComplted()
        {
            m_MonsterModelSet.ActiveMonster(dotIndicatorTermDungeon.Current);
        }

        /// <summary>
        /// Waits one frame so that objects destroyed by the rebuild, which Unity removes at the end
        /// of the frame, are gone before both grids lay out their children.
        /// </summary>
        System.Collections.IEnumerator CoReposition()
        {
            yield return 0;
            grid.Reposition();
            gridTerm.Reposition();
        }

        /// <summary>
        /// Jumps the carousel to a page. It disables the shared centerer and every per-slot
        /// UICenterOnChild, then enables and recenters only the one on the slot whose Index
        /// matches. If no slot matches, nothing moves, but the indicator and the model still switch
        /// to the page.
        /// </summary>
        void SetTerm(int index)
        {
            if (null != centerOnChildTerm)
            {
                centerOnChildTerm.enabled = false;
            }

            UICenterOnChild center = null;

            foreach (var item in listTerm)
            {
                if (null == item)
                {
                    continue;
                }
                UICenterOnChild tmp = item.GetComponent<UICenterOnChild>();
                if (null != tmp)
                {
                    tmp.enabled = false;
                }
                if (index == item.Index)
                {
                    center = tmp;
                }
            }

            if (null != center)
            {
                center.enabled = true;
                center.Recenter();
            }

            // MaxCount comes from the number of term slots, which the bounds checks in the loop
            // and the arrow clicks rely on.
            dotIndicatorTermDungeon.MaxCount = listTerm.Count;
            dotIndicatorTermDungeon.Current = index;
            m_MonsterModelSet.ActiveMonster(dotIndicatorTermDungeon.Current);
            // After 0.5 s the per-slot centerers are turned off again and control goes back to the
            // shared centerer.
            Invoke("DisableTermUICenterOnChild", 0.5f);
        }

        /// <summary>
        /// Turns off every per-slot centerer and then lets the shared centerer snap to the nearest
        /// child, so that dragging works normally again.
        /// </summary>
        void DisableTermUICenterOnChild()
        {
            foreach (var item in listTerm)
            {
                if (item != null)
                {
                    UICenterOnChild tmp = item.GetComponent<UICenterOnChild>();
                    if (null != tmp)
                    {
                        tmp.enabled = false;
                    }
                }
            }

            if (centerOnChildTerm != null)
            {
                centerOnChildTerm.enabled = true;
                centerOnChildTerm.Recenter();
            }
        }

        /// <summary>
        /// Goes back one page. The click is ignored while a page change is in progress. From page 0
        /// the target would be -1, so nothing moves.
        /// </summary>
        public void ClickTermLeft()
        {
            if (isDraging)
            {
                return;
            }
            isDraging = true;

            int img = dotIndicatorTermDungeon.Current - 1;
            if (img < 0)
            {
                return;
            }

            SetTerm(img);
        }
        /// <summary>
        /// Goes forward one page. From the last page (Current = MaxCount - 1) the target equals
        /// MaxCount, so nothing moves.
        /// </summary>
        public void ClickTermRight()
        {
            if (isDraging)
            {
                return;
            }
            isDraging = true;

            int img = dotIndicatorTermDungeon.Current + 1;
            if (img >= dotIndicatorTermDungeon.MaxCount)
            {
                return;
            }

            SetTerm(img);
        }
    }
}

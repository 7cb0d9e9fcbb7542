/*
 * Shows the explore choices of one dungeon group, with one slot per explore code up to the number
 * of slots. The background height shrinks by a fixed step for each unused slot. The group code is
 * cached so that Refresh can rebuild the view after an explore starts. Two labels show the group
 * name or the running explore count, and the level and stamina requirement.
 */
using System.Linq;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.UI
{
    // =======================================
    /// <summary>
    /// 필드 던젼 선택 팝업
    /// </summary>
    // ---------------------------------------
    public class ExploreSelectDialog : DialogBase
    {
        /// <summary>
        /// The background height when all eight slots are in use.
        /// </summary>
        private const int DEFAULT_HEIGHT = 1000;
        /// <summary>
        /// The height removed from the background for each unused slot.
        /// </summary>
        private const int STEP_HEIGHT = 90;

        [SerializeField]
        private UISprite m_spBG;

        [SerializeField]
        private UILabel m_lbDesc1;

        [SerializeField]
        private UILabel m_lbDesc2;

        [SerializeField]
        private SlotItemDungeon[] m_aSlots = new SlotItemDungeon[8];

        /// <summary>
        /// Kept so that Refresh can rebuild the view without being given the code again.
        /// </summary>
        private long cachedDungeonGroupCode;

        private InventoryItemType m_InventoryItemType = InventoryItemType.Material;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ExploreSelectDialog;

            base.Awake();
        }

        public override void Open()
        {
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void Refresh()
        {
            SetDungeonGroupInfo(cachedDungeonGroupCode);
        }

        public void SetDungeonGroupInfo(long dungeonGroupCode)
        {
            Debug.Log("ExploreSelectDialog.Set");
            cachedDungeonGroupCode = dungeonGroupCode;

            // Hides the previous group's slots first, so a group with fewer explores shows no
            // leftover slots.
            OnClear();

            NewWorldmapSceneManager manager = GamePhaseManager.Instance.GetSceneManager<NewWorldmapSceneManager>();


            // 정보 찾기
            SpecDungeonGroupInfo _pSpec = CorgiLogicHelper.GetSpecDungeonGroupInfo(dungeonGroupCode);

            if (_pSpec == null)
            {
                _pSpec = CorgiLogicHelper.GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
                // When neither table knows the code, the dialog keeps the cleared state that
                // OnClear left.
                if (_pSpec == null)
                {
                    return;
                }
            }

            // 제목 설정.
            Title = _pSpec.ExploreGroupName;

            // 정보 설정.
            int dungeonCount = _pSpec.exploreCode.Count;
            int RealCnt = dungeonCount;

            SpecExploreInfo exploreInfo = null;

            if (m_aSlots != null)
            {
                // Extra explore codes beyond the slot count are not shown; for example, 10 codes
                // and 8 slots show 8.
                RealCnt = Mathf.Min(dungeonCount, m_aSlots.Length);
                for (int i = 0; i < RealCnt; i++)
                {
                    SlotItemDungeon slotDungeon = m_aSlots[i];
                    if (null != slotDungeon)
                    {
                        slotDungeon.worldSceneManager = manager;

                        slotDungeon.gameObject.SetActive(true);

                        exploreInfo = CorgiStaticData.Instance.GetExploreInfo(_pSpec.exploreCode[i]);
                        // Each slot gets this group's spec together with its own explore info.
                        slotDungeon.SetExploreInfoS2(exploreInfo, _pSpec);
                    }
                }
            }


            if (null != m_spBG)
            {
                // For example, 3 explores give 1000 - (8 - 3) * 90 = 550.
                m_spBG.height = DEFAULT_HEIGHT - ((8 - RealCnt) * STEP_HEIGHT);
            }

            if (null != m_lbDesc1)
            {
                // The wording depends on whether the active world map is the field map.
                string title = GamePhaseManager.Instance.ActiveWorldmapType == WorldmapType.Field ? CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog10") : CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog09");
                int exploreCount = GamePhaseManager.Instance.ExploringCountS2(dungeonGroupCode);
                // A positive count of running explores in this group switches the label to the
                // formatted count message.
                if (exploreCount > 0)
                {
                    m_lbDesc1.text = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog02"), _pSpec.name, title, exploreCount);
                }
                else
                {
                    m_lbDesc1.text = CorgiString.Format("{0}({1})", _pSpec.ExploreGroupName, title);
                }
            }

            if (null != m_lbDesc2)
            {
                // The level and stamina shown come from the explore info of the last slot filled
                // in the loop above.
                m_lbDesc2.text = CorgiString.Format(CorgiStaticStringData.Instance.GetLabelString("ExploreSelectDialog03"), exploreInfo.exploreLevel, exploreInfo.exploreStamina);
            }
        }

        private void OnClear()
        {
            if (m_aSlots != null)
            {
                for (int i = 0; i < m_aSlots.Length; i++)
                {
                    SlotItemDungeon slotDungeon = m_aSlots[i];
                    if (null != slotDungeon)
                    {
                        slotDungeon.gameObject.SetActive(false);
                    }
                }
            }

            if (null != m_spBG)
            {
                // With the default eight slots, this gives 1000 - 8 * 90 = 280 until
                // SetDungeonGroupInfo recomputes it.
                m_spBG.height = DEFAULT_HEIGHT - m_aSlots.Length * STEP_HEIGHT;
            }
        }


        public void OnClickMaterialPopupButton()
        {
            CurrentMaterialPopup cmPopup = GamePhaseManager.Instance.GetMaterialDialog();
            if (cmPopup == null)
            {
                return;
            }

            // Opens the popup first and fills it with materials afterwards.
            cmPopup.Open();
            cmPopup.SetMaterial();
        }
    }
}

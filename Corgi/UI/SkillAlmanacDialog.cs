/*
 * Shows the player's skill almanac as a list of slots for one skill school at a time, filtered by
 * the character type chosen in a popup. OnSetSkillList rebuilds the visible slots from the current
 * school's almanac category, reusing a growing pool of slot objects and creating new ones only
 * when the pool is short. A tap on a slot opens the grade selector, while a long press or a
 * reserved request opens the detail panel directly. The Open overloads that take a skill book or
 * skill item reserve a detail view and call Init before Open so the default school is not forced;
 * OnOpenComplete then shows the reserved entry once.
 */
namespace Corgi.UI
{
    using Corgi.GameLogic;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class SkillAlmanacDialog : DialogBase
    {
        /// <summary>
        /// School whose entries the list currently shows; OnSetSkillList updates it and
        /// CheckSkillSchoolTab prefers it when choosing a tab.
        /// </summary>
        private SkillSchoolType m_eCurrentSkillSchoolType = SkillSchoolType.None;
        /// <summary>
        /// Grade used when OnOpenComplete opens a reserved detail view; ReserveDetailSkillUI sets
        /// it.
        /// </summary>
        private SkillGradeType m_CurrentSkillGradeType = SkillGradeType.GrandMaster;
        [SerializeField]
        private GameObject m_prefabSkillAlmanacSlot;
        [SerializeField]
        private UITable m_uiTable;
        [SerializeField]
        private UIScrollView m_uiScrollView;
        [SerializeField]
        private SkillalmanacDetail m_uiDetail;
        [SerializeField]
        private SkillAlmanacGradeSelect m_uiSelect;
        [SerializeField]
        private List<UIButton> skillSchoolTabList = new List<UIButton>();
        /// <summary>
        /// Pool of every slot created so far, in creation order; it only grows, and its slots are
        /// hidden and reused when the school or filter changes.
        /// </summary>
        private ArrayList m_aUiSkillAlmanac = new ArrayList();
        /// <summary>
        /// Entry last reserved, tapped or long-pressed; OnOpenDetailSkillUI reads it, so it must be
        /// set before that method runs.
        /// </summary>
        private SkillAlmanacInfo m_CurrentSkillAlmanacInfo;
        /// <summary>
        /// Stays false until Init; tab clicks are ignored before then, and Open uses it to load the
        /// Attack school only on the first plain open.
        /// </summary>
        private bool m_initialized = false;

        [SerializeField]
        private UISprite m_uiPortrait;
        [SerializeField]
        private UIPopupList m_uiClassTypePopupList;
        /// <summary>
        /// Set when a detail view is reserved and cleared once OnOpenComplete opens it, so the
        /// reserved detail appears only once.
        /// </summary>
        private bool _isReserved;


        /// <summary>
        /// Reads the school from the GetterSkillSchoolType component on the button that fired and
        /// rebuilds the list for it; a button without that component is ignored.
        /// </summary>
        public void ClickSkillSchoolTypeTab()
        {
            if (!m_initialized)
            {
                return;
            }

            GetterSkillSchoolType getterTab = UIButton.current.GetComponent<GetterSkillSchoolType>();
            if(null == getterTab)
            {
                return;
            }
            
            Debug.Log("Click Tab : " + getterTab.Type);
            
            OnSetSkillList(getterTab.Type);
            
        }
        

        private void OnDestroy()
        {
            m_CurrentSkillAlmanacInfo = null;
        }

        /// <summary>
        /// The grade selector and detail panels start closed so only the list is visible until a
        /// slot is used.
        /// </summary>
        protected override void Awake()
        {
            base.CorgiWidgetType = UIWidgetType.SkillAlmanacDialog;
            base.Awake();

            m_uiSelect.Close();
            m_uiDetail.Close();
        }

        protected override void Start()
        {
            base.Start();
        }

        
		private  void Init()
		{
			m_initialized = true;

			CorgiArtTools.SetLayer(gameObject,CorgiLayer.UILayer,true);
		}

        public override void Open()
        {
            base.Open();
            
            // The character filter popup is refilled on every open, before any list is built.
            SetCharacterTypeFilterList();

            // The overloads call Init before this, so only a first plain open falls back to the
            // Attack school and their chosen school is kept.
            if (!m_initialized)
            {
                OnSetSkillList(SkillSchoolType.Attack);
				Init ();
            }

        }

        /// <summary>
        /// Opens the almanac on the book's school and reserves its detail view at the book's grade;
        /// a null book does nothing.
        /// </summary>
        public void Open(SkillBook skillBook)
        {
            if (skillBook == null)
            {
                return;
            }

            OnSetSkillList(skillBook.School);
            ReserveDetailSkillUI(skillBook.School, skillBook.BaseSkillCode, (SkillGradeType)skillBook.SkillGrade);
            this.Init();
            this.Open();

        }

        /// <summary>
        /// Same flow as the skill book overload, using the school, base code and grade of an
        /// inventory skill.
        /// </summary>
        public void Open(SkillItem skillItem)
        {
            if (skillItem == null)
            {
                return;
            }

            OnSetSkillList(skillItem.SchoolType);
            ReserveDetailSkillUI(skillItem.SchoolType, skillItem.BaseSkillCode, (SkillGradeType)skillItem.SkillGrade);
            this.Init();
            this.Open();

        }

        /// <summary>
        /// Stores the almanac entry for the base skill code and the grade to show; if the school
        /// has no category or the code has no entry, nothing is reserved and no detail opens.
        /// </summary>
        private void ReserveDetailSkillUI(SkillSchoolType skillSchoolType, long baseSkillCode, SkillGradeType skillGradeType)
        {
            SkillAlmanacCategory category = pSkillAlmanac.GetSkillAlmanacInfoList(skillSchoolType);
            if (category == null)
            {
                return;
            }

            if (category.GetSkillAlmanacInfo(baseSkillCode) != null)
            {
                m_CurrentSkillAlmanacInfo = category.GetSkillAlmanacInfo(baseSkillCode);
                m_CurrentSkillGradeType = skillGradeType;
                _isReserved = true;
            }
        }


        private SkillAlmanac pSkillAlmanac
        {
            get
            {
                return Player.Instance.SkillAlmanac;
            }
        }
        
        /// <summary>
        /// Rebuilds the list for the current school, then opens a pending reserved detail view and
        /// clears the flag.
        /// </summary>
        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();

            OnSetSkillList(m_eCurrentSkillSchoolType);

            if (_isReserved)
            {
                _isReserved = false;
                this.OnOpenDetailSkillUI(this.m_CurrentSkillGradeType);
            }
        }

        /// <summary>
        /// Hides every pooled slot first, then shows each entry that passes the character filter at
        /// Grand Master grade in the slot at its own index, or in a new slot when the index is past
        /// the pool. If the school has no category, only the current school changes and the old
        /// slots stay as they were.
        /// </summary>
        private void OnSetSkillList(SkillSchoolType i_eType)
        {
            m_eCurrentSkillSchoolType = i_eType;
            SkillAlmanacCategory category = pSkillAlmanac.GetSkillAlmanacInfoList(m_eCurrentSkillSchoolType);
            if(category == null)
            {
                return;
            }
            SkillAlmanacInfo[] infos = category.GetSkillAlmanacInfo();
            
            int uiGameObjectCount = m_aUiSkillAlmanac.Count;
            int dataCount = infos.Length;
            int count = Mathf.Max(uiGameObjectCount, dataCount);

            #region UI 비활성 처리
            for (int i=0;i< uiGameObjectCount;i++)
            {
                InventorySlot slot = m_aUiSkillAlmanac[i] as InventorySlot;
                slot.gameObject.SetActive(false);
            }
            #endregion

            #region UI 생성 및 비서 처리

            for (int i = 0; i < dataCount; i++)
            {
                InventorySlot slot = null;
                SkillAlmanacInfo almanacInfo = infos[i];

                // 필터링
                if (!almanacInfo.IsCharacterEnable(GetCharacterFilterType(),SkillGradeType.GrandMaster))
                {
                    continue;
                }

                // Indices past the pool size get a newly created slot appended to the pool.
                if (i >= uiGameObjectCount)
                {
                    slot = CreateInventorySlotUI();
                }
                else
                {
                    slot = m_aUiSkillAlmanac[i] as InventorySlot;
                }


				// Entries that can awaken from Grand Master are displayed at Awaken grade, all
				// others at Grand Master.
				if (almanacInfo.IsAwakenable (SkillGradeType.GrandMaster)) {
					// The index i given here is what the tap and press handlers later read back as
					// slot.id to find the entry.
					slot.SetItem (i, almanacInfo, SkillGradeType.Awaken);
				} else {
					slot.SetItem (i, almanacInfo, SkillGradeType.GrandMaster);
				}

                slot.gameObject.SetActive(true);
            }

            #endregion


            #region 슬롯 정돈
            // Repositioning after the visibility changes lays out the new set of active slots, and
            // the scroll view returns to its start.
            if (null != m_uiTable)
            {
                m_uiTable.Reposition();
            }

            if (null != m_uiScrollView)
            {
                m_uiScrollView.ResetPosition();
            }
            #endregion
        }


        /// <summary>
        /// Maps a school to its tab by enum value minus one, so value 1 gives the first tab and
        /// value 3 the third; a result outside the tab list gives null.
        /// </summary>
        private UIButton GetSkillSchoolTab(SkillSchoolType skillschoolType)
        {
            int idx = (int)skillschoolType - 1;

            if (0 <= idx && idx < skillSchoolTabList.Count)
            {
                return skillSchoolTabList[idx];
            }

            return null;
        }

        /// <summary>
        /// Enables each school tab only if at least one of its entries passes the character filter
        /// at Grand Master grade, and returns the school to show. The first school with entries is
        /// chosen, but the current school wins if it has any: with current school 4 and schools 1
        /// and 4 both having entries, 4 is returned. That tab's toggle is switched on; if no school
        /// has entries, None is returned.
        /// </summary>
        private SkillSchoolType CheckSkillSchoolTab(CharacterType charType)
        {
            SkillSchoolType firstCategory = SkillSchoolType.None;
            for (int i = 0; i < 9; i++)
            {
                SkillSchoolType skillType = (SkillSchoolType)i;

                if (skillType == SkillSchoolType.None)
                    continue;

                SkillAlmanacCategory category = pSkillAlmanac.GetSkillAlmanacInfoList(skillType);
                if (category == null)
                    continue;

                SkillAlmanacInfo[] infos = category.GetSkillAlmanacInfo();
                int infosCount = infos.Length;

                int numEnabled = 0;
                    for (int j = 0; j < infosCount; j++)
                    {
                        SkillAlmanacInfo info = infos[j];
                        if (info == null)
                            continue;
                        if (!info.IsCharacterEnable(GetCharacterFilterType(),SkillGradeType.GrandMaster))
                            continue;
                        numEnabled++;
                    }


                    UIButton tab = GetSkillSchoolTab(skillType);
                    if (tab != null)
                    {
                        tab.isEnabled = numEnabled > 0 ? true : false;
                    }

                    if (numEnabled > 0)
                    {
                        if (firstCategory == SkillSchoolType.None || skillType == m_eCurrentSkillSchoolType)
                            firstCategory = skillType;
                    }
                
            }

            UIButton tabButton = GetSkillSchoolTab(firstCategory);
            if (tabButton != null)
            {
                UIToggle toggle = tabButton.GetComponent<UIToggle>();
                if (toggle != null)
                {
                    toggle.value = true;
                }
            }
            return firstCategory;
        }



        /// <summary>
        /// Resets the new slot's local transform so the table lays it out from a clean state, hooks
        /// its tap and long-press events to this dialog and appends it to the pool; with no table
        /// it returns null.
        /// </summary>
        private InventorySlot CreateInventorySlotUI()
        {
            if (null == m_uiTable)
            {
                return null;
            }

            GameObject uiObject = MemoryManager.Instance.New(m_prefabSkillAlmanacSlot);
            uiObject.transform.parent = this.m_uiTable.transform;
            uiObject.transform.localPosition = Vector3.zero;
            uiObject.transform.localScale = Vector3.one;
            uiObject.transform.localRotation = Quaternion.identity;

            InventorySlot slot = uiObject.GetComponent<InventorySlot>();

            slot.onClickSlot += OnClickSlot;
            slot.onPressingSlot += OnPressingSlot;

            this.m_aUiSkillAlmanac.Add(slot);
            this.m_aUiSkillAlmanac.TrimToSize();

            return slot;
        }

        /// <summary>
        /// 스킬 북 클릭
        /// </summary>
        /// <param name="slot"></param>
        public void OnClickSlot(InventorySlot slot)
        {
            SkillAlmanacCategory category = pSkillAlmanac.GetSkillAlmanacInfoList(m_eCurrentSkillSchoolType);
            if (category == null)
            {
                return;
            }
            SkillAlmanacInfo[] infos = category.GetSkillAlmanacInfo();

            // slot.id serves as an index into the category's array, the same index OnSetSkillList
            // gave the slot.
            m_CurrentSkillAlmanacInfo = infos[slot.id];                  // 캐시
            OnOpenSelectGradeUI(m_CurrentSkillAlmanacInfo);
        }

        /// <summary>
        /// 스킬북 홀드
        /// </summary>
        /// <param name="slot"></param>
        public void OnPressingSlot(InventorySlot slot)
        {
            SkillAlmanacCategory category = pSkillAlmanac.GetSkillAlmanacInfoList(m_eCurrentSkillSchoolType);
            if (category == null)
            {
                return;
            }
            SkillAlmanacInfo[] infos = category.GetSkillAlmanacInfo();
            
            m_CurrentSkillAlmanacInfo = infos[slot.id];                      // 캐시

            if (m_CurrentSkillAlmanacInfo.IsAwakenable(SkillGradeType.GrandMaster))
            {
                OnOpenDetailSkillUI(SkillGradeType.Awaken);                 // 등급을 배제 하고 최상급 등급(5,6)으로 Detail 오픈
            }
            else
            {
                OnOpenDetailSkillUI(SkillGradeType.GrandMaster);                 // 등급을 배제 하고 최상급 등급(5,6)으로 Detail 오픈
            }
        }

        private void OnOpenSelectGradeUI(SkillAlmanacInfo i_info)
        {
            Debug.Log("OnOpenSelectGradeUI : " + i_info.GetSkillName(SkillGradeType.GrandMaster));
            m_uiSelect.Open(i_info);
        }


        /// <summary>
        /// Closes the grade selector, opens the detail panel for the current entry at the given
        /// grade, then switches on the toggle of the first GetterSkillSchoolType found in the scene
        /// whose type matches the entry's school at that grade, so the tab row follows the shown
        /// skill.
        /// </summary>
        public void OnOpenDetailSkillUI(SkillGradeType i_eGrade)
        {
            Debug.Log("OnOpenDetailSkillUI : " + m_CurrentSkillAlmanacInfo.GetSkillName(i_eGrade) + "/" + i_eGrade);
            m_uiSelect.Close();

            this.m_uiDetail.Open(m_CurrentSkillAlmanacInfo, i_eGrade);

            GetterSkillSchoolType[] getterList = GameObject.FindObjectsOfType<GetterSkillSchoolType>();
            if(getterList != null && m_CurrentSkillAlmanacInfo != null)
            {
                for(int i=0; i < getterList.Length; i++)
                {
                    GetterSkillSchoolType getter = getterList[i];
                    if(null != getter && getter.Type == m_CurrentSkillAlmanacInfo.GetSkillSchoolType(i_eGrade))
                    {
                        UIToggle ui = getterList[i].GetComponent<UIToggle>();
                        if(null != ui)
                        {
                            ui.value = true;
                        }
                        break;
                    }
                }
            }

        }

        public void OnSelectCharacterTypeFilter()
        {
            this.ApplyCharacterTypeSorting();
        }

        /// <summary>
        /// Re-checks which tabs have entries for the chosen character type and rebuilds the list
        /// for the returned school, but only when the popup has items.
        /// </summary>
        private void ApplyCharacterTypeSorting()
        {
            CharacterType charType = GetCharacterFilterType();
            SkillSchoolType firstType = CheckSkillSchoolTab(charType);
            if (m_uiClassTypePopupList != null && m_uiClassTypePopupList.items != null && m_uiClassTypePopupList.items.Count > 0)
            {
                OnSetSkillList(firstType);
            }
        }


    }
}

/*
 * Runs the skill-enhance dialog, where the player picks up to 5 skill scrolls from the inventory
 * to feed into one cached skill book. Choosing a book caches its base gold cost, and SetVip then
 * applies event and VIP discounts to that cost and decides which boost button to show. Each change
 * of selection previews the gained exp and expected level on two exp bars. On confirmation a
 * SkillBookEnhance request goes out, and a successful reply plays a coroutine that fills the bar
 * level by level before the real result is loaded. While isEnhanceProcess is set, closing and
 * re-entry are blocked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Corgi;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// Dialog that owns the enhance flow. The inventory panel reports selection changes, and the
    /// buttons and sort dropdown call the public handlers below.
    /// </summary>
    public class SkillEnhanceDialog : DialogBase
    {
        /// <summary>
        /// Starting per-frame step of the exp-bar animation, as a fraction of a full bar. It is
        /// restored on Open and before each enhance animation.
        /// </summary>
        private const float DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT = 0.1f;  //게이지 증가 기본 수치

        public SkillBookSlot skillbookSlot;
        public InventoryPanel inventoryPanel;
        public UILabel labelSkillName;
        public UILabel labelSkillGrade;
        public UISliceSpriteBar skillExpBar;
        public UISliceSpriteBar nextSkillExpBar;
        public Transform skillExpBarThumb;
        public UILabel labelSkillExp;                       // 스킬 경험치 표시 영역
        public UILabel labelSumExp;
        public UILabel labelSumSelect;
        public UILabel labelCurSkillLevel;
        public UILabel labelNextSkillLevel;
        public GameObject enhanceRewardTagGO;
        public UILabel enhanceRewardLabel;
        public GameObject groupVipTag;
        public UISprite spriteVIPTag;
        public UILabel labelVipBonus;
        public UIAnchor anchorVipButtons;
        public ResourceButton buttonVipEnhance;             // 강화 버튼
        public ResourceButton buttonVipEnhance2x;           // 2배 강화 버튼
        public ResourceButton buttonBoostWithItem;          // 강화 부스팅 아이템 버튼
        public UIPopupList sortDropDown;

        /// <summary>
        /// Sort options shown in the dropdown, built once in Awake, in the same order as the
        /// dropdown items.
        /// </summary>
        List<InventorySortInfo> sortInfoListSkill = new List<InventorySortInfo>();
        /// <summary>
        /// Holds only the selected dropdown index, in element 0, as read and written through
        /// SelectedSortIndex.
        /// </summary>
        List<int> selectedSort = new List<int>();

        /// <summary>
        /// True when no skill book is cached, or when the last preview predicted a level equal to
        /// the book's max level. Because _expectedSkillLevel is 0 until a preview runs, the second
        /// case needs a positive value.
        /// </summary>
        public bool IsExpectedLevelMax
        {
            get
            {
                if (cachedSkillbook == null || (cachedSkillbook.MaxLevel == _expectedSkillLevel && _expectedSkillLevel > 0))
                {
                    return true;
                }

                return false;
            }
        }

        private Corgi.GameLogic.SkillBook	cachedSkillbook = null;
        /// <summary>
        /// Set from the moment the request is sent until the result animation ends, or cleared when
        /// the request fails. While it is set, Close, OnCloseComplete, slot selection and all
        /// enhance buttons return early.
        /// </summary>
        private bool						isEnhanceProcess = false;	// 강화 중 체크
        /// <summary>
        /// Set by SkipSkillEnhanceProcess, or once the fill step reaches 1.0. It makes
        /// ShowExpBarAnimation jump straight to the target, and it is cleared at the end of
        /// ShowSkillEnhanceProcess.
        /// </summary>
        private bool						isSkipEnhanceProcess = false;	// 강화 건너뛰기
        /// <summary>
        /// Starts as the book's raw cost from GetEnhanceCost; SetVip then lowers it in place by the
        /// discount percentage, and this discounted value is what the buttons and confirmation text
        /// show.
        /// </summary>
        private int cachedGoldCost = 0; // 강화에 필요한 비용

        /// <summary>
        /// Written by SetSkillExpBar on every preview, and read by IsExpectedLevelMax.
        /// </summary>
        private int _expectedSkillLevel = 0;    // 강화 시 예상되는 스킬 레벨(서버에서 올 때만 값 셋팅됨)
        private float _guildBenefitAmount = 1.0f;   // 길드 스킬 강화 혜택(퍼센트)
        private float _opEventEnhanceReward = 1.0f;   // 이벤트 스킬 강화 혜택(퍼센트)
        /// <summary>
        /// Fraction added to the bar per frame. SkipSkillEnhanceProcess sets it to 1.0 to force an
        /// instant fill.
        /// </summary>
        private float _skillExpBarFillAmount = DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT;    // 게이지 증가 수치(채울 수치/프레임)
        /// <summary>
        /// Running sum that makes the fill step grow over time; see the trace in
        /// ShowExpBarAnimation.
        /// </summary>
        private float _skillExpBarFillAmountAcc = 1.0f; // 게이지 키울 수치(누산)
        /// <summary>
        /// Counter added into _skillExpBarFillAmountAcc and incremented once per animation frame.
        /// </summary>
        private float _fillAmountCount = 0.0f;      //EXP 게이지가 채워지는 속도 조절용 변수

        /// <summary>
        /// Chosen by the button handlers before confirmation. They double the previewed exp and are
        /// sent with the request as the boost flags.
        /// </summary>
        private bool _useVipBoost = false;  // Vip 특수 버튼 사용
        private bool _useBoostItem = false;     // 부스트 아이템을 사용한 강화
        /// <summary>
        /// Item code of the boost item. It is read from static config the first time SetVip sees a
        /// value of 0 or less.
        /// </summary>
        private long _boostItemCode = -1;       // 부스트 아이템 Code

        /// <summary>
        /// Bundles the three values into one object, because the string form of StartCoroutine
        /// passes only a single argument to ShowExpBarAnimation.
        /// </summary>
        private struct ExpAnimationInfo
        {
            public int startExp;
            public int targetExp;
            public int nextLevelExp;
        };

        /// <summary>
        /// Sets the widget type before base.Awake runs, builds the sort options, and binds the
        /// inventory panel to this dialog. The slot's level-up scale tween stays off until a
        /// level-up plays.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SkillEnhanceDialog;

            base.Awake();

            InitSortDropDownInfo();

            inventoryPanel.Init();
            inventoryPanel.SetOwner(this.gameObject);
            skillbookSlot.GetComponent<TweenScale>().enabled = false;

            // The preview bar starts empty, so only the current exp shows until scrolls are
            // selected.
            if (nextSkillExpBar != null)
            {
                nextSkillExpBar.SetFillRatio(0.0f);
            }
        }

	    /// <summary>
	    /// Finds the sort option whose type matches sortType and shows its name in the dropdown. If
	    /// none matches, the dropdown keeps its value.
	    /// </summary>
	    private void UpdateDropDownList(ItemSortType sortType)
        {
            List<InventorySortInfo> sortInfoList = CurInventorySortList;
            foreach (InventorySortInfo item in sortInfoList)
            {
                if (item.sortType == sortType)
                {
                    sortDropDown.value = item.dropDownName;
                    break;
                }
            }
        }

        /// <summary>
        /// Subscribes UpdateInventory to the scene's inventory-change event, fills the dropdown,
        /// then restores the saved sort type. Without an OptionManager it falls back to sorting by
        /// same school.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            CharacterSceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager() as CharacterSceneManager;
            if (sceneManager != null)
            {
                sceneManager.onUpdateInventory += UpdateInventory;
            }
            if (sortDropDown != null)
            {
                UpdateSortDropDownList();
            }

            // The saved sort type is applied to the panel first, then mirrored in the dropdown
            // label.
            if (OptionManager.Instance != null)
            {
                inventoryPanel.selectUserSortType = OptionManager.Instance.SkillEnhanceSortType;
                UpdateDropDownList(inventoryPanel.selectUserSortType);
            }
            else
            {
                inventoryPanel.selectUserSortType = ItemSortType.SkillEnhanceSameSchool;
            }
        }

        /// <summary>
        /// Builds the six sort options from localized names. Because it appends a 0 to
        /// selectedSort, index 0 (enhance-scroll sort) is the initial selection, and selectedSort
        /// must have that element before SelectedSortIndex is used.
        /// </summary>
        private void InitSortDropDownInfo()
        {
            sortInfoListSkill.Clear();
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSkillEnhanceScroll"), ItemSortType.SkillEnhanceScroll));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSkillEnhanceSameSchool"), ItemSortType.SkillEnhanceSameSchool));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortScrollGradeHigh"), ItemSortType.SkillGradeHigh));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortScrollGradeLow"), ItemSortType.SkillGradeLow));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortNew"), ItemSortType.New));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortOld"), ItemSortType.Old));

            selectedSort.Add(0);
        }

        private List<InventorySortInfo> CurInventorySortList
        {
            get
            {
                return sortInfoListSkill;
            }
        }

        /// <summary>
        /// Reads and writes selectedSort[0]. InitSortDropDownInfo must have run first, or the
        /// access is out of range.
        /// </summary>
        private int SelectedSortIndex
        {
            get
            {
                return selectedSort[0];
            }
            set
            {
                selectedSort[0] = value;
            }
        }

        /// <summary>
        /// Rebuilds the dropdown items from the sort options and selects the stored index. The
        /// index must be below the option count (6).
        /// </summary>
        private void UpdateSortDropDownList()
        {
            sortDropDown.items.Clear();

            List<InventorySortInfo> sortInfoList = CurInventorySortList;
            foreach (InventorySortInfo item in sortInfoList)
            {
                sortDropDown.items.Add(item.dropDownName);
            }
            sortDropDown.value = sortDropDown.items[SelectedSortIndex];
        }

        /// <summary>
        /// Resets the preview level, the animation speed state, the busy flag and both boost flags
        /// on every open. It then refreshes the discount and button display and the guild bonus,
        /// and starts the inventory setup one frame later.
        /// </summary>
        public override void Open()
        {
            base.Open();

            skillExpBar.gameObject.SetActive(true);
            // Re-applies the current fill amount so the thumb moves to match the bar.
            skillExpBar.SetFillRatio(skillExpBar.fillAmount, skillExpBarThumb);
            if (skillExpBarThumb != null)
            {
                skillExpBarThumb.gameObject.SetActive(true);
            }

            _expectedSkillLevel = 0;
            _skillExpBarFillAmount = DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT;
            _skillExpBarFillAmountAcc = 0.0f;
            _fillAmountCount = 0.0f;

            isEnhanceProcess = false;

            _useBoostItem = false;
            _useVipBoost = false;

            // SetVip uses whatever skill book is already cached. With none, it only resets the tag
            // and button group visibility.
            SetVip();
            SetGuildBenefit();

            // 인벤토리 세팅
            StartCoroutine("StartingInventory");
        }

        /// <summary>
        /// Ignored while an enhancement is in progress, so the dialog cannot close during the
        /// request or its animation.
        /// </summary>
        public override void Close()
        {
            if (isEnhanceProcess)
            {
                return;
            }

            base.Close();
        }

        /// <summary>
        /// Also skipped during an enhancement. Otherwise it hides the thumb and clears the scroll
        /// selection before base cleanup.
        /// </summary>
        protected override void OnCloseComplete()
        {
            if (isEnhanceProcess)
            {
                return;
            }

            if (skillExpBarThumb != null)
            {
                skillExpBarThumb.gameObject.SetActive(false);
            }
            ResetSelectSlot();

            base.OnCloseComplete();
        }

        /// <summary>
        /// Hides the inventory and waits one frame before resetting and restarting select mode. The
        /// SkillEnhance select mode caps the selection at 5, matching the "(0/5)" counters.
        /// </summary>
        private IEnumerator StartingInventory()
        {
            inventoryPanel.Hide(true);
            yield return null;
            // 선택 모드 리셋
            inventoryPanel.ResetSelectMode();
            // 선택 모드 세팅
            inventoryPanel.StartSelectMode(InventorySelectModeType.SkillEnhance, 5);
            // Loads the skill tab of the inventory, using the sort type set on the panel.
            inventoryPanel.SetInventory(InventorySortType.Skill, null);
            yield return null;
        }

        /// <summary>
        /// Computes the guild exp multiplier as 1.0 plus the conditionValue of the first
        /// SkillEnhanceIncrease benefit found, e.g. 1.0 + 0.1 = 1.1. Without a guild it returns at
        /// once and keeps the current value.
        /// </summary>
        private void SetGuildBenefit()
        {
            if (!GuildManager.Instance.HasGuild)
            {
                return;
            }

            _guildBenefitAmount = 1.0f;

            SpecGuildBenefit specGuildBenefit = null;
            long[] benefitCodeArray = GuildManager.Instance.GetMySpecGuildBenefitCodes();
            // Only the first matching benefit is counted, because the loop breaks after adding it.
            for (int i = 0; i < benefitCodeArray.Length; ++i)
            {
                specGuildBenefit = GuildManager.Instance.GetSpecGuildBenefit(benefitCodeArray[i]);
                if (specGuildBenefit.benefitType == GuildBenefitType.SkillEnhanceIncrease)
                {
                    _guildBenefitAmount += specGuildBenefit.conditionValue;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows event and VIP bonuses for the cached book and applies the gold discount to
        /// cachedGoldCost. It then chooses between the VIP 2x button and the boost-item button.
        /// Callers set cachedGoldCost to the raw cost just before, as OnSelectSortDropDown and
        /// ShowSkillEnhanceProcess do, since the discount is applied to whatever value is stored.
        /// </summary>
        private void SetVip()
        {
            if (groupVipTag != null)
            {
                groupVipTag.SetActive(false);
            }
            if (anchorVipButtons != null)
            {
                anchorVipButtons.gameObject.SetActive(true);
            }
            // Everything below depends on the book's school, so it stops once the tag and button
            // group visibility has been reset.
            if (cachedSkillbook == null)
            {
                return;
            }

            // Exp event for this book's school. For example, Modifier 20 gives a multiplier of
            // (100 + 20) / 100 = 1.2, and without an event the multiplier is 1.0.
            IOperationEvent opEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.SkillGrindingReward, (int)cachedSkillbook.School);
            if (opEvent == null)
            {
                _opEventEnhanceReward = 1.0f;
                if (enhanceRewardTagGO != null)
                {
                    enhanceRewardTagGO.SetActive(false);
                }
            }
            else
            {
                _opEventEnhanceReward = (100f + opEvent.Modifier) / 100.0f;

                if (enhanceRewardTagGO != null)
                {
                    enhanceRewardTagGO.SetActive(true);
                }

                if (enhanceRewardLabel != null)
                {
                    enhanceRewardLabel.text = CorgiString.Format(GameDataString.GetString("eventSkillEnhancePercentUp"), _opEventEnhanceReward);
                }
            }

            // The event discount and the VIP discount are both percentages and are simply added
            // together.
            IOperationEvent discountEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.SkillGrindingCost, (int)cachedSkillbook.School);
            int eventDiscount = discountEvent == null ? 0 : discountEvent.Modifier;

            SpecVipBonusInfo vipSpecInfo = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
            int vipDiscount = vipSpecInfo == null ? 0 : vipSpecInfo.skillGrindingCostDiscount;

            int totalDiscount = eventDiscount + vipDiscount;
            if (totalDiscount > 0)
            {
                if (groupVipTag != null)
                {
                    groupVipTag.SetActive(true);
                }
                if (labelVipBonus != null && spriteVIPTag != null)
                {
                    // An active cost event takes priority in the tag's look: the event text and
                    // tag at font size 18. With only a VIP discount, the premium tag and label are
                    // shown at size 24.
                    if (eventDiscount > 0)
                    {
                        labelVipBonus.fontSize = 18;
                        labelVipBonus.text = "[c5b58b]" + CorgiString.Format(GameDataString.GetString("eventEnhanceGoldDiscount"), totalDiscount) + "[-]";
                        spriteVIPTag.spriteName = "event_cost_tag";
                    }
                    else
                    {
                        labelVipBonus.fontSize = 24;
                        labelVipBonus.text = CorgiString.Format("[c5b58b]{0}\n-{1}%[-]", GameDataString.GetLabelString("labelString_scene0_main_5"), totalDiscount);
                        spriteVIPTag.spriteName = "premium_tag";
                    }
                }
            }

            // Subtracts the discount, rounded up. For example, with cost 333 and 15%, ceil(49.95)
            // = 50, leaving 283.
            cachedGoldCost = totalDiscount != 0 ? (cachedGoldCost - (int)Math.Ceiling((totalDiscount * cachedGoldCost) / 100.0f)) : cachedGoldCost;

            // Remaining VIP 2x uses are the spec allowance minus the count already used. The
            // boost-item count is the player's stack of _boostItemCode.
            int vip2xEnhanceCount = 0;
            int boostItemUsedCount = 0;
            if (Player.Instance.HasVipBonus(VipBonusType.SkillEnhanceBoost))
            {
                vip2xEnhanceCount = vipSpecInfo.skillEnhanceBoost - Player.Instance.VipStateInfo.skillEnhanceBoostCount;
            }

            // Treats 0 and negative codes as "not loaded yet", so the config is read only once per
            // dialog instance.
            if (_boostItemCode <= 0)
            {
                _boostItemCode = (long)CorgiStaticData.Instance.GetConfig("skillGrindingBoostItemCode");
            }
            boostItemUsedCount = Player.Instance.GetInventoryItemStack(_boostItemCode);

            if (buttonVipEnhance != null)
            {
                buttonVipEnhance.FormerText = GameDataString.GetShortTooltipButtonName(UIShortTopltipButtonType.SkillEnhance);
                buttonVipEnhance.RequiredResource = cachedGoldCost;
                buttonVipEnhance.LatterText = cachedGoldCost.ToString();
            }

            // The boost-item button replaces the 2x button only when the player holds boost items
            // and has no VIP 2x uses left. Otherwise the 2x button shows, enabled only while uses
            // remain above 0.
            if (boostItemUsedCount > 0 && vip2xEnhanceCount <= 0)
            {
                if (buttonVipEnhance2x != null)
                {
                    buttonVipEnhance2x.gameObject.SetActive(false);
                }
                if (buttonBoostWithItem != null)
                {
                    buttonBoostWithItem.gameObject.SetActive(true);
                    string costString = CorgiString.Format("{0} ({1})", cachedGoldCost, boostItemUsedCount);
                    buttonBoostWithItem.RequiredResource = cachedGoldCost;
                    buttonBoostWithItem.LatterText = costString;
                    buttonBoostWithItem.ExternalCondition = boostItemUsedCount > 0;
                }
            }
            else
            {
                if (buttonBoostWithItem != null)
                {
                    buttonBoostWithItem.gameObject.SetActive(false);
                }
                if (buttonVipEnhance2x != null)
                {
                    buttonVipEnhance2x.gameObject.SetActive(true);
                    string costString = CorgiString.Format("{0} ({1})", cachedGoldCost, vip2xEnhanceCount);
                    buttonVipEnhance2x.RequiredResource = cachedGoldCost;
                    buttonVipEnhance2x.LatterText = costString;
                    buttonVipEnhance2x.ExternalCondition = vip2xEnhanceCount > 0;
                }
            }
        }

        /// <summary>
        /// Handler for the scene's inventory-update event, run only while the dialog is open. It
        /// re-caches the items, then reapplies the sort that matches the dropdown label, passing
        /// the book's school for school-based sorts.
        /// </summary>
        public void UpdateInventory()
        {
            if (!IsOpen)
            {
                return;
            }

            // Refreshes the cached item data before the list is rebuilt below.
            inventoryPanel.CacheInventoryItem(null);

            int idx = 0;
            List<InventorySortInfo> sortInfoList = CurInventorySortList;
            // Finds the dropdown label among the options to recover the index. If nothing matches,
            // the inventory is not re-sorted.
            foreach (InventorySortInfo item in sortInfoList)
            {
                if (sortDropDown.value == item.dropDownName)
                {
                    SelectedSortIndex = idx;
                    if (cachedSkillbook != null)
                    {
                        InventorySortingManager.Instance.TargetSkillSchool = cachedSkillbook.School;
                    }
                    inventoryPanel.selectUserSortType = item.sortType;
                    inventoryPanel.SetInventory(null);
                    break;
                }
                ++idx;
            }
        }

        /// <summary>
        /// Shows the book's slot, name, grade text and current exp. Both level labels get the
        /// current level, and SetSkillExpBar later replaces the second with the predicted one.
        /// </summary>
        private void SetSkillBookSlot(Corgi.GameLogic.SkillBook skillbook)
        {
            if (skillbook == null)
            {
                return;
            }

            skillbookSlot.SetItem(skillbook);

            string lvText = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "lvText");
            string maxExpText = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "maxSkillExpText");

            labelSkillName.text = skillbook.Name;
            labelCurSkillLevel.text = CorgiString.Format("{0}.{1}", lvText, skillbook.Level.ToString());
            labelNextSkillLevel.text = CorgiString.Format("{0}.{1}", lvText, skillbook.Level.ToString());
            string gradeMetaText = CorgiString.Format("{0} ({1} {2})", skillbook.GradeName, maxExpText, skillbook.MaxLevel);
            labelSkillGrade.text = GameDataString.GetNameByGrade(skillbook.SkillGrade, gradeMetaText);

            if (!skillbook.IsLevelMax)
            {
                // Fraction of the current level's exp, e.g. 40 / 100 = 0.4.
                float fillRatio = ((float)skillbook.CurExp / (float)skillbook.MaxExp);
                skillExpBar.SetFillRatio(fillRatio, skillExpBarThumb);
                if (skillbook.IsExpMax)
                {
                    labelSkillExp.text = maxExpText;
                }
                else
                {
                    labelSkillExp.text = CorgiString.Format("{0}/{1}", skillbook.CurExp, skillbook.MaxExp);
                }
            }
            else
            {
                // 스킬 레벨이 만렙인 경우 슬라이스 바가 꽉 참
                skillExpBar.SetFillRatio(1.0f, skillExpBarThumb);
                labelSkillExp.text = maxExpText;
            }

            // Clears any earlier preview so only the real exp remains visible.
            if (nextSkillExpBar != null)
            {
                nextSkillExpBar.SetFillRatio(0.0f);
            }
        }

        /// <summary>
        /// Makes skillbook the enhance target, points school-based sorting at its school, redraws
        /// the slot, clears the summed exp and count labels, and stores its raw enhance cost.
        /// SetVip has to run afterwards to apply discounts.
        /// </summary>
        public void SetEnahnceSkillbook(Corgi.GameLogic.SkillBook skillbook)
        {
            if (skillbook == null)
            {
                return;
            }

            cachedSkillbook = skillbook;
            // 인벤토리 재세팅(학파 계산을 위해서)
            InventorySortingManager.Instance.TargetSkillSchool = cachedSkillbook.School;
            SetSkillBookSlot(skillbook);

            // 연금술 딸려온 정보 클리어
            if (labelSumExp != null)
            {
                labelSumExp.text = string.Empty;
            }
            if (labelSumSelect != null)
            {
                // Selection counter reset to 0 of the 5-slot limit.
                labelSumSelect.text = CorgiString.Format("({0}/{1})", 0, 5);
            }

            int enhanceCost = skillbook.GetEnhanceCost();
            cachedGoldCost = enhanceCost;
        }

        /// <summary>
        /// Clears the summed exp and count labels and the inventory selection. It does not touch
        /// the exp bars.
        /// </summary>
        private void ResetSelectSlot()
        {
            // 연금술 딸려온 정보 클리어
            if (labelSumExp != null)
            {
                labelSumExp.text = string.Empty;
            }

            if (labelSumSelect != null)
            {
                labelSumSelect.text = CorgiString.Format("({0}/{1})", 0, 5);
            }

            // Drops all selected scrolls, so a later SetSkillExpBar would compute 0 exp.
            inventoryPanel.ResetSelectMode();
        }

        //? 이벤트
        private void OnSelectionSlot(GameObject sender)
        {
            // Called when a slot is selected. While enhancing, the selection is left alone so the
            // bars are not redrawn mid-animation.
            if (isEnhanceProcess)
            {
                return;
            }
            SetSkillExpBar();
        }

        // Enhance(강화)할 슬롯들을 선택했을 때 스킬바에 경험치를 표시해준다.
        private void SetSkillExpBar()
        {
            // Sums the selected scrolls' exp and previews its result on the labels and bars.
            // cachedSkillbook and skillbookSlot.SkillBook must be set, because both are read
            // without null checks.
            if (inventoryPanel == null || skillExpBar == null || nextSkillExpBar == null)
            {
                return;
            }

            // Null entries in the selection list are skipped and not counted.
            int countSelectSlot = 0;
            int exp = 0;

            List<IInventoryItem> itemList = inventoryPanel.SelectedItemList;

            foreach (IInventoryItem item in itemList)
            {
                if (item == null)
                {
                    continue;
                }

                SpecSkillScrollInfo skillScrollInfo = CorgiLogicHelper.GetSpecSkillScrollInfo(item.Code);
                if (skillScrollInfo == null)
                {
                    Debug.LogError("skillScrollInfo == null : " + item.Code);
                    continue;
                }

                // A scroll of the same school as the book gives 1.5x, truncated: materialExp 75
                // becomes (int)112.5 = 112.
                if (skillScrollInfo.school == skillbookSlot.SkillBook.School)
                {
                    exp += (int)(skillScrollInfo.materialExp * 1.5f);	// 같은 계열이면 1.5배
                }
                else
                {
                    exp += skillScrollInfo.materialExp;
                }
                ++countSelectSlot;
            }

            // Either boost mode doubles the raw sum. After that, the event and guild multipliers
            // apply and the result is rounded to the nearest integer by adding 0.5 and flooring:
            // 250 × 1.1 × 1.05 = 288.75, and 289.25 floors to 289.
            exp = !_useVipBoost && !_useBoostItem ? exp : exp * 2;
            float adjustedValue = (float)exp * _opEventEnhanceReward * _guildBenefitAmount;
            adjustedValue += 0.5f;
            exp = (int)Math.Floor(adjustedValue);


            if (labelSumExp != null)
            {
                string expString = GameDataString.GetString("Exp");
                labelSumExp.text = CorgiString.Format("+{0} {1}", exp, expString);
            }

            if (labelSumSelect != null)
            {
                labelSumSelect.text = CorgiString.Format("{0}/{1}", countSelectSlot, 5);
            }

            // Cleared first and assigned at the end, so IsExpectedLevelMax reflects this preview.
            _expectedSkillLevel = 0;
            int prevLevelMaxExp = 0;
            int currLevelMaxExp = 0;
            // Adds the gain to the book's stacked total and asks for the level that total reaches.
            // prevLevelMaxExp and currLevelMaxExp are used as the cumulative bounds of that level.
            int stackedExp = cachedSkillbook.StackedExp + exp;
            int expectedLevel = CorgiLogicHelper.GetSampleSkillLevelByExp(cachedSkillbook.Code, stackedExp, out prevLevelMaxExp, out currLevelMaxExp);

            string lvText = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "lvText");
            string maxExpText = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "maxSkillExpText");

            // With any gain, the predicted level is shown in green, plus the max text when it
            // equals the book's max level. With no gain, the current level is shown again.
            if (exp > 0)
            {
                labelNextSkillLevel.text = CorgiString.Format("{0}.{1}{2}{3}", lvText, CorgiColor.BBC_COLOR_GREEN, expectedLevel.ToString(), CorgiColor.BBC_COLOR_END);
                if (cachedSkillbook.MaxLevel == expectedLevel)
                {
                    labelNextSkillLevel.text += CorgiString.Format("\n({0})", maxExpText);
                }
            }
            else
            {
                labelNextSkillLevel.text = CorgiString.Format("{0}.{1}", lvText, cachedSkillbook.Level.ToString());
            }

            // The label is relative to the predicted level: stacked 420 between bounds 300 and 500
            // shows "120/200". A total at or above the upper bound shows the max text.
            SetSkillExpBarLabel(prevLevelMaxExp, stackedExp, currLevelMaxExp);

            // If the preview crosses into a higher level, the current bar is hidden and the
            // preview bar shows progress inside the new level. At the max level it stays full.
            if (expectedLevel > cachedSkillbook.Level)
            {
                float fillRatioNext = 1.0f;
                if (expectedLevel < cachedSkillbook.MaxLevel)
                {
                    // For example, stacked 420 between 300 and 500 gives 120 / 200 = 0.6, capped
                    // at 1.0.
                    fillRatioNext = Mathf.Min(1.0f, ((float)(stackedExp - prevLevelMaxExp) / (float)(currLevelMaxExp - prevLevelMaxExp)));
                }
                skillExpBar.gameObject.SetActive(false);
                nextSkillExpBar.SetFillRatio(fillRatioNext, skillExpBarThumb);
            }
            else
            {
                // Within the same level, the preview fills to (CurExp + exp) / MaxExp, e.g. (40 +
                // 30) / 100 = 0.7, capped at 1.0.
                float fillRatioNext = (((float)cachedSkillbook.CurExp + (float)exp) / ((float)cachedSkillbook.MaxExp));
                fillRatioNext = Mathf.Min(fillRatioNext, 1.0f);

                skillExpBar.gameObject.SetActive(true);
                if (exp > 0)
                {
                    nextSkillExpBar.SetFillRatio(fillRatioNext, skillExpBarThumb);
                }
                else
                {
                    // With nothing selected, the current bar is re-applied to move the thumb back
                    // and the preview bar is emptied.
                    skillExpBar.SetFillRatio(skillExpBar.fillAmount, skillExpBarThumb);
                    nextSkillExpBar.SetFillRatio(0.0f);
                }
            }

            _expectedSkillLevel = expectedLevel;
        }

        /// <summary>
        /// Writes "gained/needed" within a level's range, or the max text once exp reaches the
        /// range's upper bound.
        /// </summary>
        private void SetSkillExpBarLabel(int previousLevelMaxExp, int exp, int currentLevelMaxExp)
        {
            if (labelSkillExp == null)
            {
                return;
            }

            string maxExpText = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "maxSkillExpText");
            labelSkillExp.text = exp < currentLevelMaxExp ? CorgiString.Format("{0}/{1}", (exp - previousLevelMaxExp), (currentLevelMaxExp - previousLevelMaxExp)) : maxExpText;
        }

        // BUTTON CALLBACK
        public void OnSkillEnhanceButton()
        {
            // Plain enhance: both boost flags are cleared before the confirmation, because the Yes
            // handler reads them.
            if (isEnhanceProcess)
            {
                return;
            }

            _useVipBoost = false;
            _useBoostItem = false;
            ConfirmSkillEnhance();
        }

        public void OnClickBoostEnhanceButton()
        {
            if (isEnhanceProcess)
            {
                return;
            }

            // VIP 2x enhance: it sets only the VIP flag, which doubles the exp in the preview and
            // is sent as useBoost.
            _useVipBoost = true;
            _useBoostItem = false;
            ConfirmSkillEnhance();
        }

        public void OnClickBoostEnhanceWithItemButton()
        {
            if (isEnhanceProcess)
            {
                return;
            }

            // Boost-item enhance: it sets only the item flag, which adds the item to the
            // confirmation list and is sent as useBoostItem.
            _useVipBoost = false;
            _useBoostItem = true;
            ConfirmSkillEnhance();
        }

        /// <summary>
        /// Yes-answer callback of the confirmation dialog. It passes the boost flags stored when
        /// the button was pressed.
        /// </summary>
        private void ConfrimSkillEnhanceHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.Yes)
            {
                SkillEnhance(_useVipBoost, _useBoostItem);
            }
        }

        /// <summary>
        /// Validates the selection, then shows a Yes/No dialog listing the items to be used and the
        /// discounted gold cost. Sending happens only from the Yes callback.
        /// </summary>
        private void ConfirmSkillEnhance()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog == null)
            {
                return;
            }

            // Copies the non-null selections into a new list so the boost item can be appended
            // without changing the panel's selection.
            List<IInventoryItem> itemList = new List<IInventoryItem>();
            foreach (IInventoryItem item in inventoryPanel.SelectedItemList)
            {
                if (item != null)
                {
                    itemList.Add(item);
                }
            }

            // Nothing selected, or a book already at max level, each shows an OK-only message and
            // stops.
            if (itemList.Count == 0)
            {
                dialog.ShowDialog(GameDataString.GetString("ConfirmTextNotSelectSkillScroll"), DialogType.OKOnly, null, true, 0.0f);
                return;
            }

            if (cachedSkillbook.IsLevelMax)
            {
                dialog.ShowDialog(GameDataString.GetString("DialogTextSkillEnhanceAreadyMaxLevel"), DialogType.OKOnly, null, true, 0.0f);
                return;
            }

            // 스킬 강화 부스트 아이템 추가
            if (_useBoostItem)
            {
                // A one-stack item built only for display in the confirmation list. The request
                // sends item IDs from the panel selection plus the useBoostItem flag, not this
                // object.
                EnhancerItem boostItem = new EnhancerItem();
                boostItem.Load(_boostItemCode);
                boostItem.CurStack = 1;
                itemList.Add(boostItem);
            }

            // The text depends on the mode, checking the boost item first, then VIP, then plain.
            // Each text is formatted with cachedGoldCost, and the boost text also gets the item
            // name from static data, or null if it is missing.
            if (dialog != null)
            {
                dialog.SetSubPage(DialogSubType.ItemList);
                DialogSubPageSet dialogSubPage = dialog.CurDialogSubPage;
                if (dialogSubPage)
                {
                    dialogSubPage.SetItemList(itemList);
                }

                string messageText = null;
                if (_useBoostItem)
                {
                    string itemName = null;
                    SpecItemInfo specItemInfo = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", _boostItemCode);
                    if (specItemInfo != null)
                    {
                        itemName = specItemInfo.name;
                    }
                    messageText = CorgiString.Format(GameDataString.GetString("ConfirmTextSkillEnhanceWithBoost"), cachedGoldCost, itemName);
                }
                else if (_useVipBoost)
                {
                    messageText = CorgiString.Format(GameDataString.GetString("ConfirmTextSkillEnhanceWithVip"), cachedGoldCost);
                }
                else
                {
                    messageText = CorgiString.Format(GameDataString.GetString("ConfirmTextSkillEnhance"), cachedGoldCost);
                }

                // The dialog goes on the global UI layer and its title is set after ShowDialog.
                dialog.Layer = CorgiLayer.GlobalUILayer;
                dialog.ShowDialog(messageText, DialogType.YesNo, ConfrimSkillEnhanceHandler, true, 0.0f);
                dialog.Title = GameDataString.GetString("SkillEnhanceTitle");
            }
        }

        /// <summary>
        /// Sends the enhance request with the IDs of the selected scrolls and the two boost flags.
        /// isEnhanceProcess is set first, so closing and further clicks are ignored until the reply
        /// is handled.
        /// </summary>
        private void SkillEnhance(bool useBoost, bool useBoostItem)
        {
            if (cachedSkillbook == null)
            {
                return;
            }

            isEnhanceProcess = true;

            // Only real selections are sent. With none, no request is made.
            List<string> itemList = new List<string>();
            foreach (IInventoryItem item in inventoryPanel.SelectedItemList)
            {
                if (item == null)
                {
                    continue;
                }
                itemList.Add(item.Id);
            }

            if (itemList.Count > 0)
            {
                // The IDs come from the slot's skill book, the one shown on screen.
                string characterId = skillbookSlot.SkillBook.CharacterId;
                string skillbookId = skillbookSlot.SkillBook.Id;
                CorgiClient.Instance.Request(new SkillBookEnhance(characterId, skillbookId, itemList, useBoost, useBoostItem, OnSkillEnhanceCallback));
            }
        }

        /// <summary>
        /// A failed or missing reply only clears the busy flag. On success, the preview is
        /// recomputed, the cost and animation speed are reset, the inventory is hidden, and the
        /// result animation starts.
        /// </summary>
        private void OnSkillEnhanceCallback(CorgiRequest req)
        {
            if (req == null || !req.IsOk)
            {
                isEnhanceProcess = false;
                return;
            }

            // Runs before the selection is cleared, while the sent scrolls are still selected.
            SetSkillExpBar();

            cachedGoldCost = 0;
            _skillExpBarFillAmount = DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT;
            _skillExpBarFillAmountAcc = 0.0f;
            _fillAmountCount = 0.0f;

            inventoryPanel.Hide(true);
            // The preview bar is emptied and the real bar shown, so the animation starts from the
            // current exp.
            nextSkillExpBar.SetFillRatio(0.0f);
            skillExpBar.gameObject.SetActive(true);

            // The string form of StartCoroutine finds the method by name, so renaming
            // ShowSkillEnhanceProcess breaks this call without a compile error.
            StartCoroutine("ShowSkillEnhanceProcess", req);
        }

        // 스킬 강화 처리 진행 과정
        private IEnumerator ShowSkillEnhanceProcess(CorgiRequest req)
        {
            // Plays the gained exp from the cached pre-enhance book up to the server's result,
            // then applies the result to the dialog and the player data and ends the busy state.
            SkillBookEnhance skillbookEnhance = req as SkillBookEnhance;
            if (skillbookEnhance == null)
            {
                yield break;
            }

            // Visual : 강화 과정

            Corgi.GameLogic.SkillBook resSkillbook = new Corgi.GameLogic.SkillBook();
            // Builds a book from the reply to get the final level and, at the end, the displayed
            // state and new cost.
            resSkillbook.Load(skillbookEnhance.SkillBook);

            int level = cachedSkillbook.Level;
            int exp = cachedSkillbook.CurExp;
            int resLevel = resSkillbook.Level;
            // rewardExp is the total gain from the reply. The loop below subtracts the exp spent
            // finishing each level.
            int rewardExp = CorgiJson.ParseInt(skillbookEnhance.RewardExp, "rewardExp");
            int nextLevelExp = cachedSkillbook.MaxExp;
            int nextLevel = level + 1;

            if (skillExpBarThumb != null)
            {
                skillExpBarThumb.gameObject.SetActive(true);
            }

            // 레벨이 증가할 때 경험치 게이지 채우기
            if (level < resLevel)
            {
                // 레벨업 반복 체크
                int targetExp = nextLevelExp;   // 레벨업 도달 경험치
                // One pass per level gained: fill to the level's max, show the next level's book
                // with a scale pulse, and reset the bar to 0. For example, level 3 at 40/100 with
                // reward 90 to level 4: one pass fills 40 to 100, rewardExp becomes 90 - 60 = 30,
                // and the loop ends.
                for (int i = level; i < resLevel; ++i)
                {
                    // 경험치 바 채우기 애니메이션
                    ExpAnimationInfo expInfo = new ExpAnimationInfo();
                    expInfo.startExp = exp;
                    expInfo.targetExp = targetExp;
                    expInfo.nextLevelExp = nextLevelExp;

                    SoundHelper.PlayUISound("sound_ui_enhance_gauge");
                    // Waits for the fill to finish before applying the level-up.
                    yield return StartCoroutine("ShowExpBarAnimation", expInfo);

                    // Loads a fresh book for the code at nextLevel, keeping the result's Premium
                    // value, so the slot shows each intermediate level.
                    Corgi.GameLogic.SkillBook levelupSkillbook = new Corgi.GameLogic.SkillBook();
                    levelupSkillbook.Load(cachedSkillbook.Code, nextLevel, resSkillbook.Premium);
                    // 레벨 업그레이드 반영
                    skillbookSlot.SetItem(levelupSkillbook);
                    rewardExp -= (nextLevelExp - exp);
                    exp = 0;
                    ++nextLevel;
                    nextLevelExp = levelupSkillbook.MaxExp;

                    // Before the last level-up the next target is a full bar. Otherwise it is the
                    // remaining rewardExp.
                    if (nextLevel < resLevel)
                    {
                        targetExp = levelupSkillbook.MaxExp;
                    }
                    else
                    {
                        targetExp = rewardExp;
                    }

                    // level up 연출 효과
                    if (IsOpen)
                    {
                        // The scale tween plays only while the dialog is visible. It is always
                        // stopped and the scale reset afterwards, so a closed dialog skips only
                        // the 0.15 s wait.
                        skillbookSlot.GetComponent<TweenScale>().ResetToBeginning();
                        skillbookSlot.GetComponent<TweenScale>().enabled = true;
                        yield return new WaitForSeconds(0.15f);
                    }
                    

                    skillbookSlot.transform.localScale = Vector3.one;
                    skillbookSlot.GetComponent<TweenScale>().enabled = false;
                    skillExpBar.SetFillRatio(0.0f, skillExpBarThumb);
                    yield return 0;
                }
            }
            else
            {
                // 레벨업하지 않았을 때 경험치 게이지 채우기
                ExpAnimationInfo expInfo = new ExpAnimationInfo();
                // Without a level-up, the bar fills from the current exp to rewardExp against the
                // current level's max.
                expInfo.startExp = cachedSkillbook.CurExp;
                expInfo.targetExp = rewardExp;
                expInfo.nextLevelExp = cachedSkillbook.MaxExp;

                SoundHelper.PlayUISound("sound_ui_enhance_gauge");
                yield return StartCoroutine("ShowExpBarAnimation", expInfo);
            }

            // The result book replaces the animated state, so the final bar and labels come from
            // the reply and not from the loop's arithmetic.
            SetSkillBookSlot(resSkillbook);
            ResetSelectSlot();

            string characterId = skillbookEnhance.CharacterId;
            Corgi.GameLogic.CharacterItem characterItem = Player.Instance.GetCharacter(characterId);
            if (characterItem != null)
            {
                // Writes the new book data into the owning character, if found.
                characterItem.SkillBooks.UpdateChangeSkillBook(skillbookEnhance.SkillBook);
            }

            // Stores the next enhancement's raw cost before SetVip applies discounts to it.
            int goldCost = resSkillbook.GetEnhanceCost();
            cachedGoldCost = goldCost;

            // Flags character info for refresh, then shows the success message and sound.
            GamePhaseManager.Instance.InvalidateCharacterInfo = true;
            SetVip();
            GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextSucceedToSkillEnhance"), DialogType.OKOnly, null, true, 0.0f);

            SoundHelper.PlayUISound("sound_ui_enhance_ok", 1.2f);

            // The boost flags and the busy flag are cleared only here, after the animation, and
            // the inventory comes back.
            _useBoostItem = false;
            _useVipBoost = false;

            isEnhanceProcess = false;

            // Skip state is cleared so the next enhancement animates again, unless the fill step
            // is still 1.0.
            inventoryPanel.Hide(false);
            isSkipEnhanceProcess = false;

            GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
            GamePhaseManager.Instance.CheckAndShowAccomplishFeats();

            if (skillExpBarThumb != null)
            {
                skillExpBarThumb.gameObject.SetActive(false);
            }

            yield return null;
        }

        /// <summary>
        /// Fills the bar from startExp toward targetExp over nextLevelExp, with a growing step per
        /// frame. When skipped or closed, it sets the end state at once.
        /// </summary>
        private IEnumerator ShowExpBarAnimation(ExpAnimationInfo expInfo)
        {
            int exp = expInfo.startExp;
            int targetExp = expInfo.targetExp;
            int maxExp = expInfo.nextLevelExp;
            // The target fraction is capped at 1.0, so a target above the level's max just fills
            // the bar.
            float targetFillRatio = Math.Min(((float)targetExp / (float)maxExp), 1.0f);

            // A step of 1.0 or more, set by SkipSkillEnhanceProcess, also switches later calls to
            // the instant path.
            if (_skillExpBarFillAmount >= 1.0f)
            {
                isSkipEnhanceProcess = true;
            }

            // The loop stops when the bar is full or when the target fraction is reached.
            if (IsOpen && !isSkipEnhanceProcess)
            {
                float fillRatio = Mathf.Min(1.0f, ((float)exp / (float)maxExp));
                skillExpBar.SetFillRatio(fillRatio, skillExpBarThumb);
                while (skillExpBar.fillAmount < 1.0f)
                {
                    float targetFillAmount = fillRatio + _skillExpBarFillAmount;
                    fillRatio = Mathf.Min(targetFillRatio, targetFillAmount);
                    // Over successive frames the accumulator grows 0, 1, 3, 6, so the step becomes
                    // 0.1, 0.12, 0.16, 0.22. The state is not reset between level passes, so later
                    // levels fill faster.
                    _skillExpBarFillAmountAcc += _fillAmountCount++;
                    _skillExpBarFillAmount = DEFAULT_SKILL_EXP_BAR_FILL_AMOUNT + (_skillExpBarFillAmountAcc / 50.0f); //fillamount 점점 증가
                    skillExpBar.SetFillRatio(fillRatio, skillExpBarThumb);

                    float fillExp = maxExp * fillRatio;
                    labelSkillExp.text = CorgiString.Format("{0}/{1}", (int)fillExp, maxExp);
                    // The label shows exp derived from the fraction, truncated, not the exact exp.
                    if (fillRatio >= targetFillRatio)
                    {
                        break;
                    }
                    yield return 0;
                }
            }
            // 스킵 목적으로 외부에서 값을 변경했을 경우에 대한 대처들
            else
            {
                // Instant path: the bar and the exact exp label are set directly to the target.
                skillExpBar.SetFillRatio(targetFillRatio, skillExpBarThumb);
                labelSkillExp.text = CorgiString.Format("{0}/{1}", targetExp, maxExp);
            }

            yield return 0;
        }

        // 스킬 강화 연출 스킵하기 스킬북 강화
        public void SkipSkillEnhanceProcess()
        {
            // Public skip handler. Setting the step to 1.0 makes any remaining passes jump
            // straight to their targets.
            isSkipEnhanceProcess = true;
            _skillExpBarFillAmount = 1.0f;
        }

        /// <summary>
        /// Dropdown change handler, active only while open. It stores the chosen index, re-sorts
        /// the inventory, and saves the sort type to the options when available.
        /// </summary>
        public void OnSelectSortDropDown()
        {
            if (!IsOpen)
            {
                return;
            }
            int idx = 0;
            List<InventorySortInfo> sortInfoList = CurInventorySortList;
            foreach (InventorySortInfo item in sortInfoList)
            {
                if (sortDropDown.value == item.dropDownName)
                {
                    SelectedSortIndex = idx;
                    if (cachedSkillbook != null)
                    {
                        InventorySortingManager.Instance.TargetSkillSchool = cachedSkillbook.School;
                    }
                    inventoryPanel.selectUserSortType = item.sortType;
                    inventoryPanel.SetInventory(null);
                    if (OptionManager.Instance != null)
                    {
                        OptionManager.Instance.SkillEnhanceSortType = inventoryPanel.selectUserSortType;
                    }
                    break;
                }
                ++idx;
            }
            // The old selection is dropped, then the book is re-applied to restore its raw cost
            // before SetVip applies discounts again.
            ResetSelectSlot();
            SetEnahnceSkillbook(cachedSkillbook);
            SetVip();
        }
    }
}

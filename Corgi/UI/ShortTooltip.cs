/*
 * Builds and shows a compact tooltip for an inventory item, skill book, relic or equipment piece,
 * with action buttons that open other dialogs or send server requests. Each Open overload calls
 * Clear, caches the item and optional owner character, sets alpha to zero and starts a coroutine.
 * The coroutine picks a sub-page, fills labels, adds buttons, resizes the background, waits one
 * frame for grid layout, then fades in and calls the base Open. _pageType is shared state that
 * every label setter and button helper reads. enableButtons filters buttons and notifyTarget
 * receives click notices; Close resets both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.UI
{
    /// <summary> 간략 툴팁 닫힘 버튼을 클릭시 리턴되는 타입이다. </summary>
    public enum UIShortTopltipButtonType
    {
        /// <summary> 장비 : 강화 </summary>
        EquipEnhance = 0,
        /// <summary> 장비 : 융합 </summary>
        ItemFuse = 1,
        /// <summary> 공용 : 판매 </summary>
        ItemSell = 2,
        /// <summary> 스킬북 : 배우기 </summary>
        SkillLearn = 3,
        /// <summary> 스킬북 : 강화 </summary>
        SkillEnhance = 4,
        /// <summary> 스킬북 : 등급 상승 </summary>
        SkillGradeUp = 5,
        /// <summary> 스킬북 : 각성 </summary>
        SkillAwake = 6,
        /// <summary> 장착 </summary>
        ItemEquip = 9,
        /// <summary> 장착 해제 </summary>
        EquipRelease = 10,
        /// <summary> 스킬북 : 장착 </summary>
        SkillEquip = 8,
        /// <summary> 스킬북 : 도감 </summary>
        SkillAlmanac = 15,
        /// <summary> 장비 : 구속 해제 </summary>
        EquipUnbind = 11,
        /// <summary> 아이템 잠금 </summary>
        ItemLock = 12,
        /// <summary> 아이템 잠금 해제 </summary>
        ItemUnLock = 13,
        /// <summary> 장비 : 제련 </summary>
        EquipSmelt = 16,
        /// <summary> 성물 장착 </summary>
        RelicEquip = 17,
        /// <summary> 성물 강화 </summary>   
        RelicUpgrade = 18,
        /// <summary> 성물 상세보기 </summary>
        RelicDetail = 19,
        /// <summary> 보석 합성 </summary>
        LuxuryCombine = 20,
        /// <summary> 장비 강화 S2 </summary>
        EquipEnhanceS2 = 21,
        /// <summary> 보석 융합 S2 </summary>
        LuxuryFuseS2 = 14,
        //소울스톤 강화
        SoulStoneEnhance = 22,
        //소울스톤 관리(장식품 관리)
        SoulStoneMange = 23,
        /// <summary>
        /// Values are explicit and not in declaration order, so reordering members leaves them
        /// unchanged. AddButton maps None (7) to the detail-info button, which opens the full item
        /// tooltip.
        /// </summary>
        None = 7,
        /// <summary>
        /// This is the only value with no case in AddButton's switch, so asking for it adds no
        /// button.
        /// </summary>
        JewelBeckon = 24,
    }

    /// <summary> 간략 툴팁 UI를 관리하는 클래스이다. </summary>
    public class ShortTooltip : DialogBase
    {
        /// <summary>
        /// Each value doubles as an index into subPageList (normal is 0, equip is 1), so the
        /// inspector list must hold the pages in that order.
        /// </summary>
        public enum subTooltipPageType
        {
            normal,
            equip,
        }


        /// <summary>
        /// One complete tooltip layout. [Serializable] lets the Unity inspector fill these widget
        /// references inside subPageList.
        /// </summary>
        [Serializable]
        public class SubTooltipPage
        {
            /// <summary>
            /// ActiveSubPage toggles this root, so only one page is visible at a time.
            /// </summary>
            public GameObject pageGo;
            public UILabel labelTitle;              //툴팁 이름
            public UILabel labelSetTitle;           // 장비 세트 이름
            public UILabel labelBindDesc;           // 장비 구속 해제 정보
            public UILabel labelRequireLevel;       // 장비 요구 레벨
            public UILabel labelStat;               // 툴팁 스탯
            public UILabel labelDesc;               // 툴팁 설명
            public UISprite bindIcon;               // 귀속 아이템 표시 아이콘
            public UISprite subBG;                  // 기타 특수 배경
            public UIGrid grid;                     // 베이스 버튼을 담는 그리드
            public UIButton baseButton;             // 베이스 버튼
            public InventorySlot itemSlot;          // 일반 아이템 슬롯
            public SkillBookSlot skillbookSlot;     // 스킬북 슬롯
            public UIButton lockButton;             // 아이템 잠금/해제 버튼
            /// <summary>
            /// Skill and equipment tooltips fill this list and show it. In the normal layout,
            /// AdjustBgHeight adds 32 pixels while it is visible.
            /// </summary>
            public CharacterIconList charEnableList;    // 사용가능한 캐릭터 리스트

            /// <summary>
            /// A plain object that is shown or hidden directly, not cloned through AddButton. It is
            /// not in buttonList and is not counted in the background height.
            /// </summary>
            public GameObject unBindButton;      //구속해제 버튼

            /// <summary>
            /// Shown only for equipment whose EquipSeason is not 1 and whose EquipType is not
            /// Armor. Its label reads one string key for LUXURY equipment and another for all other
            /// types.
            /// </summary>
            public GameObject stoneManagerButton;
            public UILabel stoneManagerLabel;

            /// <summary>
            /// Set once in Init. AdjustBgHeight restores labels and the grid to these positions
            /// before offsetting them, so repeated layouts do not drift.
            /// </summary>
            [HideInInspector]
            public Vector3 orginLabelBindDescPos = Vector3.zero;
            [HideInInspector]
            public Vector3 orginLabelRequireLevelPos = Vector3.zero;
            [HideInInspector]
            public Vector3 originLabelStatPos = Vector3.zero;
            [HideInInspector]
            public Vector3 orginLabelDescPos = Vector3.zero;
            [HideInInspector]
            public Vector3 orginButtonPos = Vector3.zero;


            /// <summary>
            /// Called once per page from Awake. It hides the template button so only clones made by
            /// AddButton appear, and records the starting positions that AdjustBgHeight needs.
            /// </summary>
            public void Init()
            {
                if (baseButton != null)
                    baseButton.gameObject.SetActive(false);

                if (charEnableList != null)
                    charEnableList.Init();

                if (labelBindDesc != null)
                    orginLabelBindDescPos = labelBindDesc.transform.localPosition;
                if (labelRequireLevel != null)
                    orginLabelRequireLevelPos = labelRequireLevel.transform.localPosition;
                if (labelStat != null)
                    originLabelStatPos = labelStat.transform.localPosition;

                // Every page must assign labelDesc and grid. Both are read here without a null
                // check, unlike the optional widgets above.
                orginLabelDescPos = labelDesc.transform.localPosition;
                orginButtonPos = grid.transform.localPosition;
            }

            /// <summary>
            /// Runs on every page from ShortTooltip.Clear at the start of each Open. It empties and
            /// hides the slots, lock button and character list so nothing from the previous item
            /// remains.
            /// </summary>
            public void Clear()
            {
                if (itemSlot != null)
                {
                    itemSlot.Clear();
                    itemSlot.gameObject.SetActive(false);
                }

                if (skillbookSlot != null)
                {
                    skillbookSlot.Clear();
                    skillbookSlot.gameObject.SetActive(false);
                }

                if (lockButton != null)
                {
                    lockButton.gameObject.SetActive(false);
                }

                if (charEnableList != null)
                    charEnableList.Hide(true);
            }
        }


        /// <summary>
        /// Index of the page now being filled. Every label setter, SetLockButton, AddButton and
        /// AdjustBgHeight read subPageList at this index.
        /// </summary>
        private subTooltipPageType _pageType = subTooltipPageType.normal;

        public List<SubTooltipPage> subPageList = new List<SubTooltipPage>();
        public UISprite spriteBG;

        /// <summary>
        /// Gets an OnNotifyButtonClick message for SkillLearn and SkillAlmanac clicks.
        /// OnClickSkillLernButton also uses it to choose a SkillLearnDialog.Open overload. Close
        /// sets it to null, so a caller must assign it again for each showing.
        /// </summary>
        [HideInInspector]
        public GameObject notifyTarget;

        /// <summary>
        /// When empty, every button is allowed. When it has entries, AddButton drops any type not
        /// listed, lock buttons included. For example, { ItemSell } leaves only the sell button.
        /// Close empties it.
        /// </summary>
        [HideInInspector]
        public List<UIShortTopltipButtonType> enableButtons = new List<UIShortTopltipButtonType>();

        /// <summary>
        /// Background height captured in Awake. AdjustBgHeight adds to this base and
        /// OnCloseComplete restores it.
        /// </summary>
        private int orginHeight;

        /// <summary>
        /// Set by the Open overloads after Clear nulls them, then read by the build coroutines and
        /// click handlers. Close does not reset them, so callbacks that fire after Close still see
        /// the last item.
        /// </summary>
        protected IInventoryItem cachedInventoryItem;
        protected SkillBook cachedSkillBook;
        protected CharacterItem cachedCharacterItem;

        /// <summary>
        /// Clones made by AddButton. Clear destroys them, and their count drives the background
        /// height. The reused lock button is never added here.
        /// </summary>
        private List<UIButton> buttonList = new List<UIButton>();

        /// <summary>
        /// Writes to the active page's title label and skips the write when the page has none. The
        /// other string setters below follow the same pattern for their own labels.
        /// </summary>
        private string Title
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelTitle;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }

        /// <summary>
        /// Reading returns the object's own layer. Writing goes through CorgiArtTools.SetLayer.
        /// Clear resets it to GlobalUILayer, and the skill-book and relic overloads switch it to
        /// UILayer when allowOnlyEquip is set.
        /// </summary>
        public CorgiLayer Layer
        {
            get
            {
                return (CorgiLayer)gameObject.layer;
            }
            set
            {
                CorgiArtTools.SetLayer(gameObject, (int)value, true);
            }
        }

        /// <summary>
        /// Unlike the Title setter, this getter has no null guard. SetSkillBook uses it to append
        /// text after the title is set.
        /// </summary>
        private UILabel TitleLabel
        {
            get
            {
                return subPageList[(int)_pageType].labelTitle;
            }
        }

        private string SetItemTitle
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelSetTitle;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }

        /// <summary>
        /// Set only by the equipment paths. AdjustBgHeight reads this label's height in the equip
        /// layout.
        /// </summary>
        private string Stat
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelStat;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }

        private string Desc
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelDesc;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }

        private string RequireLevel
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelRequireLevel;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }

        private string BindInfoDesc
        {
            set
            {
                UILabel label = subPageList[(int)_pageType].labelBindDesc;
                if (label != null)
                {
                    label.text = value;
                }
            }
        }


        /// <summary>
        /// Assigns the widget type before base.Awake runs. Pages are initialised before orginHeight
        /// is read, so the stored height is the unexpanded background.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ShortTooltip;

            base.Awake();


            SetCloseBasePopup(true);

            foreach (SubTooltipPage subPage in subPageList)
            {
                subPage.Init();
            }

            orginHeight = spriteBG.height;
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Resets the per-opening options after the base close so the next caller starts with all
        /// buttons allowed and no notify target.
        /// </summary>
        public override void Close()
        {
            base.Close();

            notifyTarget = null;
            enableButtons.Clear();
        }

        /// <summary>
        /// Restores the background height before deactivating, so the next Open starts from the
        /// base size. Each Open overload reactivates the object.
        /// </summary>
        protected override void OnCloseComplete()
        {
            spriteBG.height = orginHeight;

            base.OnCloseComplete();

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Generic entry with no character context. After Clear, cachedCharacterItem is null, and
        /// equipment goes to the equip page through SetInventoryItem without character-specific
        /// buttons.
        /// </summary>
        public void Open(IInventoryItem inventoryItem)
        {
            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);

            // Keeps the tooltip invisible while the coroutine builds it. The coroutine sets alpha
            // to 1 one frame later, after the grid has laid out.
            Alpha = 0f;

            // Must run before the caches are set, because Clear nulls them.
            Clear();

            cachedInventoryItem = inventoryItem;

            // The coroutine is started by its name string, so renaming SetInventoryItem also
            // requires changing this literal.
            StartCoroutine("SetInventoryItem");
        }

        public void Open(IInventoryItem inventoryItem, CharacterItem ownerCharacter)
        {
            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);

            Alpha = 0f;

            Clear();

            cachedInventoryItem = inventoryItem;
            cachedCharacterItem = ownerCharacter;

            StartCoroutine("SetInventoryItem");
        }

        /// <summary>
        /// Returns before any state change when the book is null or blank. ownerCharacter must be
        /// non-null, because SetSkillBook calls HasSkill on it without a check.
        /// </summary>
        public void Open(SkillBook skillbook, bool allowOnlyEquip, CharacterItem ownerCharacter)
        {
            if (skillbook == null || (skillbook != null && skillbook.IsBlank))
                return;

            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);

            Alpha = 0f;
            Clear();

            // The layer is chosen after Clear, because Clear always resets it to GlobalUILayer.
            if (allowOnlyEquip)
            {
                Layer = CorgiLayer.UILayer;
            }
            else
            {
                Layer = CorgiLayer.GlobalUILayer;
            }

            cachedSkillBook = skillbook;
            cachedCharacterItem = ownerCharacter;

            StartCoroutine(SetSkillBook(allowOnlyEquip));
        }

        /// <summary>
        /// Differs from the two-argument overload by the bool. A null ownerCharacter is allowed
        /// here, and SetRelic then offers only the detail button. The item must be a RelicItem,
        /// because SetRelic uses the cast result directly.
        /// </summary>
        public void Open(IInventoryItem relicItem, bool allowOnlyEquip, CharacterItem ownerCharacter)
        {
            if (relicItem == null)
                return;

            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);

            Alpha = 0f;
            Clear();

            if (allowOnlyEquip)
            {
                Layer = CorgiLayer.UILayer;
            }
            else
            {
                Layer = CorgiLayer.GlobalUILayer;
            }

            cachedInventoryItem = relicItem;
            cachedCharacterItem = ownerCharacter;

            StartCoroutine(SetRelic(allowOnlyEquip));
        }

        /// <summary>
        /// A caller with a value typed as EquipItem binds here rather than to Open(IInventoryItem,
        /// CharacterItem), because this overload is more specific. The lock and unbind callbacks
        /// rely on that through their "as EquipItem" casts. characterItem must be non-null, since
        /// SetEquipItem calls methods on it.
        /// </summary>
        public void Open(EquipItem equipItem, CharacterItem characterItem)
        {
            if (gameObject.activeSelf == false)
                gameObject.SetActive(true);

            Alpha = 0f;

            Clear();

            cachedInventoryItem = equipItem;
            cachedCharacterItem = characterItem;

            StartCoroutine("SetEquipItem");
        }

        /// <summary>
        /// Resets text on the currently active page, the caches, the layer, every page's widgets
        /// and the cloned buttons, in that order.
        /// </summary>
        private void Clear()
        {
            // These setters target whichever page _pageType points at before the new page is
            // chosen. The page picked later is emptied by its own setters or shows its old text.
            Title = string.Empty;
            Stat = string.Empty;
            Desc = string.Empty;

            cachedInventoryItem = null;
            cachedSkillBook = null;
            cachedCharacterItem = null;

            Layer = CorgiLayer.GlobalUILayer;

            foreach (SubTooltipPage subPage in subPageList)
            {
                subPage.Clear();
            }

            // DestroyImmediate removes the clones this frame. The build coroutine runs up to its
            // first yield in the same frame, and deferred destruction would leave old clones in
            // the grid when it repositions.
            foreach (UIButton button in buttonList)
            {
                GameObject.DestroyImmediate(button.gameObject);
            }
            buttonList.Clear();
        }

        /// <summary>
        /// Applies the enableButtons whitelist, then maps each type to its click handler. The two
        /// lock types go to SetLockButton, which reuses the page's fixed lock button. Every other
        /// type clones the template.
        /// </summary>
        private void AddButton(UIShortTopltipButtonType type)
        {
            if (enableButtons.Count > 0)
            {
                if (enableButtons.Contains(type) == false)
                    return;
            }

            switch (type)
            {
                case UIShortTopltipButtonType.ItemSell:
                    AddButton(type, OnClickSellButton);
                    break;
                case UIShortTopltipButtonType.ItemFuse:
                    AddButton(type, OnClickFuseButton);
                    break;
                // None produces the detail-info button.
                case UIShortTopltipButtonType.None:
                    AddButton(type, OnClickDetailInfoButton);
                    break;
                case UIShortTopltipButtonType.EquipEnhance:
                    AddButton(type, OnClickEquipEnhanceButton);
                    break;
                case UIShortTopltipButtonType.EquipEnhanceS2:
                    AddButton(type, OnClickEquipEnhanceButtonS2);
                    break;
                case UIShortTopltipButtonType.EquipSmelt:
                    AddButton(type, OnClickEquipSmeltButton);
                    break;
                // LuxuryFuseS2 is wired to OnClickEquipJewelFusionButtonS1, which opens
                // JewelFusionDialog.
                case UIShortTopltipButtonType.LuxuryFuseS2:
                    AddButton(type, OnClickEquipJewelFusionButtonS1);
                    break;
                case UIShortTopltipButtonType.ItemEquip:
                    AddButton(type, OnClickItemEquipButton);
                    break;
                case UIShortTopltipButtonType.EquipRelease:
                    AddButton(type, OnClickEquipReleaseButton);
                    break;
                case UIShortTopltipButtonType.SkillEquip:
                    AddButton(type, OnClickSkillEquipButton);
                    break;
                case UIShortTopltipButtonType.SkillLearn:
                    AddButton(type, OnClickSkillLernButton);
                    break;
                case UIShortTopltipButtonType.SkillEnhance:
                    AddButton(type, OnClickSkillEnhanceButton);
                    break;
                case UIShortTopltipButtonType.SkillGradeUp:
                    AddButton(type, OnClickSkillGradeUpButton);
                    break;
                case UIShortTopltipButtonType.SkillAwake:
                    AddButton(type, OnClickSkillAwakeButton);
                    break;
                case UIShortTopltipButtonType.EquipUnbind:
                    AddButton(type, OnClickEquipUnbindButton);
                    break;
                case UIShortTopltipButtonType.ItemLock:
                    SetLockButton(type, OnClickItemLockButton);
                    break;
                case UIShortTopltipButtonType.ItemUnLock:
                    SetLockButton(type, OnClickItemUnLockButton);
                    break;
                case UIShortTopltipButtonType.SkillAlmanac:
                    AddButton(type, OnClickSkillAlmanacButton);
                    break;
                case UIShortTopltipButtonType.RelicEquip:
                    AddButton(type, OnClickRelicEquipButton);
                    break;
                case UIShortTopltipButtonType.RelicUpgrade:
                    AddButton(type, OnClickRelicEnhanceButton);
                    break;
                case UIShortTopltipButtonType.RelicDetail:
                    AddButton(type, OnClickRelicDetailButton);
                    break;
                case UIShortTopltipButtonType.LuxuryCombine:
                    AddButton(type, OnClickLuxuryCombineButton);
                    break;
                case UIShortTopltipButtonType.SoulStoneEnhance:
                    AddButton(type, OnClickSoulStoneEnhanceButton);
                    break;
                case UIShortTopltipButtonType.SoulStoneMange:
                    AddButton(type, OnClickSoulStoneManageButton);
                    break;
            }
        }

        /// <summary>
        /// Returns when the page has no lock button. The onClick list is cleared before adding, so
        /// reopening the tooltip does not stack lock and unlock handlers on the same button.
        /// </summary>
        private void SetLockButton(UIShortTopltipButtonType type, EventDelegate.Callback callback)
        {
            UIButton button = subPageList[(int)_pageType].lockButton;
            if (button == null)
                return;

            GameObject go = button.gameObject;

            go.SetActive(true);

            UIButton newButton = button;
            newButton.onClick.Clear();
            EventDelegate.Add(newButton.onClick, callback);

            // Only direct children are searched, and the first UILabel found gets the localized
            // name.
            for (int i = 0; i < go.transform.childCount; ++i)
            {
                UILabel label = go.transform.GetChild(i).GetComponent<UILabel>();

                if (label != null)
                {
                    label.text = GameDataString.GetShortTooltipButtonName(type);
                    break;
                }
            }

            UpdateButtonState(type, newButton);
        }

        /// <summary>
        /// Clones the page's hidden template into the grid, names it after the enum value, tags it
        /// for tutorials, wires the click, sets the label and state, and records it in buttonList.
        /// Its final position comes later, when the grid repositions.
        /// </summary>
        private void AddButton(UIShortTopltipButtonType type, EventDelegate.Callback callback)
        {
            SubTooltipPage subPage = subPageList[(int)_pageType];

            UIButton button = subPage.baseButton;
            UIGrid grid = subPage.grid;

            GameObject newGO = GameObject.Instantiate(button.gameObject) as GameObject;
            newGO.name = type.ToString();
            // Assigning the parent through transform keeps the world position. The local position
            // and scale are then reset so the clone starts at the grid origin at unit scale.
            newGO.transform.parent = grid.transform;
            newGO.transform.localPosition = Vector3.zero;
            newGO.transform.localScale = Vector3.one;
            newGO.SetActive(true);

            // Only these types get a tutorial tag. EquipEnhance and EquipEnhanceS2 share one tag,
            // so either version's button matches the same tutorial step.
            switch (type)
            {
                case UIShortTopltipButtonType.ItemEquip:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_ITEM_EQUIP_BUTTON);
                    break;
                case UIShortTopltipButtonType.SkillLearn:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SKILL_LEARN_BUTTON);
                    break;
                case UIShortTopltipButtonType.SkillEquip:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SKILL_EQUIP_BUTTON);
                    break;
                case UIShortTopltipButtonType.SkillEnhance:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SKILL_ENHANCE_BUTTON);
                    break;
                case UIShortTopltipButtonType.EquipEnhance:
                case UIShortTopltipButtonType.EquipEnhanceS2:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_EQUIP_ENHANCE_BUTTON);
                    break;
                case UIShortTopltipButtonType.SkillAwake:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SKILL_AWAKE_BUTTON);
                    break;
                case UIShortTopltipButtonType.LuxuryFuseS2:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_EQUIP_JEWELFUSION_BUTTON);
                    break;
                case UIShortTopltipButtonType.SkillAlmanac:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SKILL_ALMANAC_BUTTON);
                    break;
                case UIShortTopltipButtonType.EquipSmelt:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_EQUIP_SMELT_BUTTON);
                    break;
                case UIShortTopltipButtonType.RelicEquip:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_RELIC_EQUIP_BUTTON);
                    break;
                case UIShortTopltipButtonType.RelicUpgrade:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_RELIC_ENHANCE_BUTTON);
                    break;
                case UIShortTopltipButtonType.LuxuryCombine:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_LUXURY_COMBINE_BUTTON);
                    break;
                case UIShortTopltipButtonType.SoulStoneEnhance:
                    newGO.SetTutorialTag(CorgiTutorialTag.SHORT_TOOLTIP_SOULSTONE_ENHANCE_BUTTON);
                    break;
            }

            UIButton newButton = newGO.GetComponent<UIButton>();
            EventDelegate.Add(newButton.onClick, callback);

            for (int i = 0; i < newGO.transform.childCount; ++i)
            {
                UILabel label = newGO.transform.GetChild(i).GetComponent<UILabel>();

                if (label != null)
                {
                    label.text = GameDataString.GetShortTooltipButtonName(type);
                    break;
                }
            }

            UpdateButtonState(type, newButton);

            buttonList.Add(newButton);
        }

        /// <summary>
        /// Enables or disables a new button according to the cached item. Nothing changes when
        /// neither an inventory item nor a skill book is cached, and types without a case keep the
        /// template's state.
        /// </summary>
        private void UpdateButtonState(UIShortTopltipButtonType type, UIButton button)
        {
            if (cachedInventoryItem == null && cachedSkillBook == null)
                return;

            switch (type)
            {
                case UIShortTopltipButtonType.ItemFuse:
                case UIShortTopltipButtonType.ItemSell:
                    // Starts enabled and can only be turned off. A locked item is disabled first.
                    // An unlocked piece of equipment that the player has equipped is disabled
                    // next.
                    bool isEnable = true;

                    // 아이템이 잠겨 있으면 제거 불가능함

                    if (isEnable == true)
                        isEnable = !cachedInventoryItem.IsLocked;


                    // 해당 캐릭터가 장착 하고 있으면 판매 불가능함
                    if (isEnable == true)
                    {
                        if (cachedInventoryItem.ItemType == InventoryItemType.Equip)
                        {
                            if (Player.Instance.IsEquippedItem(cachedInventoryItem.Id))
                                isEnable = false;
                        }
                    }

                    // Disabled buttons get their label at half alpha. For example, a locked item's
                    // sell button shows alpha 0.5 and does not respond.
                    button.isEnabled = isEnable;

                    UILabel label = button.GetComponentInChildren<UILabel>();
                    if (label != null)
                        label.alpha = (isEnable == false) ? 0.5f : 1f;
                    break;
                case UIShortTopltipButtonType.ItemLock:
                case UIShortTopltipButtonType.ItemUnLock:
                    // Only the sprite changes. A locked item shows the normal favourite sprite and
                    // an unlocked one shows the disabled sprite, so the icon reflects the current
                    // lock state.
                    if (cachedInventoryItem.IsLocked)
                    {
                        button.normalSprite = "btn_favorite_normal";
                    }
                    else
                    {
                        button.normalSprite = "btn_favorite_disable";
                    }
                    break;
                case UIShortTopltipButtonType.SkillLearn:
                    SkillItem skillItem = cachedInventoryItem as SkillItem;
                    if (skillItem == null)
                        break;

                    // A skill item that no character can use gets a disabled learn button.
                    if (skillItem.EnableCharList.Count == 0)
                    {
                        ButtonDisable(button);
                    }
                    else
                    {
                        ButtonEnable(button);
                    }
                    break;
                case UIShortTopltipButtonType.ItemEquip:
                    EquipItem equipInven = cachedInventoryItem as EquipItem;
                    // Checked only when both an equipment item and a character are cached.
                    // Otherwise the clone keeps the template's enabled state.
                    if (equipInven != null && cachedCharacterItem != null)
                    {
                        if (equipInven.CanEquip(cachedCharacterItem) == false)
                        {
                            ButtonDisable(button);
                        }
                        else
                        {
                            ButtonEnable(button);
                        }
                    }
                    break;
                case UIShortTopltipButtonType.SkillAwake:
                    // Reads cachedSkillBook without a null check. That holds because only
                    // SetSkillBook requests this button. Awakening needs the spec flag and a book
                    // at max level.
                    SpecSkillScrollInfo info = CorgiLogicHelper.GetSpecSkillScrollInfo(cachedSkillBook.Code);
                    if (info.awakenable && cachedSkillBook.IsMaxLevel)
                    {
                        ButtonEnable(button);
                    }
                    else
                    {
                        ButtonDisable(button);
                    }
                    break;
                case UIShortTopltipButtonType.SkillEnhance:
                    SkillBook skillSkroll = cachedSkillBook as SkillBook;
                    if (skillSkroll != null)
                    {
                        // An enhance button on a book already at max level is disabled.
                        if (skillSkroll.IsLevelMax)
                        {
                            ButtonDisable(button);
                        }
                        else
                        {
                            ButtonEnable(button);
                        }
                    }
                    break;
                case UIShortTopltipButtonType.SkillGradeUp:
                    // A grade-up button is always enabled when a skill book is cached.
                    // OnClickSkillGradeUpButton checks IsGradeMax at click time instead.
                    SkillBook skillGradeScroll = cachedSkillBook as SkillBook;
                    if (skillGradeScroll != null)
                    {
                        ButtonEnable(button);
                    }
                    break;
            }
        }

        private void ButtonEnable(UIButton button)
        {
            button.isEnabled = true;
            UILabel label = button.GetComponentInChildren<UILabel>();
            if (label != null)
                label.alpha = 1f;
        }

        /// <summary>
        /// Public counterpart to ButtonEnable. Both set isEnabled and use label alpha 0.5 or 1 as
        /// the visual cue.
        /// </summary>
        public void ButtonDisable(UIButton button)
        {
            button.isEnabled = false;
            UILabel label = button.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.alpha = 0.5f;
            }
        }

        /// <summary> 장비의 속박 여부에 따른 추가 버튼을 처리한다. </summary>
        private void CheckEquipBindState(EquipItem equipItem)
        {
            if (equipItem == null)
                return;

            // A non-null BindingId marks the item as bound, and only then is the unbind button
            // requested.
            if (equipItem.BindingId != null)
            {
                AddButton(UIShortTopltipButtonType.EquipUnbind);
            }

        }


        /// <summary> 라벨 내용과 버튼 수를 바탕으로 배경 높이와 위치를 조절. </summary>
        private void AdjustBgHeight()
        {
            // Recomputes the positions and background size for the active page from the current
            // label text and button count. Every position is reset to its original first, so
            // calling this again does not accumulate offsets.
            SubTooltipPage subPage = subPageList[(int)_pageType];

            UIGrid grid = subPage.grid;

            UILabel labelDesc = subPage.labelDesc;

            UILabel labelStat = subPage.labelStat;

            Vector3 orginButtonPos = subPage.orginButtonPos;

            Vector3 orginLabelDescPos = subPage.orginLabelDescPos;

            Vector3 originLabelStatPos = subPage.originLabelStatPos;

            // Pixels of content beyond the original layout. It is also used at the end to lift the
            // whole tooltip by half this amount.
            int extraHeight = 0;

            transform.localPosition = Vector3.zero;

            grid.transform.localPosition = orginButtonPos;
            labelDesc.transform.localPosition = orginLabelDescPos;

            // Normal layout: extraHeight = description height (when non-empty) + 32 if the
            // character list is visible. The grid moves down by that amount, and the background
            // grows 80 per button beyond the first. For example, 3 buttons, a description 40 high
            // and a visible list give extra 72 and a background of orginHeight + 160 + 72. With no
            // buttons the term is -80.
            if (_pageType == subTooltipPageType.normal)
            {
                if (labelDesc.text.Length > 0)
                {
                    extraHeight += labelDesc.height;
                }

                if (subPage.charEnableList != null && subPage.charEnableList.IsVisible == true)
                    extraHeight += 32;

                labelDesc.transform.localPosition = orginLabelDescPos;
                grid.transform.localPosition = orginButtonPos - new Vector3(0f, (float)extraHeight, 0f);

                spriteBG.height = orginHeight + ((buttonList.Count - 1) * 80) + extraHeight;

            }
            else if (_pageType == subTooltipPageType.equip)
            {
                // Equip layout starts with a fixed 28. A non-empty bind description adds 35 and
                // pushes the required-level label down 35. Stat height is added, and a non-empty
                // description adds its height + 24.
                extraHeight += 28;

                if (subPage.labelBindDesc.text.Length > 0)
                {
                    extraHeight += 35;
                    subPage.labelRequireLevel.transform.localPosition = subPage.orginLabelRequireLevelPos - new Vector3(0f, 35f);
                }
                else
                {
                    subPage.labelRequireLevel.transform.localPosition = subPage.orginLabelRequireLevelPos;
                }

                if (labelStat.text.Length > 0)
                {
                    extraHeight += labelStat.height;
                }

                if (labelDesc.text.Length > 0)
                {
                    extraHeight += (labelDesc.height + 24);
                }

                // Stat sits 20 below the bottom of the required-level label, and the description
                // sits stat height + 24 below the stat. This stacks them after the optional bind
                // line.
                float newY = subPage.labelRequireLevel.transform.localPosition.y - subPage.labelRequireLevel.height - 20;

                labelStat.transform.SetLocalPositionY(newY);

                Vector3 labelDescPos = labelStat.transform.localPosition;
                labelDescPos.y -= (labelStat.height + 24);
                labelDesc.transform.localPosition = labelDescPos;

                grid.transform.localPosition = orginButtonPos;

                // With more than 4 buttons the background needs (n - 2) * 80 + 40, but never less
                // than extraHeight + 150. For example, 6 buttons and extra 237 give max(360, 387)
                // = 387. subBG only grows by extraHeight.
                int endExtraHeight = 0;

                if (buttonList.Count > 4)
                {
                    endExtraHeight = (buttonList.Count - 2) * 80 + 40;
                }

                if (endExtraHeight < (extraHeight + 150))
                {
                    endExtraHeight = extraHeight + 150;
                }

                spriteBG.height = orginHeight + endExtraHeight;
                subPage.subBG.height = orginHeight + extraHeight;
            }

            // The tooltip is raised by half the extra height, using integer division, so it stays
            // centred. For example, extra 237 moves it up 118.
            if (extraHeight > 0)
            {
                transform.localPosition = new Vector3(0f, (float)(extraHeight / 2), 0f);
            }
        }

        /// <summary> 하위 페이지를 활성화시킨다. </summary>
        private void ActiveSubPage(subTooltipPageType type)
        {
            // _pageType is set before anything else, so every later setter and helper targets this
            // page. All pages are hidden first so exactly one stays active.
            _pageType = type;

            foreach (SubTooltipPage subPage in subPageList)
            {
                subPage.pageGo.SetActive(false);
            }

            subPageList[(int)type].pageGo.SetActive(true);
        }


        /// <summary> 성물인 경우 코루틴으로 전부 처리. </summary>
        private IEnumerator SetRelic(bool allowOnlyEquip)
        {
            // Relics always use the normal page. The build ends in the same order as the other
            // coroutines: layout, grid reposition, one frame wait, then fade in and open.
            ActiveSubPage(subTooltipPageType.normal);

            SubTooltipPage subPage = subPageList[(int)_pageType];

            InventorySlot itemSlot = subPage.itemSlot;
            UIGrid grid = subPage.grid;
            CharacterIconList charEnableList = subPage.charEnableList;
            UISprite bindIcon = subPage.bindIcon;

            RelicItem relic = cachedInventoryItem as RelicItem;

            // The description reads "owned : <stack>" on the first line, followed by the relic
            // skill text.
            Title = relic.GetTooltipTitle();

            string ownedText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "owned");
            string relicDesc = CorgiString.Format("{0} : {1}", ownedText, relic.Stack);
            relicDesc += "\n";
            relicDesc += relic.GetTooltipDesc(relic.RelicSkill);
            Desc = relicDesc;

            // Without a character only the detail button is offered. With one, equip appears
            // unless the character already holds this same relic instance (a reference
            // comparison), upgrade is skipped in equip-only mode, and detail is always added.
            if (cachedCharacterItem == null)
            {
                AddButton(UIShortTopltipButtonType.RelicDetail);
            }
            else
            {
                if (cachedCharacterItem.RelicItem != null)
                {
                    if (cachedCharacterItem.RelicItem != relic)
                        AddButton(UIShortTopltipButtonType.RelicEquip);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.RelicEquip);
                }

                if (!allowOnlyEquip)
                    AddButton(UIShortTopltipButtonType.RelicUpgrade);

                AddButton(UIShortTopltipButtonType.RelicDetail);
            }

            if (itemSlot != null)
            {
                itemSlot.gameObject.SetActive(true);
                itemSlot.SetItem(relic);
            }

            // Layout must run after all text and buttons are set, because it reads label heights
            // and buttonList.Count.
            AdjustBgHeight();

            grid.repositionNow = true;

            // Waits one frame so the grid can apply repositionNow before the tooltip becomes
            // visible at alpha 1.
            yield return null;

            Alpha = 1f;

            Open();
        }


        /// <summary> 스킬북인 경우 코루틴으로 전부 처리. </summary>
        private IEnumerator SetSkillBook(bool allowOnlyEquip)
        {
            ActiveSubPage(subTooltipPageType.normal);

            SubTooltipPage subPage = subPageList[(int)_pageType];

            UIGrid grid = subPage.grid;
            SkillBookSlot skillbookSlot = subPage.skillbookSlot;

            SkillBook skillbook = cachedSkillBook;
            CharacterItem ownerCharacter = cachedCharacterItem;

            // The equip button is offered only when the character does not already have this book.
            if (ownerCharacter.HasSkill(skillbook.Id) == false)
            {
                AddButton(UIShortTopltipButtonType.SkillEquip);
            }

            // In equip-only mode the enhance, awake and grade-up buttons are skipped. Otherwise an
            // un-awakened book gets awake when IsPossibleAwake holds, and grade-up when it does
            // not.
            if (allowOnlyEquip == false)
            {
                AddButton(UIShortTopltipButtonType.SkillEnhance);

                if (skillbook.IsAwake == false)
                {
                    if (skillbook.IsPossibleAwake)
                        AddButton(UIShortTopltipButtonType.SkillAwake);
                    else
                        AddButton(UIShortTopltipButtonType.SkillGradeUp);
                }
            }

            AddButton(UIShortTopltipButtonType.SkillAlmanac);
            AddButton(UIShortTopltipButtonType.None);

            Title = skillbook.GetTooltipTitle();
            // Books whose MaxLevel is 1 get a second, smaller grey title line with a localized
            // note. This relies on the page having a title label.
            if (skillbook.MaxLevel == 1)
                TitleLabel.text += CorgiString.Format("\n[sup][999999]({0})[-]", GameDataString.GetString("SkillbookTooltipOnlySkillEnhance"));

            string skillDesc = skillbook.GetTooltipDesc();   //스킬 기본 설명
            string cutSkillDesc = string.Empty;
            // Wrap fits the description into the normal page's label with a limit of 56 and
            // returns what fits in cutSkillDesc. When that is shorter than the full text, Shorten
            // marks the cut with "...".
            subPageList[0].labelDesc.Wrap(skillDesc, out cutSkillDesc, 56);
            if (skillDesc.Length > cutSkillDesc.Length)
            {
                cutSkillDesc = CorgiString.Shorten(cutSkillDesc, "...");
            }

            Desc = cutSkillDesc;

            if (skillbookSlot != null)
            {
                skillbookSlot.gameObject.SetActive(true);
                skillbookSlot.SetItem(skillbook);
            }

            AdjustBgHeight();

            grid.repositionNow = true;

            yield return null;

            Alpha = 1f;

            Open();

        }

        /// <summary> 아이템인 경우 코루틴으로 전부 처리. </summary>
        private IEnumerator SetInventoryItem()
        {
            // Equipment uses the equip page and every other type uses the normal page. The
            // branches below then set text and buttons per ItemType.
            IInventoryItem inventoryItem = cachedInventoryItem;

            if (inventoryItem.ItemType != InventoryItemType.Equip)
            {
                ActiveSubPage(subTooltipPageType.normal);
            }
            else
            {
                ActiveSubPage(subTooltipPageType.equip);
            }

            SubTooltipPage subPage = subPageList[(int)_pageType];

            UIGrid grid = subPage.grid;
            InventorySlot itemSlot = subPage.itemSlot;
            CharacterIconList charEnableList = subPage.charEnableList;
            UISprite bindIcon = subPage.bindIcon;


            // A Skill-typed item that is not a SkillItem ends the coroutine with yield break.
            // Alpha stays 0 and the base Open is never called, so nothing appears.
            if (inventoryItem.ItemType == InventoryItemType.Skill)
            {
                SkillItem item = inventoryItem as SkillItem;

                if (item == null)
                    yield break;

                Title = item.GetTooltipTitle();
                AddButton(UIShortTopltipButtonType.SkillLearn);
                AddButton(UIShortTopltipButtonType.ItemSell);

                // Character passives and skill-book skills get no almanac button.
                if (item.SkillType != SkillType.PASSIVE_CHARACTER && item.SkillType != SkillType.SKILL_BOOK)
                {
                    AddButton(UIShortTopltipButtonType.SkillAlmanac);
                }

                AddButton(UIShortTopltipButtonType.None);

                // Only one of the two lock buttons is requested, chosen by the current lock state.
                // Both map to the same reused lock button.
                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }

                if (charEnableList != null)
                {
                    charEnableList.SetCharacterIcon(item.EnableCharList, false);
                    charEnableList.Hide(false);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Equip)
            {
                EquipItem item = inventoryItem as EquipItem;

                Title = item.GetTooltipTitle();
                SetItemTitle = item.GetTooltipSetItemName();
                BindInfoDesc = item.GetTooltipBindInfo();
                RequireLevel = item.GetTooltipRequireLevel();

                // In this generic path the unbind button follows the bind state alone.
                // SetEquipItem also requires that the character is not wearing the item.
                if (item != null && item.BindingId != null)
                {
                    subPage.unBindButton.SetActive(true);
                }
                else
                {
                    subPage.unBindButton.SetActive(false);
                }

                if (charEnableList != null)
                {
                    charEnableList.SetCharacterIcon(item.EnableCharList, true);
                    charEnableList.Hide(false);
                }
                subPage.stoneManagerButton.SetActive(false);

                if (item.EquipSeason != 1 && item.EquipType != EquipType.Armor)
                {
                    subPage.stoneManagerButton.SetActive(true);

                    if (item.EquipType == EquipType.LUXURY)
                    {
                        subPage.stoneManagerLabel.text = GameDataString.GetString("soulStoneManage");
                    }
                    else
                    {
                        subPage.stoneManagerLabel.text = GameDataString.GetString("LuxuryManagement");
                    }

                }

                // Season-1 equipment uses the grade spec and offers EquipEnhance plus
                // LuxuryFuseS2. Other seasons use the level spec and offer EquipEnhanceS2 plus
                // EquipSmelt. Enhance appears only while IntensionCount is below the spec maximum,
                // so maximum 10 with count 10 shows no enhance button.
                if (item.IsEnhancePossibleEquipType)
                {
                    if (item.EquipSeason != 1)
                    {

                        SpecEnchanceStatInfo enchanceStatInfo = Singleton<CorgiStaticData>.Instance.GetEnhanceStatInfo(item.EquipLevel);

                        if (enchanceStatInfo == null)
                        {
                            Debug.LogError("enchanceStatInfo == null");
                            // A missing spec row ends the build here. The tooltip stays invisible
                            // and unopened, and the buttons already added remain until the next
                            // Clear.
                            yield break;
                        }

                        if (enchanceStatInfo.maxEnchance > item.IntensionCount)
                        {
                            AddButton(UIShortTopltipButtonType.EquipEnhanceS2);
                        }

                        AddButton(UIShortTopltipButtonType.EquipSmelt);
                    }
                    else
                    {
                        SpecEquipGradeInfo gradeInfo = Singleton<CorgiStaticData>.Instance.GetEquipGradeInfo(item.EquipGrade);

                        if (gradeInfo == null)
                        {
                            Debug.LogError("equipGradeInfo == null");
                            yield break;
                        }

                        if (gradeInfo.maxEnhance > item.IntensionCount)
                        {
                            AddButton(UIShortTopltipButtonType.EquipEnhance);
                        }
                        AddButton(UIShortTopltipButtonType.LuxuryFuseS2);
                    }

                }

                // Sell is always offered, fuse for everything except Armor, and soul-stone enhance
                // only for LUXURY equipment with a positive LuxuryCode.
                AddButton(UIShortTopltipButtonType.ItemSell);

                if (item.EquipType != EquipType.Armor)
                {
                    AddButton(UIShortTopltipButtonType.ItemFuse);
                }

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }

                if (item.EquipType == EquipType.LUXURY && item.LuxuryCode > 0)
                {
                    AddButton(UIShortTopltipButtonType.SoulStoneEnhance);
                }
                Stat = item.GetTooltipDesc();
                Desc = item.GetTooltipPassiveSkill();

                // Only the alpha is set here. SetEquipItem also assigns the bound-icon sprite
                // name.
                if (item.BindingId != null && bindIcon != null)
                {
                    bindIcon.alpha = 1f;

                }
                else
                {
                    bindIcon.alpha = 0f;
                }

            }
            else if (inventoryItem.ItemType == InventoryItemType.Dust)
            {
                // Dust and the plain item types that follow share one pattern: title, sell,
                // detail, and a lock or unlock button. Jewel also adds fuse, and Luxury may add
                // combine.
                DustItem item = inventoryItem as DustItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.FortuneCoin)
            {
                FortuneCoinItem item = inventoryItem as FortuneCoinItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            } else if (inventoryItem.ItemType == InventoryItemType.FortuneEquip)
            {
                FortuneEquipItem item = inventoryItem as FortuneEquipItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Enhancer)
            {
                EnhancerItem item = inventoryItem as EnhancerItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Essence)
            {
                EssenceItem item = inventoryItem as EssenceItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Summons)
            {
                SummonItem item = inventoryItem as SummonItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Token)
            {
                TokenItem item = inventoryItem as TokenItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Jewel)
            {
                JewelItem item = inventoryItem as JewelItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                // Jewels are the only non-equipment items in this method that get a fuse button.
                AddButton(UIShortTopltipButtonType.ItemFuse);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Luxury)
            {
                LuxuryItem item = inventoryItem as LuxuryItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                // LuxuryCombine is offered only when the spec row has a positive advanceCode.
                SpecLuxuryInfo luxuryInfo = CorgiLogicHelper.GetLuxuryInfo(item.Code);
                if (luxuryInfo.advanceCode > 0)
                    AddButton(UIShortTopltipButtonType.LuxuryCombine);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }


            else if (inventoryItem.ItemType == InventoryItemType.Boost)
            {
                BoostItem item = inventoryItem as BoostItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Stamina)
            {
                StaminaItem item = inventoryItem as StaminaItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }
            else if (inventoryItem.ItemType == InventoryItemType.Relic)
            {
                RelicItem item = inventoryItem as RelicItem;

                Title = item.GetTooltipTitle();

                string ownedText = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "owned");
                string relicDesc = CorgiString.Format("{0} : {1}", ownedText, item.Stack);
                relicDesc += "\n";
                relicDesc += item.GetTooltipDesc(item.RelicSkill);
                Desc = relicDesc;

                // With no owner character (the one-argument Open) there is nothing to equip on.
                if (cachedCharacterItem != null && cachedCharacterItem.RelicItem != null)
                {
                    if (cachedCharacterItem.RelicItem != item)
                        AddButton(UIShortTopltipButtonType.RelicEquip);
                }
                else if (cachedCharacterItem != null)
                {
                    AddButton(UIShortTopltipButtonType.RelicEquip);
                }

                // Unlike SetRelic, this path has no equip-only mode. Upgrade and detail are added
                // whether or not a character is known.
                AddButton(UIShortTopltipButtonType.RelicUpgrade);
                AddButton(UIShortTopltipButtonType.RelicDetail);
            }
            else if (inventoryItem.ItemType == InventoryItemType.SoulStone)
            {
                // Soul stones get no sell or lock buttons, and the description shows a localized
                // not-sellable text. Manage appears only when the stone is bound to a trinket.
                SoulStoneItem item = inventoryItem as SoulStoneItem;

                Title = item.GetTooltipTitle();

                Desc = GameDataString.GetString("soulStoneNotSell");

                if (!string.IsNullOrEmpty(item.BindTrinket))
                {
                    AddButton(UIShortTopltipButtonType.SoulStoneMange);
                }
                AddButton(UIShortTopltipButtonType.SoulStoneEnhance);
                AddButton(UIShortTopltipButtonType.None);
            }
            else if (inventoryItem.ItemType == InventoryItemType.SoulPiece)
            {
                SoulPieceItem item = inventoryItem as SoulPieceItem;

                Title = item.GetTooltipTitle();

                AddButton(UIShortTopltipButtonType.ItemSell);
                AddButton(UIShortTopltipButtonType.None);

                if (item.IsLocked)
                {
                    AddButton(UIShortTopltipButtonType.ItemUnLock);
                }
                else
                {
                    AddButton(UIShortTopltipButtonType.ItemLock);
                }
            }

            // Every item type reaches this point, including types with no branch above. Those show
            // only the slot, with no buttons and no new title.
            if (itemSlot != null)
            {
                itemSlot.gameObject.SetActive(true);
                itemSlot.SetItem(inventoryItem);
            }

            AdjustBgHeight();

            grid.repositionNow = true;

            yield return null;

            Alpha = 1f;

            Open();
        }

        /// <summary> 장비 아이템인 경우 코루틴으로 전부 처리. </summary>
        private IEnumerator SetEquipItem()
        {
            // Always the equip page. characterItem is dereferenced throughout, so this path needs
            // a character.
            ActiveSubPage(subTooltipPageType.equip);

            SubTooltipPage subPage = subPageList[(int)_pageType];

            InventorySlot itemSlot = subPage.itemSlot;
            UIGrid grid = subPage.grid;
            CharacterIconList charEnableList = subPage.charEnableList;
            UISprite bindIcon = subPage.bindIcon;

            EquipItem equipItem = cachedInventoryItem as EquipItem;
            CharacterItem characterItem = cachedCharacterItem;

            SpecEnchanceStatInfo enchanceStatInfo = Singleton<CorgiStaticData>.Instance.GetEnhanceStatInfo(equipItem.EquipLevel);

            Title = equipItem.GetTooltipTitle();
            SetItemTitle = equipItem.GetTooltipSetItemName();
            BindInfoDesc = equipItem.GetTooltipBindInfo();

            // If the character can wear the item or already wears it, the character-specific level
            // text is shown, in cyan for growth items. Otherwise the generic requirement is shown
            // in red.
            if (equipItem.CanEquip(characterItem) || characterItem.IsEquipped(equipItem))
            {
                string sLv = equipItem.GetTooltipRequireLevel(characterItem);

                if (equipItem.IsGrowthItem == true)
                    RequireLevel = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, sLv, CorgiColor.BBC_COLOR_END);
                else
                    RequireLevel = sLv;
            }
            else
            {
                RequireLevel = CorgiColor.BBC_COLOR_RED + equipItem.GetTooltipRequireLevel() + CorgiColor.BBC_COLOR_END;
            }

            if (charEnableList != null)
            {
                charEnableList.SetCharacterIcon(equipItem.EnableCharList, true);
                charEnableList.Hide(false);
            }

            subPage.unBindButton.SetActive(false);

            // A worn item offers release. Otherwise it offers equip, and the unbind button appears
            // only when the item is bound.
            if (characterItem.HasEquip(equipItem.Id))
            {
                AddButton(UIShortTopltipButtonType.EquipRelease);
            }
            else
            {
                AddButton(UIShortTopltipButtonType.ItemEquip);
                if (equipItem != null && equipItem.BindingId != null)
                {
                    subPage.unBindButton.SetActive(true);
                }
            }
            subPage.stoneManagerButton.SetActive(false);
            if (equipItem.EquipSeason != 1 && equipItem.EquipType != EquipType.Armor)
            {
                subPage.stoneManagerButton.SetActive(true);

                if (equipItem.EquipType == EquipType.LUXURY)
                {
                    subPage.stoneManagerLabel.text = GameDataString.GetString("soulStoneManage");
                }
                else
                {
                    subPage.stoneManagerLabel.text = GameDataString.GetString("LuxuryManagement");
                }
            }

            // Uses the same season split and enhance limits as the generic equipment path. Here
            // the level spec was fetched before any text was set.
            if (equipItem.IsEnhancePossibleEquipType)
            {
                if (equipItem.EquipSeason != 1)
                {
                    if (enchanceStatInfo.maxEnchance > equipItem.IntensionCount)
                    {
                        AddButton(UIShortTopltipButtonType.EquipEnhanceS2);
                    }
                    AddButton(UIShortTopltipButtonType.EquipSmelt);
                }
                else
                {

                    SpecEquipGradeInfo gradeInfo = Singleton<CorgiStaticData>.Instance.GetEquipGradeInfo(equipItem.EquipGrade);

                    if (gradeInfo == null)
                    {
                        Debug.LogError("equipGradeInfo == null");
                        yield break;
                    }

                    if (gradeInfo.maxEnhance > equipItem.IntensionCount)
                    {
                        AddButton(UIShortTopltipButtonType.EquipEnhance);
                    }

                    AddButton(UIShortTopltipButtonType.LuxuryFuseS2);
                }

            }

            AddButton(UIShortTopltipButtonType.ItemSell);

            if (equipItem.EquipType != EquipType.Armor)
            {
                AddButton(UIShortTopltipButtonType.ItemFuse);
            }

            if (equipItem.IsLocked)
            {
                AddButton(UIShortTopltipButtonType.ItemUnLock);
            }
            else
            {
                AddButton(UIShortTopltipButtonType.ItemLock);
            }

            if (equipItem.EquipType == EquipType.LUXURY && equipItem.LuxuryCode > 0)
            {
                AddButton(UIShortTopltipButtonType.SoulStoneEnhance);
            }

            // When the character has a different item in the same slot, the stat text compares the
            // two. ReferenceEquals keeps an item from being compared with itself, and that case
            // falls back to the plain description.
            EquipItem equipedItem = characterItem.GetEquipItem(equipItem.EquipType);
            if (equipedItem != null && !object.ReferenceEquals(equipedItem, equipItem))
            {
                Stat = equipItem.GetTooltipEquipBaseComparisonDesc(characterItem, equipedItem);
            }
            else
            {
                Stat = equipItem.GetTooltipDesc(characterItem);
            }

            Desc = equipItem.GetTooltipPassiveSkill();

            if (itemSlot != null)
            {
                itemSlot.gameObject.SetActive(true);
                itemSlot.SetItem(equipItem);
            }

            // The bound state sets both the sprite and the alpha. An unbound item hides the icon
            // by alpha only.
            if (equipItem.BindingId != null && bindIcon != null)
            {
                bindIcon.spriteName = CorgiConst.ICON_EQUIP_BIND_BLUE;
                bindIcon.alpha = 1f;

            }
            else
            {
                bindIcon.alpha = 0f;
            }

            AdjustBgHeight();

            grid.repositionNow = true;

            yield return null;

            Alpha = 1f;

            Open();
        }






        /// <summary>
        /// SendMessage with DontRequireReceiver does not error when the target has no
        /// OnNotifyButtonClick. The enum value is passed as the message argument.
        /// </summary>
        private void NotifyButtonClick(UIShortTopltipButtonType type)
        {
            if (notifyTarget != null)
            {
                notifyTarget.SendMessage("OnNotifyButtonClick", type, SendMessageOptions.DontRequireReceiver);
            }
        }



        /// <summary> 판매 버튼을 클릭했을 때</summary>
        private void OnClickSellButton()
        {
            // Non-legendary, non-Armor equipment and skills with SkillGrade below 2 sell at once.
            // Every other item, including any other type, goes through a Yes/No confirm that shows
            // the selling price. A grade-1 skill therefore sells with one click.
            if (cachedInventoryItem == null)
                return;

            bool isNeedConfirm = true;

            if (cachedInventoryItem.ItemType == InventoryItemType.Equip)
            {
                EquipItem equip = cachedInventoryItem as EquipItem;

                if (equip != null)
                {
                    if (equip.EquipGrade != EquipGrade.Legendary && equip.EquipType != EquipType.Armor)
                        isNeedConfirm = false;
                }
            }
            else if (cachedInventoryItem.ItemType == InventoryItemType.Skill)
            {
                SkillItem skill = cachedInventoryItem as SkillItem;

                if (skill != null)
                {
                    if (skill.SkillGrade < 2)
                        isNeedConfirm = false;
                }
            }

            if (isNeedConfirm)
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

                if (dialog != null)
                {
                    int sellingPrice = CorgiLogicHelper.GetItemSellingPrice(cachedInventoryItem);

                    string strDialog = CorgiString.Format(GameDataString.GetString("DialogTextSellItemConfirm"), sellingPrice);

                    // The confirm shows the item itself through the ItemList sub-page and is moved
                    // to the global UI layer before it is shown.
                    dialog.SetSubPage(DialogSubType.ItemList);

                    DialogSubPageSet subPageSet = dialog.CurDialogSubPage;

                    if (subPageSet != null)
                    {
                        subPageSet.SetItem(cachedInventoryItem);
                    }

                    dialog.gameObject.layer = (int)CorgiLayer.GlobalUILayer;
                    dialog.ShowDialog(strDialog, DialogType.YesNo, new Dialog.DialogHandler(OnSellConfirmDialogHandler), true);
                    dialog.Title = GameDataString.GetShortTooltipButtonName(UIShortTopltipButtonType.ItemSell);
                }
            }
            else
            {
                // An immediate sale closes the tooltip right away. The cached item stays set, and
                // the result arrives through OnSellItemCallback.
                List<IInventoryItem> itemList = new List<IInventoryItem>();
                itemList.Add(cachedInventoryItem);

                Singleton<CorgiClient>.Instance.Request(new InventorySellMulti(itemList, OnSellItemCallback));

                Close();
            }
        }


        /// <summary>
        /// Sells only on Yes, but closes the tooltip for any answer.
        /// </summary>
        private void OnSellConfirmDialogHandler(DialogAnswerType answer)
        {
            if (answer == DialogAnswerType.Yes)
            {
                List<IInventoryItem> itemList = new List<IInventoryItem>();
                itemList.Add(cachedInventoryItem);

                Singleton<CorgiClient>.Instance.Request(new InventorySellMulti(itemList, OnSellItemCallback));
            }

            Close();
        }


        private void OnSellItemCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                InventorySellMulti reqSell = req as InventorySellMulti;

                SellResultDialog dialog = Singleton<GamePhaseManager>.Instance.GetSellResultDialog();

                if (dialog != null)
                {
                    // The sell result dialog gets a count of 1 and the gold change reported by the
                    // server. A failed request shows an error dialog instead.
                    int gold = reqSell.ResourceResult.GoldDelta;

                    dialog.Set(1, gold);     // 장비 판매했음

                    dialog.Open();
                }
            }
            else
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextErrorSellItem"), DialogType.OKOnly);
                }
            }
        }

        private void OnClickFuseButton()
        {
            if (cachedInventoryItem == null)
            {
                return;
            }

            // Returns silently when the item cannot be fused or the dust estimate is null, so no
            // dialog appears.
            if (cachedInventoryItem.CanFuse() == false)
                return;


            List<IInventoryItem> itemList = new List<IInventoryItem>();
            itemList.Add(cachedInventoryItem);

            CorgiLogicHelper.SamplingDustResult result = CorgiLogicHelper.GetDustCountItemFuse(itemList);

            if (result == null)
                return;

            itemList.Clear();
            itemList = null;

            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

            if (dialog != null)
            {
                dialog.SetSubPage(DialogSubType.ItemList);

                DialogSubPageSet subPageSet = dialog.CurDialogSubPage;

                if (subPageSet != null)
                {
                    subPageSet.SetItem(cachedInventoryItem);
                }

                // An active fuse-boost event scales the shown dust count: Modifier 20 gives 1.2,
                // and 3 dust shows as ceil(3.6) = 4. Without the event the modifier stays 1.
                float modifier = 1;
                IOperationEvent operationEvent = Singleton<OperationEventManager>.Instance.GetAvailableEvent(OperationEventType.EquipFuseBoost);
                if (operationEvent != null)
                {
                    modifier = (100f + (float)operationEvent.Modifier) / 100f;
                    dialog.SetDustBoostEvent(true, modifier);
                }

                string strDialog = string.Empty;
                int resultCount = 0;

                // Only the first non-zero result category is described, checked in this order.
                // With all categories at zero the dialog still asks Yes/No, using the "nothing"
                // text.
                if (result.commonRare > 0)
                {
                    resultCount = Mathf.CeilToInt(modifier * (float)result.commonRare);
                    strDialog += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1000), resultCount);
                    strDialog += "\n" + GameDataString.GetString("ConfirmTextFuse");
                }
                else if (result.epic > 0)
                {
                    resultCount = Mathf.CeilToInt(modifier * (float)result.epic);
                    strDialog += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1001), resultCount);
                    strDialog += "\n" + GameDataString.GetString("ConfirmTextFuse");
                }
                else if (result.fabled > 0)
                {
                    resultCount = Mathf.CeilToInt(modifier * (float)result.fabled);
                    strDialog += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1002), resultCount);
                    strDialog += "\n" + GameDataString.GetString("ConfirmTextFuse");
                }
                else if (result.legeondary > 0)
                {
                    resultCount = Mathf.CeilToInt(modifier * (float)result.legeondary);
                    strDialog += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1003), resultCount);
                    strDialog += "\n" + GameDataString.GetString("ConfirmTextFuse");
                }
                else if (result.Taaffeite > 0)
                {
                    strDialog += GameDataString.GetString("Taaffeite");
                    strDialog += "\n" + GameDataString.GetString("ConfirmTextFuse");
                }
                else
                {
                    strDialog = GameDataString.GetString("ConfirmTitleFuseResNothing");
                }

                dialog.Layer = CorgiLayer.GlobalUILayer;
                dialog.ShowDialog(strDialog, DialogType.YesNo, new Dialog.DialogHandler(ConfirmFuseHandler), true);
                dialog.Title = GameDataString.GetString("ConfirmTitleFuse");

            }


        }

        /// <summary>
        /// Sends the fuse request only on Yes, and closes the tooltip either way.
        /// </summary>
        private void ConfirmFuseHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.Yes)
            {
                List<IInventoryItem> itemList = new List<IInventoryItem>();
                itemList.Add(cachedInventoryItem);

                Singleton<CorgiClient>.Instance.Request(new EquipFuseMulti(itemList, OnItemFuseCallback));
            }

            Close();
        }

        private void OnItemFuseCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                EquipFuseMulti reqFuse = req as EquipFuseMulti;

                FuseResultDialog dialog = Singleton<GamePhaseManager>.Instance.GetFuseResultDialog();

                if (dialog != null)
                {
                    // The number of deleted items is passed as the result count. A failed request
                    // shows nothing.
                    int resultDust = reqFuse.ItemChanges.DeleteItems.Count;
                    dialog.Active = true;
                    dialog.Set(reqFuse.ItemChanges, reqFuse.OriginDustList, resultDust);
                    dialog.Open();
                }
            }
        }

        /// <summary>
        /// Opens the full tooltip only when it is not already open, preferring the inventory item
        /// over the skill book. The short tooltip stays open.
        /// </summary>
        public void OnClickDetailInfoButton()
        {
            if (cachedInventoryItem == null && cachedSkillBook == null)
                return;

            ItemTooltipDialog dialog = Singleton<GamePhaseManager>.Instance.GetItemTooltip();

            if (dialog != null && dialog.IsOpen == false)
            {
                dialog.Active = true;
                dialog.Clear();

                if (cachedInventoryItem != null)
                {
                    dialog.SetTooltip(cachedInventoryItem);
                }
                else if (cachedSkillBook != null)
                {
                    dialog.SetTooltip(cachedSkillBook);
                }

                dialog.Open();
            }
        }

        private void OnClickSkillLernButton()
        {
            if (cachedInventoryItem == null)
                return;

            SkillItem skillItem = cachedInventoryItem as SkillItem;

            // The notification goes out before the learn dialog opens. When a notify target
            // exists, the dialog is opened for the cached character.
            NotifyButtonClick(UIShortTopltipButtonType.SkillLearn);

            SkillLearnDialog dialog = Singleton<GamePhaseManager>.Instance.GetSkillLearnDialog();

            if (dialog != null)
            {
                dialog.Active = true;
                dialog.SetSkillScrollItem(skillItem);

                if (notifyTarget == null)
                {
                    dialog.Open();
                }
                else
                {
                    dialog.Open(cachedCharacterItem);
                }
            }

            Close();
        }

        private void OnClickSkillEquipButton()
        {
            if (cachedSkillBook == null)
                return;

            SkillBookDialog skillbookDialog = null;
            // Inside the character scene the scene's skill-book dialog is used. Elsewhere the
            // general one is used. Either way the book is handed to ActiveSelectGuide.
            CharacterSceneManager characterScenemanager = Singleton<GamePhaseManager>.Instance.GetSceneManager<CharacterSceneManager>();

            if (characterScenemanager != null)
            {
                skillbookDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialog();
            }
            else
            {
                skillbookDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialogGeneral();
            }

            if (skillbookDialog == null)
                return;

            skillbookDialog.ActiveSelectGuide(cachedSkillBook);

            Close();
        }

        private void OnClickSkillEnhanceButton()
        {
            SkillEnhanceDialog dialog = Singleton<GamePhaseManager>.Instance.GetSkillEnhanceDialog();

            if (dialog == null)
                return;

            if (cachedSkillBook == null)
                return;

            dialog.SetEnahnceSkillbook(cachedSkillBook);
            dialog.Open();

            Close();
        }

        /// <summary>
        /// Opens the grade-up dialog only when the book is not at max grade. The tooltip closes in
        /// both cases.
        /// </summary>
        private void OnClickSkillGradeUpButton()
        {
            SkillGradeUpDialog dialog = Singleton<GamePhaseManager>.Instance.GetSkillGradeUpDialog();

            if (dialog == null)
                return;

            if (cachedSkillBook == null)
                return;

            if (cachedSkillBook.IsGradeMax == false)
            {
                dialog.Active = true;

                dialog.SetGradeUpSkillbook(cachedSkillBook);

                dialog.Open();
            }

            Close();
        }
        /// <summary>
        /// Handler for the LuxuryFuseS2 button. It passes the cached item as-is to
        /// JewelFusionDialog.
        /// </summary>
        public void OnClickEquipJewelFusionButtonS1()
        {
            JewelFusionDialog dialog = Singleton<GamePhaseManager>.Instance.GetJewelFusionDialog();

            if (dialog == null)
                return;
            dialog.Active = true;

            dialog.SetJewelFusion(cachedInventoryItem);

            dialog.Open();

            Close();
        }
        /// <summary>
        /// Sends LUXURY equipment to the soul-stone fusion dialog and other equipment to the second
        /// jewel fusion dialog. It returns without closing when the item is not equipment or the
        /// dialog is missing.
        /// </summary>
        public void OnClickEquipJewelFusionButton()
        {
            if (cachedInventoryItem == null)
                return;

            EquipItem equip = cachedInventoryItem as EquipItem;

            if (equip == null)
                return;

            if (equip.EquipType == EquipType.LUXURY)
            {
                SoulStoneFusionDialog dialog = Singleton<GamePhaseManager>.Instance.GetSoulStoneFusionDialog();

                if (dialog == null)
                    return;

                dialog.Active = true;
                dialog.SetSoulStoneFusion(cachedInventoryItem);
                dialog.Open();
            }
            else
            {

                JewelFusionDialogS2 dialog = Singleton<GamePhaseManager>.Instance.GetJewelFusionDialogS2();

                if (dialog == null)
                    return;

                dialog.Active = true;

                dialog.SetJewelFusion(cachedInventoryItem);

                dialog.Open();
            }

            Close();
        }

        /// <summary>
        /// The awake dialog is opened before it receives the book. It runs only when
        /// IsPossibleAwake holds, and the tooltip closes regardless.
        /// </summary>
        private void OnClickSkillAwakeButton()
        {
            SkillAwakeDialog dialog = Singleton<GamePhaseManager>.Instance.GetSkillAwakeDialog();

            if (dialog == null)
                return;

            if (cachedSkillBook == null)
                return;

            if (cachedSkillBook.IsPossibleAwake)
            {
                dialog.Active = true;

                dialog.Open();

                dialog.SetAwakeSkillbook(cachedSkillBook);
            }

            Close();
        }

        /// <summary>
        /// Same flow as OnClickDetailInfoButton, but it considers only the inventory item.
        /// </summary>
        private void OnClickRelicDetailButton()
        {
            if (cachedInventoryItem == null)
                return;

            ItemTooltipDialog dialog = Singleton<GamePhaseManager>.Instance.GetItemTooltip();

            if (dialog != null && dialog.IsOpen == false)
            {
                dialog.Active = true;
                dialog.Clear();

                if (cachedInventoryItem != null)
                {
                    dialog.SetTooltip(cachedInventoryItem);
                }

                dialog.Open();
            }
        }

        /// <summary>
        /// Opens the combine dialog before passing the item, cast to LuxuryItem.
        /// </summary>
        private void OnClickLuxuryCombineButton()
        {
            if (cachedInventoryItem == null)
                return;

            JewelCombineDialogS2 dialog = Singleton<GamePhaseManager>.Instance.GetJewelCombineDialogS2();

            if (dialog == null)
                return;

            dialog.Active = true;

            dialog.Open();

            dialog.SetJewelCombine(cachedInventoryItem as LuxuryItem);

            Close();
        }

        private void OnClickSoulStoneEnhanceButton()
        {

            if (cachedInventoryItem == null)
                return;
            SoulStoneItem soulStone = null;
            // For equipment, the soul stone is looked up by the item's LuxuryCode and id, and the
            // handler stops if none is found. A SoulStone item is used directly. Other types reach
            // the dialog with null.
            if (cachedInventoryItem.ItemType == InventoryItemType.Equip)
            {
                EquipItem equip = cachedInventoryItem as EquipItem;
                soulStone = Player.Instance.GetEquipedSoulStone(equip.LuxuryCode, equip.Id);
                if (soulStone == null)
                    return;

            }
            else if (cachedInventoryItem.ItemType == InventoryItemType.SoulStone)
            {
                soulStone = cachedInventoryItem as SoulStoneItem;
            }

            SoulStoneEnhanceDialog dialog = Singleton<GamePhaseManager>.Instance.GetSoulStoneEnhanceDialog();

            if (dialog == null)
                return;

            dialog.Active = true;

            dialog.Open();

            dialog.SetSoulEnhance(soulStone);
            Close();

        }
        private void OnClickSoulStoneManageButton()
        {
            if (cachedInventoryItem == null)
                return;
            SoulStoneItem soulStone = cachedInventoryItem as SoulStoneItem;
            // Finds the trinket the stone is bound to, then opens soul-stone fusion on that
            // trinket rather than on the stone.
            IInventoryItem luxuryItem = Player.Instance.FindItem(soulStone.BindTrinket);
            if (luxuryItem == null)
                return;

            SoulStoneFusionDialog dialog = Singleton<GamePhaseManager>.Instance.GetSoulStoneFusionDialog();

            if (dialog == null)
                return;

            dialog.Active = true;

            dialog.Open();
            dialog.SetSoulStoneFusion(luxuryItem);
            Close();
        }
        private void OnClickRelicEnhanceButton()
        {
            RelicEnhanceDialog dialog = Singleton<GamePhaseManager>.Instance.GetRelicEnhanceDialog();

            if (dialog == null)
                return;

            dialog.SetRelicEnhanceInfo(cachedInventoryItem as RelicItem);

            dialog.Open();

            Close();
        }

        /// <summary>
        /// Runs whether or not the request succeeded. It refreshes both relic dialogs that exist,
        /// plays the equip sound and closes.
        /// </summary>
        private void OnRelicEquipCallback(CorgiRequest req)
        {
            RelicDialog dialogSlot = Singleton<GamePhaseManager>.Instance.GetRelicDialog();
            if (dialogSlot != null)
            {
                dialogSlot.SetCurRelic();
            }

            RelicDialog dialogDock = Singleton<GamePhaseManager>.Instance.GetRelicDialogGeneral();
            if (dialogDock != null)
            {
                dialogDock.SetCurRelic();
            }

            SoundHelper.PlayUISound("sound_ui_item_equip");

            Close();
        }


        private void OnClickRelicEquipButton()
        {
            if (cachedInventoryItem == null)
                return;

            RelicItem relic = cachedInventoryItem as RelicItem;

            if (relic == null)
                return;

            if (cachedCharacterItem == null)
                return;

            // Sends the relic id and character id. The tooltip closes in OnRelicEquipCallback, not
            // here.
            Singleton<CorgiClient>.Instance.Request(new RelicEquip(relic.Id, cachedCharacterItem.Id, OnRelicEquipCallback));
        }

        private void OnClickSkillAlmanacButton()
        {
            SkillItem skillItem = null;

            if (cachedInventoryItem != null)
            {
                skillItem = cachedInventoryItem as SkillItem;
            }

            // A SkillItem takes priority over a cached skill book. With neither, nothing happens
            // and no notice is sent.
            if (skillItem == null && cachedSkillBook == null)
                return;

            NotifyButtonClick(UIShortTopltipButtonType.SkillAlmanac);

            SkillAlmanacDialog dialog = Singleton<GamePhaseManager>.Instance.GetSkillAlmanacDialog();

            if (dialog != null)
            {
                dialog.Active = true;

                if (skillItem != null)
                {
                    dialog.Open(skillItem);
                }
                else
                {
                    dialog.Open(cachedSkillBook);
                }
            }

            Close();
        }

        private void OnClickEquipReleaseButton()
        {
            if (cachedInventoryItem == null)
                return;

            EquipItem equip = cachedInventoryItem as EquipItem;

            EquipDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();

            if (dialog == null)
                return;

            // The character comes from the equipment dialog's selection, not from
            // cachedCharacterItem.
            CharacterItem characterItem = dialog.GetSelectCharacterItem();

            List<string> newEquipList = new List<string>();

            // Builds the full slot array, indexed by EquipType cast from the loop index. This
            // item's slot becomes null and the others keep their ids. For example, with 4 slots
            // and the item in slot 2 the array is [id0, id1, null, id3].
            for (int i = 0; i < characterItem.EquipList.Length; i++)
            {
                EquipType eType = (EquipType)i;

                if (eType == equip.EquipType)
                {
                    newEquipList.Add(null);
                }
                else
                {
                    if (characterItem.EquipList[i] == null)
                    {
                        newEquipList.Add(null);
                    }
                    else
                    {
                        newEquipList.Add(characterItem.EquipList[i].Id);
                    }
                }
            }

            // The owner is cleared locally before the request is sent. OnItemEquipCallback then
            // refreshes the equipment dialog.
            equip.Equip.Owner = null;

            Singleton<CorgiClient>.Instance.Request(new CharacterEquip(characterItem.Id, newEquipList.ToArray(), OnItemEquipCallback));

            Close();
        }

        private void OnClickItemEquipButton()
        {
            if (cachedInventoryItem == null)
                return;

            EquipItem equip = cachedInventoryItem as EquipItem;

            EquipDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();

            if (dialog == null)
                return;

            CharacterItem characterItem = dialog.GetSelectCharacterItem();

            if (characterItem == null)
                return;

            // An item that binds on equip but is not yet bound needs a Yes/No confirmation first.
            // The equip request is sent from ConfirmEquipBindingHandler.
            if (equip.IsBinding && equip.BindingId == null)
            {
                Dialog dialogSlot = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (dialogSlot != null)
                {
                    dialogSlot.ShowDialog(GameDataString.GetString("ConfirmTextCheckEquipBind"), DialogType.YesNo, new Dialog.DialogHandler(ConfirmEquipBindingHandler));
                    dialogSlot.Title = GameDataString.GetString("ConfirmTitleEquipBinding");
                }
                return;
            }

            RequestItemEquip(characterItem, equip);
        }


        /// <summary>
        /// Same slot array as release, but this item's id goes into its own slot. The server
        /// receives the character's complete equipment list.
        /// </summary>
        private void RequestItemEquip(CharacterItem charItem, EquipItem equipItem)
        {
            List<string> changeEquips = new List<string>();

            for (int i = 0; i < charItem.EquipList.Length; i++)
            {
                EquipType eType = (EquipType)i;

                if (eType == equipItem.EquipType)
                {
                    changeEquips.Add(equipItem.Id);
                }
                else
                {
                    if (charItem.EquipList[i] == null)
                    {
                        changeEquips.Add(null);
                    }
                    else
                    {
                        changeEquips.Add(charItem.EquipList[i].Id);
                    }
                }
            }

            Singleton<CorgiClient>.Instance.Request(new CharacterEquip(charItem.Id, changeEquips.ToArray(), OnItemEquipCallback));
        }


        /// <summary>
        /// Only Yes sends the request. No does nothing, and the tooltip stays open.
        /// </summary>
        private void ConfirmEquipBindingHandler(DialogAnswerType type)
        {
            if (cachedInventoryItem == null)
                return;

            if (type == DialogAnswerType.Yes)
            {
                EquipItem equip = cachedInventoryItem as EquipItem;

                EquipDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();

                if (dialog == null)
                    return;

                CharacterItem characterItem = dialog.GetSelectCharacterItem();

                if (characterItem == null)
                    return;

                RequestItemEquip(characterItem, equip);
            }
        }


        /// <summary>
        /// Runs whether or not the request succeeded. It refreshes the selected character, plays
        /// the equip effect on the cached item and the sound, then closes.
        /// </summary>
        private void OnItemEquipCallback(CorgiRequest req)
        {
            EquipDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipDialog();

            if (dialog == null)
                return;

            CharacterItem characterItem = dialog.GetSelectCharacterItem();

            dialog.SetCharacterInfo(characterItem);

            dialog.ShowEquipFx(cachedInventoryItem);

            SoundHelper.PlayUISound("sound_ui_item_equip");

            Close();
        }

        private void OnClickEquipEnhanceButton()
        {
            if (cachedInventoryItem == null)
                return;

            EquipEnhanceDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipEnhanceDialog();

            if (dialog == null)
                return;

            // cachedCharacterItem can be null here when the tooltip was opened without a
            // character.
            dialog.SetEquipItem(cachedCharacterItem, cachedInventoryItem as EquipItem);

            dialog.Open();

            Close();
        }

        private void OnClickEquipEnhanceButtonS2()
        {
            if (cachedInventoryItem == null)
                return;

            EquipEnhanceDialogS2 dialog = Singleton<GamePhaseManager>.Instance.GetEquipEnhanceDialogS2();

            if (dialog == null)
                return;

            dialog.SetEquipItem(cachedCharacterItem, cachedInventoryItem as EquipItem);

            dialog.Open();

            Close();
        }

        private void OnClickEquipSmeltButton()
        {
            if (cachedInventoryItem == null)
                return;

            EquipItem equip = cachedInventoryItem as EquipItem;

            if (equip == null)
                return;

            // SmeltCount 15 opens the re-smelt dialog. Any other count opens the normal smelt
            // dialog.
            if (equip.SmeltCount != 15)
            {
                EquipSmeltDialogUI dialog = Singleton<GamePhaseManager>.Instance.GetEquipSmeltDialog();
                if (dialog == null)
                    return;

                dialog.SetEquipItem(cachedCharacterItem, cachedInventoryItem as EquipItem);

                dialog.Open();
            }
            else if (equip.SmeltCount == 15)
            {
                EquipReSmeltDialog dialog = Singleton<GamePhaseManager>.Instance.GetEquipReSmeltDialog();
                if (dialog == null)
                    return;

                dialog.SetEquipItem(cachedCharacterItem, cachedInventoryItem as EquipItem);

                dialog.Open();
            }

            Close();
        }

        public void OnClickEquipUnbindButton()
        {
            if (cachedInventoryItem == null)
                return;

            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

            if (dialog == null)
                return;

            // Reads the player's own copy of the item by id to get its grade for the cost lookup.
            EquipItem equipSlot = Player.Instance.GetEquip(cachedInventoryItem.Id);

            SpecEquipGradeInfo specGradeInfo = Singleton<CorgiStaticData>.Instance.GetEquipGradeInfo(equipSlot.EquipGrade);

            if (specGradeInfo == null)
                return;

            int gemCost = 0;

            // Gems are charged only when the grade's clearBindType is "gem". Otherwise the cost
            // stays 0.
            if (specGradeInfo.clearBindType == "gem")
            {
                gemCost = specGradeInfo.clearBindCost;
            }
            bool isEvent = false;
            // An unbind-cost event discounts by percent and rounds up: Modifier 30 gives 0.7, and
            // 100 gems cost 70. isEvent holds only for a positive Modifier.
            IOperationEvent operationEvent = Singleton<OperationEventManager>.Instance.GetAvailableEvent(OperationEventType.EquipUnbindCost, (int)equipSlot.EquipGrade);
            if (operationEvent != null)
            {
                float modifier = (100f - (float)operationEvent.Modifier) * 0.01f;
                gemCost = Mathf.CeilToInt(gemCost * modifier);
                isEvent = operationEvent.Modifier > 0 ? true : false;

            }

            // Checked in order: enough gems, then not worn by any character, then a Yes/No confirm
            // with the cost or the free text.
            if (Player.Instance.Gem < gemCost)
            {
                dialog.ShowDialog(GameDataString.GetString("DialogTextEquipErrorNotEnoughGem"), DialogType.OKOnly);
            }
            else
            {
                if (Player.Instance.IsEquippedItem(equipSlot.Id))
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextEquipUnbindErrorEquiped"), DialogType.OKOnly);
                }
                else if (dialog != null)
                {
                    string strMessage = null;

                    if (gemCost > 0)
                    {
                        strMessage = CorgiString.Format(GameDataString.GetString("DialogTextEquipUnbind"), gemCost);
                    }
                    else
                    {
                        strMessage = CorgiString.Format(GameDataString.GetString("DialogTextEquipUnbindFree"));
                    }

                    dialog.ShowDialog(strMessage, DialogType.YesNo, new Dialog.DialogHandler(ConfirmEquipUnbindHandler));
                    dialog.Title = GameDataString.GetString("ConfirmTitleEquipUnbind");
                    // During an event the dialog gets a tag. Its name comes from localized
                    // strings, with fixed fallbacks when a string is empty.
                    if (isEvent)
                    {
                        string tag = null;
                        if (gemCost > 0)
                        {
                            tag = GameDataString.GetString("equipUnbindEventTagName");
                            if (string.IsNullOrEmpty(tag))
                                tag = "tag_event";
                        }
                        else
                        {
                            tag = GameDataString.GetString("equipUnbindFreeEventTagName");
                            if (string.IsNullOrEmpty(tag))
                                tag = "tag_free";
                        }

                        dialog.SetEventTag(tag);

                    }
                }
            }
        }

        /// <summary>
        /// Sends the unbind only on Yes. The tooltip stays open in either case and is refreshed on
        /// success.
        /// </summary>
        private void ConfirmEquipUnbindHandler(DialogAnswerType type)
        {
            if (cachedInventoryItem == null)
                return;

            if (type == DialogAnswerType.Yes)
            {
                Singleton<CorgiClient>.Instance.Request(new EquipUnbind(cachedInventoryItem.Id, OnEquipUnbindCallback));
            }
        }


        private void OnEquipUnbindCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
                return;

            Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

            if (dialog != null)
            {
                // After a success message the tooltip reopens so the bind icon and buttons match
                // the new state. A failed request changes nothing.
                dialog.ShowDialog(GameDataString.GetString("DialogTextEquipUnbindSuccees"), DialogType.OKOnly);
            }

            // Reopening rebuilds the layout with the new bind state: on the equip layout with a
            // character context, on the generic one without.
            if (cachedCharacterItem == null)
            {
                Open(cachedInventoryItem);
            }
            else
            {
                Open(cachedInventoryItem as EquipItem, cachedCharacterItem);
            }
        }

        private void OnClickItemLockButton()
        {
            if (cachedInventoryItem == null)
                return;

            // Sends the item id and the ItemType enum name as a string.
            string id = cachedInventoryItem.Id;
            string itemType = cachedInventoryItem.ItemType.ToString();
            Singleton<CorgiClient>.Instance.Request(new InventoryItemLock(id, itemType, OnItemLockCallback));
        }

        private void OnItemLockCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
                return;

            // Reopening rebuilds the tooltip, so the lock button's sprite and callback match the
            // new lock state.
            if (cachedCharacterItem == null)
            {
                Open(cachedInventoryItem);
            }
            else
            {
                Open(cachedInventoryItem as EquipItem, cachedCharacterItem);
            }
        }

        private void OnClickItemUnLockButton()
        {
            if (cachedInventoryItem == null)
                return;

            string id = cachedInventoryItem.Id;
            string itemType = cachedInventoryItem.ItemType.ToString();
            // The unlock reply is handled by OnItemLockCallback, which reopens the tooltip the
            // same way.
            Singleton<CorgiClient>.Instance.Request(new InventoryItemUnLock(id, itemType, OnItemLockCallback));
        }

        /// <summary>
        /// Same reopen logic as OnItemLockCallback.
        /// </summary>
        private void OnItemUnLockCallback(CorgiRequest req)
        {
            if (req.IsOk == false)
                return;

            if (cachedCharacterItem == null)
            {
                Open(cachedInventoryItem);
            }
            else
            {
                Open(cachedInventoryItem as EquipItem, cachedCharacterItem);
            }
        }
    }
}

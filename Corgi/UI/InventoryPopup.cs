/*
 * Runs a sliding inventory popup. It builds a list of sort options for each tab, keeps the sort
 * dropdown, tab buttons and action buttons in step with the current tab and mode, and leaves item
 * display to inventoryPanel. Awake fills the sort lists before the dropdown reads them, and Start
 * schedules the first load 0.1 seconds later, which applies any saved sort choice before the All
 * tab is shown. The handle button slides the popup between its starting position and the origin
 * and tells the owner object. Selling and fusing go from select mode to a confirm dialog to a
 * server request, whose success callback restores normal mode and opens a result dialog.
 */
using UnityEngine;
using System.Collections.Generic;

using Corgi.Protocol;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class InventoryPopup : PopupBase
    {
        /// <summary>
        /// Pairs the text shown in the sort dropdown with the sort type it selects. Selection is
        /// matched back by that text, so two entries with the same text in one tab list would
        /// always resolve to the first.
        /// </summary>
        public class InventorySortInfo
        {
            public string dropDownName;
            public ItemSortType sortType;

            /// <summary>
            /// A null or empty display name falls back to the enum's own name, so every entry has
            /// some text to show and match on.
            /// </summary>
            public InventorySortInfo(string name, ItemSortType type)
            {
                if (string.IsNullOrEmpty(name))
                    dropDownName = type.ToString();
                else
                    dropDownName = name;

                sortType = type;
            }
        }

        /// <summary>
        /// eNormal shows the Sell, Fuse and Combine buttons by tab. Both select modes hide those
        /// and show only OK and Cancel, and OnClickOkButton branches on which select mode is
        /// active.
        /// </summary>
        public enum InventoryMode
        {
            eNormal,
            eSelectSell,
            eSelectFuse,
        }

        /// <summary>
        /// Does the actual item listing, selection tracking and sorting; this popup only tells it
        /// which tab, sort type and select mode to use.
        /// </summary>
        public InventoryPanel inventoryPanel;

        public UILabel labelItemNum;

        public UIButton SellButton;
        public UIButton FuseButton;
        public UIButton CombineButton;
        public UIButton OkButton;
        public UIButton CancelButton;

        public UIButton InventoryButton;
        public UIPopupList sortDropDown;

        /// <summary>
        /// Set by the select buttons and reset to eNormal by Cancel and by successful sell or fuse
        /// callbacks; UpdateInventoryButtons must run after each change to keep the buttons in
        /// step.
        /// </summary>
        private InventoryMode mode = InventoryMode.eNormal;

        /// <summary>
        /// Indexed by the same integer that is cast to InventorySortType in OnClickTabButton, so
        /// the list order must match the tab enum order.
        /// </summary>
        public List<UITabButton> tabButtonList = new List<UITabButton>();

        /// <summary>
        /// Chooses the sort list, the slot in selectedSort and the OptionManager field used for
        /// saving. It starts on All, which is also the tab StartingInventory loads.
        /// </summary>
        private InventorySortType currentTab = InventorySortType.All;
        private List<InventorySortInfo> sortInfoListAll = new List<InventorySortInfo>();
        private List<InventorySortInfo> sortInfoListEquip = new List<InventorySortInfo>();
        private List<InventorySortInfo> sortInfoListSkill = new List<InventorySortInfo>();
        private List<InventorySortInfo> sortInfoListEtc = new List<InventorySortInfo>();

        /// <summary>
        /// Remembers the chosen dropdown row per tab, indexed by (int)currentTab.
        /// InitSortDropDownInfo adds four zeros, so only tab values 0 to 3 have a slot.
        /// </summary>
        private List<int> selectedSort = new List<int>();

        /// <summary>
        /// Where the popup sits when closed. It is captured in Awake, and the close slide springs
        /// back to it; the open slide goes to Vector3.zero.
        /// </summary>
        private Vector3 originPos = Vector3.zero;
        /// <summary>
        /// True while the popup is slid open. OnEnable refreshes and OnSelectSortDropDown reacts
        /// only in this state.
        /// </summary>
        private bool isSlideOpen = false;
        public bool IsSlideOpen { get { return isSlideOpen; } }

        /// <summary>
        /// Receives an OnFinishedInventoryOpen message with true when the open slide finishes and
        /// with false as soon as a close starts. A null owner just skips the message.
        /// </summary>
        protected GameObject owner;

        /// <summary>
        /// Empties the four sort lists when the component is destroyed.
        /// </summary>
        void OnDestroy()
        {
            sortInfoListAll.Clear();
            sortInfoListEquip.Clear();
            sortInfoListSkill.Clear();
            sortInfoListEtc.Clear();
        }

        public void SetOwner(GameObject go)
        {
            owner = go;
        }

        /// <summary>
        /// The sort lists and selectedSort must be filled before UpdateSortDropDownList, which
        /// reads both and indexes the dropdown items by the saved row.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.InventoryPopup;

            base.Awake();

            InitSortDropDownInfo();

            inventoryPanel.Init();
            inventoryPanel.SetOwner(gameObject);
            // The panel is set up and owned by this popup's object before any inventory is loaded
            // into it.
            inventoryPanel.onInitilizeSlot = OnInitializeSlot;

            if (sortDropDown != null)
                UpdateSortDropDownList();

            // 처음 뜰때는 현재 위치 유지하도록..
            originPos = transform.localPosition;
        }

        /// <summary>
        /// Buttons are set for the starting mode and tab at once, but the content load is deferred
        /// 0.1 seconds through Unity's Invoke by method name, so renaming StartingInventory would
        /// silently break it.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            UpdateInventoryButtons();

            Invoke("StartingInventory", 0.1f);
        }

        /// <summary>
        /// Besides the base open, flags the character model set as having its inventory open when
        /// such a set exists.
        /// </summary>
        public override void Open()
        {
            base.Open();

            CharacterModelSet modelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (modelSet != null)
            {
                modelSet.IsCharacterInventoryOpen = true;
            }
        }

        /// <summary>
        /// Mirrors Open and clears the inventory-open flag on the character model set.
        /// </summary>
        public override void Close()
        {
            base.Close();

            CharacterModelSet modelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (modelSet != null)
            {
                modelSet.IsCharacterInventoryOpen = false;
            }
        }

        /// <summary>
        /// Refreshes content on re-enable only if the popup was left slid open; a closed popup is
        /// refreshed when it next opens.
        /// </summary>
        void OnEnable()
        {
            if (isSlideOpen)
                UpdateInventory();
        }

        /// <summary>
        /// Builds the fixed option lists for the All, Equip, Skill and Etc tabs with localized
        /// text. All four start with New and Old, but later rows differ by tab, so a row index has
        /// meaning only within its own tab's list.
        /// </summary>
        private void InitSortDropDownInfo()
        {
            // all
            sortInfoListAll.Clear();
            sortInfoListAll.Add(new InventorySortInfo(GameDataString.GetString("InventorySortNew"), ItemSortType.New));
            sortInfoListAll.Add(new InventorySortInfo(GameDataString.GetString("InventorySortOld"), ItemSortType.Old));
            sortInfoListAll.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLock"), ItemSortType.eClosed));
            sortInfoListAll.Add(new InventorySortInfo(GameDataString.GetString("InventorySortUnLock"), ItemSortType.eOpenend));

            // Equip
            sortInfoListEquip.Clear();
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortNew"), ItemSortType.New));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortOld"), ItemSortType.Old));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLock"), ItemSortType.eClosed));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortUnLock"), ItemSortType.eOpenend));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortTierHigh"), ItemSortType.EquipTierHigh));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortTierLow"), ItemSortType.EquipTierLow));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLevelHigh"), ItemSortType.EquipLevelHigh));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLevelLow"), ItemSortType.EquipLevelLow));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEquipGradeHigh"), ItemSortType.EquipGradeHigh));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEquipGradeLow"), ItemSortType.EquipGradeLow));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEnhanceHigh"), ItemSortType.EquipEnhanceHigh));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEquipSlot"), ItemSortType.EquipSlotHigh));
            sortInfoListEquip.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEquipSlotLow"), ItemSortType.EquipSlotLow));

            // Skill
            sortInfoListSkill.Clear();
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortNew"), ItemSortType.New));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortOld"), ItemSortType.Old));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLock"), ItemSortType.eClosed));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortUnLock"), ItemSortType.eOpenend));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortGradeHigh"), ItemSortType.EquipGradeHigh));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortGradeLow"), ItemSortType.EquipGradeLow));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortScrollGradeHigh"), ItemSortType.ScrollGradeHigh));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortScrollGradeLow"), ItemSortType.ScrollGradeLow));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSkillSchool"), ItemSortType.SkillSchool));
            sortInfoListSkill.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSkillType"), ItemSortType.SkillType));

            // Etc
            sortInfoListEtc.Clear();
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortNew"), ItemSortType.New));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortOld"), ItemSortType.Old));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortDust"), ItemSortType.Dust));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEnhancer"), ItemSortType.Enhancer));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortToken"), ItemSortType.Token));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortEssence"), ItemSortType.Essence));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSummons"), ItemSortType.Summons));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortStamina"), ItemSortType.Stamina));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortLuxury"), ItemSortType.Luxury));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortSoulStone"), ItemSortType.SoulStone));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortFortuneCoin"), ItemSortType.FortuneCoin));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortFortuneEquip"), ItemSortType.FortuneEquip));
            sortInfoListEtc.Add(new InventorySortInfo(GameDataString.GetString("InventorySortBoost"), ItemSortType.Boost));

            // Init
            selectedSort.Add(0);
            selectedSort.Add(0);
            selectedSort.Add(0);
            selectedSort.Add(0);
        }

        /// <summary>
        /// All, Equip and Skill get their own lists; any other tab value, including ETC, gets the
        /// Etc list.
        /// </summary>
        private List<InventorySortInfo> CurInventorySortList
        {
            get
            {
                if (currentTab == InventorySortType.All)
                    return sortInfoListAll;
                else if (currentTab == InventorySortType.Equip)
                    return sortInfoListEquip;
                else if (currentTab == InventorySortType.Skill)
                    return sortInfoListSkill;
                else
                    return sortInfoListEtc;
            }
        }

        /// <summary>
        /// Reads and writes the remembered row for the current tab only, so each tab keeps its own
        /// dropdown choice across tab switches.
        /// </summary>
        private int SelectedSortIndex
        {
            get
            {
                return selectedSort[(int)currentTab];
            }
            set
            {
                selectedSort[(int)currentTab] = value;
            }
        }

        /// <summary>
        /// Rebuilds the dropdown entries from the current tab's list and then selects the
        /// remembered row. The stored index must be lower than that list's length, for example
        /// below 4 on the All tab, or the lookup fails.
        /// </summary>
        private void UpdateSortDropDownList()
        {
            sortDropDown.items.Clear();

            List<InventorySortInfo> list = CurInventorySortList;
            foreach (InventorySortInfo info in list)
            {
                sortDropDown.items.Add(info.dropDownName);
            }

            // 현재 선택한것 항목..
            sortDropDown.value = sortDropDown.items[SelectedSortIndex];
        }

        /// <summary>
        /// Finds the first entry in the current tab's list whose sort type matches, remembers its
        /// row and shows its text. If no entry matches, neither the stored row nor the dropdown
        /// changes.
        /// </summary>
        private void UpdateDropDownList(ItemSortType sortType)
        {
            int index = 0;
            List<InventorySortInfo> list = CurInventorySortList;
            foreach (InventorySortInfo info in list)
            {
                if(info.sortType == sortType)
                {
                    SelectedSortIndex = index;
                    sortDropDown.value = info.dropDownName;
                    break;
                }
                ++index;
            }
        }

        // 인벤토리의 컨텐츠를 초기화 한다.
        private void StartingInventory()
        {
            // With no OptionManager the panel falls back to the New sort; otherwise the saved sort
            // for the current tab is loaded and the dropdown is synced to it.
            if (OptionManager.Instance != null)
                LoadSortType();
            else
                inventoryPanel.selectUserSortType = ItemSortType.New;

            inventoryPanel.SetInventory(InventorySortType.All, null);
            UpdateInventoryTextInfo();
        }

        /// <summary>
        /// Shows the item count over the capacity, using the label's color tags to turn the count
        /// red when it is over, for example 52 items with a cap of 50 shows a red 52 followed by
        /// /50.
        /// </summary>
        private void UpdateInventoryTextInfo()
        {
            if (null != labelItemNum)
            {
                int curItemCount = Player.Instance.InventoryCount;
                int curMaxCount = Player.Instance.InventoryMaxCount;

                if (curItemCount > curMaxCount)
                    labelItemNum.text = CorgiString.Format("[ff0000]{0}[-]/{1}", curItemCount, curMaxCount);
                else
                    labelItemNum.text = CorgiString.Format("{0}/{1}", curItemCount, curMaxCount);
            }
        }

        /// <summary>
        /// Calls CacheInventoryItem(null) first, then redraws the current tab and updates the count
        /// label.
        /// </summary>
        public void UpdateInventory()
        {
            inventoryPanel.CacheInventoryItem(null);
            inventoryPanel.SetInventory(currentTab, null);
            UpdateInventoryTextInfo();
        }

        /// <summary>
        /// Clicking the tab that is already active does nothing. Otherwise the saved sort for the
        /// new tab is loaded before the panel is filled, so the new tab is listed in its own order.
        /// </summary>
        public void OnClickTabButton(int tabIndex)
        {
            if (currentTab == (InventorySortType)tabIndex)
                return;

            currentTab = (InventorySortType)tabIndex;

            if (OptionManager.Instance != null)
                LoadSortType();

            inventoryPanel.SetInventory(currentTab, null);

            // Every tab button is turned off first, then only the clicked one is turned on, which
            // leaves exactly one tab highlighted.
            foreach (UITabButton button in tabButtonList)
            {
                button.SetTabButton(false);
            }

            tabButtonList[tabIndex].SetTabButton(true);

            UpdateInventoryButtons();
            UpdateSortDropDownList();

            // Leaves any sell or fuse selection through OnClickCancelButton, deferred through
            // Invoke instead of called directly; that method resets the mode and updates the
            // buttons again.
            Invoke("OnClickCancelButton", 0.0f);
        }

        /// <summary>
        /// In normal mode, Sell shows on every tab, Fuse only on All and Equip, and Combine only on
        /// Skill. In either select mode only OK and Cancel show.
        /// </summary>
        private void UpdateInventoryButtons()
        {
            if (mode == InventoryMode.eNormal)
            {
                if (currentTab == InventorySortType.All)
                {
                    SellButton.gameObject.SetActive(true);
                    FuseButton.gameObject.SetActive(true);
                    CombineButton.gameObject.SetActive(false);
                }
                else if (currentTab == InventorySortType.Equip)
                {
                    SellButton.gameObject.SetActive(true);
                    FuseButton.gameObject.SetActive(true);
                    CombineButton.gameObject.SetActive(false);
                }
                else if (currentTab == InventorySortType.Skill)
                {
                    SellButton.gameObject.SetActive(true);
                    FuseButton.gameObject.SetActive(false);
                    CombineButton.gameObject.SetActive(true);
                }
                else
                {
                    SellButton.gameObject.SetActive(true);
                    FuseButton.gameObject.SetActive(false);
                    CombineButton.gameObject.SetActive(false);
                }

                OkButton.gameObject.SetActive(false);
                CancelButton.gameObject.SetActive(false);
            }
            else if (mode == InventoryMode.eSelectSell)
            {
                SellButton.gameObject.SetActive(false);
                FuseButton.gameObject.SetActive(false);
                CombineButton.gameObject.SetActive(false);
                OkButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(true);
            }
            else if (mode == InventoryMode.eSelectFuse)
            {
                SellButton.gameObject.SetActive(false);
                FuseButton.gameObject.SetActive(false);
                CombineButton.gameObject.SetActive(false);
                OkButton.gameObject.SetActive(true);
                CancelButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Toggles the slide. Both directions hide the All-tab new tag. Closing also clears the
        /// weapon, armor, accessory and stone tags and the IsNew flag on every item in the player's
        /// inventory.
        /// </summary>
        public void OnClickInventoryButton()
        {
            UIButton userButton = InventoryButton;

            // new 표시 지우기
            NewTagIconManager.Instance.HideNew(NewTagIconType.InventoryAllTab);

            if (isSlideOpen)
            {
                isSlideOpen = false;

                NewTagIconManager.Instance.HideNew(NewTagIconType.weapon);
                NewTagIconManager.Instance.HideNew(NewTagIconType.armor);
                NewTagIconManager.Instance.HideNew(NewTagIconType.accessory);
                NewTagIconManager.Instance.HideNew(NewTagIconType.stone);

                // new 태그 초기화..
                List<IInventoryItem> invenList = Player.Instance.InventoryItemList;
                foreach (IInventoryItem item in invenList)
                {
                    item.IsNew = false;
                }

                userButton.normalSprite = "inven_handle_open_right";

                // Springs back to the captured start position with strength 16;
                // OnFinishedInventoryClose then deactivates the panel once the motion settles.
                SpringPanel panel = SpringPanel.Begin(gameObject, originPos, 16);
                panel.onFinished = OnFinishedInventoryClose;

                // A close also ends any active selection, deferred like the tab change. Unlike
                // opening, the owner is told right away and not when the motion ends.
                Invoke("OnClickCancelButton", 0.0f);
                if (owner != null)
                    owner.SendMessage("OnFinishedInventoryOpen", false, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                isSlideOpen = true;

                // The panel is deactivated after each close, so it must be reactivated before
                // UpdateInventory fills it.
                if (!inventoryPanel.gameObject.activeSelf)
                {
                    inventoryPanel.gameObject.SetActive(true);
                }

                UpdateInventory();

                userButton.normalSprite = "inven_handle_open_right";

                // Opening springs to the local origin; the owner hears about it only in
                // OnFinishedInventoryOpen, after the motion ends.
                SpringPanel panel = SpringPanel.Begin(gameObject, Vector3.zero, 16);
                panel.onFinished = OnFinishedInventoryOpen;
            }
        }

        private void OnFinishedInventoryOpen()
        {
            if (owner != null)
                owner.SendMessage("OnFinishedInventoryOpen", true, SendMessageOptions.DontRequireReceiver);
        }

        private void OnFinishedInventoryClose()
        {
            // SpringPanel이 끝나고 나서 애니메이션이 실행됬으면 아예 안 보이도록..
            // 애니메이션에 나온 진동을 대신하기 위해서 SpringPanel을 사용했습니다, SetActive(true)로 나오는 순간 끝까지 가버림..
            if (inventoryPanel.gameObject.activeSelf)
            {
                inventoryPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Enters sell selection. The panel is told to start selecting for Sell, redraws, and then
        /// only OK and Cancel remain visible.
        /// </summary>
        public void OnClickSelectSellButton()
        {
            mode = InventoryMode.eSelectSell;

            inventoryPanel.StartSelectMode(InventorySelectModeType.Sell, 10);
            inventoryPanel.SetInventory(null);

            UpdateInventoryButtons();
        }

        /// <summary>
        /// Same flow as the sell button, but the panel selects for Fuse and OK later takes the fuse
        /// branch.
        /// </summary>
        public void OnClickSelectFuseButton()
        {
            mode = InventoryMode.eSelectFuse;

            inventoryPanel.StartSelectMode(InventorySelectModeType.Fuse, 10);
            inventoryPanel.SetInventory(null);

            UpdateInventoryButtons();
        }

        /// <summary>
        /// Returns to normal mode, ends the panel's selection, redraws and restores the per-tab
        /// buttons. The tab change and the close slide call it through Invoke by name.
        /// </summary>
        public void OnClickCancelButton()
        {
            mode = InventoryMode.eNormal;

            inventoryPanel.EndSelectMode();
            inventoryPanel.SetInventory(null);

            UpdateInventoryButtons();
        }

        /// <summary>
        /// Acts on the current select mode; in eNormal nothing happens. Both branches reject an
        /// empty selection with a message dialog and never reach a request.
        /// </summary>
        public void OnClickOkButton()
        {
            if (mode == InventoryMode.eSelectSell)
            {
                List<IInventoryItem> selectItemList = inventoryPanel.SelectedItemList;
                if (selectItemList.Count == 0)
                {
                    GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNeedSelectItems"), DialogType.OKCancel, null);
                    return;
                }

                // The confirm text shows the summed sale price of every selected item, for example
                // items worth 100 and 250 give 350.
                int sellingPrice = 0;
                foreach (IInventoryItem item in selectItemList)
                {
                    sellingPrice += CorgiLogicHelper.GetItemSellingPrice(item);
                }

                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    // The item list sub-page shows the selected items inside the confirm dialog;
                    // ConfirmSellMultiHandler then rereads the selection when the player answers.
                    dialog.SetSubPage(DialogSubType.ItemList);
                    DialogSubPageSet subPageSet = dialog.CurDialogSubPage;
                    if (subPageSet != null)
                    {
                        subPageSet.SetItemList(selectItemList);
                    }

                    dialog.Layer = CorgiLayer.GlobalUILayer;

                    string confirmText = CorgiString.Format(GameDataString.GetString("DialogTextSellItemConfirm"), sellingPrice);
                    dialog.ShowDialog(confirmText, DialogType.OKCancel, ConfirmSellMultiHandler);
                    dialog.Title = GameDataString.GetString("ConfirmTitleSell");
                }
            }
            else if (mode == InventoryMode.eSelectFuse)
            {
                List<IInventoryItem> selectItemList = inventoryPanel.SelectedItemList;
                if (selectItemList.Count == 0)
                {
                    GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextNeedSelectItems"), DialogType.OKCancel, null);
                    return;
                }

                // One item that cannot be fused blocks the whole batch with an error, before any
                // dust is counted.
                foreach (IInventoryItem item in selectItemList)
                {
                    if (!item.CanFuse())
                    {
                        GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextErrorFuseItem2"), DialogType.OKCancel, null);
                        return;
                    }
                }

                // 분해 수량 ui표시
                CorgiLogicHelper.SamplingDustResult dustCount = CorgiLogicHelper.GetDustCountItemFuse(selectItemList);
                // A null dust result stops here without showing any dialog.
                if (null == dustCount)
                    return;

                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    if (!dialog.gameObject.activeSelf)
                        dialog.gameObject.SetActive(true);

                    dialog.SetSubPage(DialogSubType.ItemList);
                    DialogSubPageSet subPageSet = dialog.CurDialogSubPage;
                    if (subPageSet != null)
                    {
                        subPageSet.SetItemList(selectItemList);
                    }

                    dialog.Layer = CorgiLayer.GlobalUILayer;

                    float boostValue = 1.0f;
                    // 가루 수급량 증대 
                    IOperationEvent endEvent = OperationEventManager.Instance.GetAvailableEvent(OperationEventType.EquipFuseBoost);
                    if (null != endEvent)
                    {
                        // The event modifier is a percentage bonus, for example a modifier of 20
                        // gives (100 + 20) / 100 = 1.2. With no such event the factor stays 1.0.
                        boostValue = (100.0f + endEvent.Modifier) / 100.0f;
                        dialog.SetDustBoostEvent(true, boostValue);
                    }

                    string confirmText = string.Empty;
                    int total = 0;
                    
                    // Builds one entry for each dust tier with a count above zero, joined by a
                    // comma only when some later tier is also non-zero. Each count is multiplied
                    // by the boost and rounded up, for example 7 common dust at 1.2 gives 8.4,
                    // shown as 9.
                    if ((dustCount.commonRare + dustCount.epic + dustCount.fabled + dustCount.legeondary + dustCount.Taaffeite) > 0)
                    {
                        if (dustCount.commonRare > 0)
                        {
                            // dust item 가루추출용 고유 id = 1000
                            total = (int)Mathf.Ceil(boostValue * dustCount.commonRare);
                            confirmText += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1000L), total);

                            if ((dustCount.epic + dustCount.fabled + dustCount.legeondary + dustCount.Taaffeite) > 0)
                                confirmText += ",  ";
                        }

                        if (dustCount.epic > 0)
                        {
                            // dust item 가루추출용 고유 id = 1001
                            total = (int)Mathf.Ceil(boostValue * dustCount.epic);
                            confirmText += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1001L), total);

                            if ((dustCount.fabled + dustCount.legeondary + dustCount.Taaffeite) > 0)
                                confirmText += ",  ";
                        }

                        if (dustCount.fabled > 0)
                        {
                            // dust item 가루추출용 고유 id = 1002
                            total = (int)Mathf.Ceil(boostValue * dustCount.fabled);
                            confirmText += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1002L), total);

                            if ((dustCount.legeondary + dustCount.Taaffeite) > 0)
                                confirmText += ",  ";
                        }

                        if (dustCount.legeondary > 0)
                        {
                            // dust item 가루추출용 고유 id = 1003
                            total = (int)Mathf.Ceil(boostValue * dustCount.legeondary);
                            confirmText += CorgiString.Format(GameDataString.GetString("ConfirmTitleFuseRes"), CorgiLogicHelper.GetItemName(1003L), total);

                            if (dustCount.Taaffeite > 0)
                                confirmText += ",  ";
                        }

                        if (dustCount.Taaffeite > 0)
                        {
                            // This tier adds only its localized name, with no count or boost.
                            confirmText += GameDataString.GetString("Taaffeite");
                        }

                        confirmText = confirmText + "\n" + GameDataString.GetString("ConfirmTextFuse");
                    }
                    else
                    {
                        // When every tier count is zero, a separate message replaces the whole
                        // list.
                        confirmText = GameDataString.GetString("ConfirmTitleFuseResNothing");
                    }

                    dialog.ShowDialog(confirmText, DialogType.OKCancel, ConfirmFuseMultiHandler);
                    // The title is set after ShowDialog is called.
                    dialog.Title = GameDataString.GetString("ConfirmTitleFuse");
                }
            }
        }

        /// <summary>
        /// Acts only on OK. The selection is read again at answer time, and an empty one sends
        /// nothing.
        /// </summary>
        private void ConfirmSellMultiHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.OK)
            {
                List<IInventoryItem> selectItemList = inventoryPanel.SelectedItemList;
                if (selectItemList.Count == 0)
                    return;

                // Sends the selected items to the server in one request; all UI changes wait for
                // OnSellMultiCallback.
                CorgiClient.Instance.Request(new InventorySellMulti(selectItemList, OnSellMultiCallback));
            }
        }

        private void ConfirmFuseMultiHandler(DialogAnswerType type)
        {
            if (type == DialogAnswerType.OK)
            {
                List<IInventoryItem> selectItemList = inventoryPanel.SelectedItemList;
                if (selectItemList.Count == 0)
                    return;

                CorgiClient.Instance.Request(new EquipFuseMulti(selectItemList, OnFuseMultiCallback));
            }
        }

        /// <summary>
        /// A failed request returns at once, leaving select mode and the current selection as they
        /// were so the player can try again or cancel.
        /// </summary>
        private void OnSellMultiCallback(CorgiRequest req)
        {
            if (!req.IsOk)
                return;

            // The result is read from the request object itself: the item count it cached and the
            // gold change in its resource result.
            var r = req as InventorySellMulti;

            mode = InventoryMode.eNormal;

            inventoryPanel.EndSelectMode();
            UpdateInventoryButtons();

            SellResultDialog dialog = GamePhaseManager.Instance.GetSellResultDialog();
            if (dialog != null)
            {
                int itemCount = r.cachedItemCount;
                int sellPrice = r.ResourceResult.GoldDelta;
                dialog.Set(itemCount, sellPrice);
                dialog.Open();
            }
        }

        /// <summary>
        /// Same flow as the sell callback. The item count shown is the number of items the server
        /// reports as deleted.
        /// </summary>
        private void OnFuseMultiCallback(CorgiRequest req)
        {
            if (!req.IsOk)
                return;

            var r = req as EquipFuseMulti;

            mode = InventoryMode.eNormal;

            inventoryPanel.EndSelectMode();
            UpdateInventoryButtons();

            FuseResultDialog dialog = GamePhaseManager.Instance.GetFuseResultDialog();
            if (dialog != null)
            {
                int itemCount = r.ItemChanges.DeleteItems.Count;

                dialog.Active = true;
                dialog.Set(r.ItemChanges, r.OriginDustList, itemCount);
                dialog.Open();
            }
        }

        /// <summary>
        /// Blocks expansion once the player's base capacity has reached the configured maximum and
        /// shows a network error string. Otherwise it asks for confirmation, showing the configured
        /// cost and the number of slots added.
        /// </summary>
        public void OnClickInventoryExpandButton()
        {
            Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
            if (dialog != null)
            {
                int maxInventoryCount = CorgiStaticData.Instance.GetConfig("inventoryMaxAmount");
                if (Player.Instance.BaseInventoryMaxCount >= maxInventoryCount)
                {
                    string message = CorgiStaticStringData.Instance.GetString(LangStringType.NETWORK, "errorCode028");
                    dialog.ShowDialog(message, DialogType.OKCancel, null);
                }
                else
                {
                    int cost = CorgiStaticData.Instance.GetConfig("inventoryExtensionCost");
                    int amount = CorgiStaticData.Instance.GetConfig("inventoryExtensionAmount");
                    string message = CorgiString.Format(GameDataString.GetString("DialogTextExpandInventory"), cost, amount);

                    dialog.ShowDialog(message, DialogType.OKCancel, OnExpandDialogCallBack);
                    dialog.Title = GameDataString.GetString("ConfirmTitleInventoryExpand");
                }
            }
        }

        /// <summary>
        /// Only OK sends the expand request; any other answer does nothing.
        /// </summary>
        private void OnExpandDialogCallBack(DialogAnswerType answer)
        {
            if (answer == DialogAnswerType.OK)
            {
                CorgiClient client = CorgiClient.Instance;
                client.Request(new InventoryExpand(OnExpandCallback));
            }
        }

        /// <summary>
        /// On success, five slots are added to the panel and the count label is updated before the
        /// help popup opens. On failure, only an error dialog is shown.
        /// </summary>
        public void OnExpandCallback(CorgiRequest req)
        {
            if (req.IsOk)
            {
                inventoryPanel.AddInventorySlot(5);
                UpdateInventoryTextInfo();

                InventoryHelpPopup popup = GamePhaseManager.Instance.GetInventoryHelpDialog();
                if (popup != null)
                {
                    popup.Open();
                }
            }
            else
            {
                Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("DialogTextErrorExpandInventory"), DialogType.OKCancel, null);
                }
            }
        }

        private void OnInitializeSlot(GameObject go)
        {
        }

        /// <summary>
        /// Opens the short tooltip for the item in the clicked slot. The sender must carry an
        /// InventorySlot component, and an empty slot opens nothing.
        /// </summary>
        private void OnClickSlot(GameObject sender)
        {
            ShortTooltip tooltip = GamePhaseManager.Instance.GetShortTooltip();
            if (tooltip == null)
                return;

            IInventoryItem item = sender.GetComponent<InventorySlot>().InventoryItem;
            if (item != null)
            {
                tooltip.Open(item);
            }
        }

        /// <summary>
        /// Ignored while the popup is closed. Otherwise it matches the dropdown text against the
        /// current tab's list, applies the first match's sort type to the panel, redraws and saves
        /// the choice when an OptionManager exists.
        /// </summary>
        public void OnSelectSortDropDown()
        {
            if (!isSlideOpen)
                return;

            int index = 0;
            List<InventorySortInfo> list = CurInventorySortList;
            foreach (InventorySortInfo info in list)
            {
                if (sortDropDown.value == info.dropDownName)
                {
                    SelectedSortIndex = index;

                    inventoryPanel.selectUserSortType = info.sortType;
                    inventoryPanel.SetInventory(null);

                    if (OptionManager.Instance != null)
                        SaveSortType();

                    break;
                }
                ++index;
            }
        }

        /// <summary>
        /// Stores the panel's current sort type in the OptionManager field for the current tab. The
        /// Skill tab is saved as ScrollSortType, and eMax or any other value saves nothing.
        /// </summary>
        private void SaveSortType()
        {
            switch (currentTab)
            {
                case InventorySortType.All:
                    OptionManager.Instance.AllSortType = inventoryPanel.selectUserSortType;
                    break;
                case InventorySortType.Equip:
                    OptionManager.Instance.EquipSortType = inventoryPanel.selectUserSortType;
                    break;
                case InventorySortType.Skill:
                    OptionManager.Instance.ScrollSortType = inventoryPanel.selectUserSortType;
                    break;
                case InventorySortType.ETC:
                    OptionManager.Instance.EtcSortType = inventoryPanel.selectUserSortType;
                    break;
                case InventorySortType.eMax:
                default:
                    break;
            }
        }

        /// <summary>
        /// The reverse of SaveSortType. For an unmatched tab the panel keeps its current sort type,
        /// and the dropdown is still synced to it.
        /// </summary>
        private void LoadSortType()
        {
            switch (currentTab)
            {
                case InventorySortType.All:
                    inventoryPanel.selectUserSortType = OptionManager.Instance.AllSortType;
                    break;
                case InventorySortType.Equip:
                    inventoryPanel.selectUserSortType = OptionManager.Instance.EquipSortType;
                    break;
                case InventorySortType.Skill:
                    inventoryPanel.selectUserSortType = OptionManager.Instance.ScrollSortType;
                    break;
                case InventorySortType.ETC:
                    inventoryPanel.selectUserSortType = OptionManager.Instance.EtcSortType;
                    break;
                case InventorySortType.eMax:
                default:
                    break;
            }

            UpdateDropDownList(inventoryPanel.selectUserSortType);
        }

        /// <summary>
        /// Opens the skill combine dialog when one exists. The button for it shows only on the
        /// Skill tab in normal mode.
        /// </summary>
        public void OnClickSkillCombineButton()
        {
            SkillCombineDialog dialog = GamePhaseManager.Instance.GetSkillCombineDialog();
            if (dialog == null)
                return;

            dialog.Open();            
        }

        /// <summary>
        /// Opens the material dialog and then calls SetMaterial on it; nothing happens when no such
        /// dialog exists.
        /// </summary>
        public void OnClickMaterialPopupButton()
        {
            CurrentMaterialPopup dialog = GamePhaseManager.Instance.GetMaterialDialog();
            if (dialog == null)
                return;

            dialog.Open();
            dialog.SetMaterial();
        }
    }
}

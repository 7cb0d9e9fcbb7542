/*
 * Drives the character screen: it connects the info, equipment, skill, inventory and popup panels
 * to itself, keeps the selected character in a static field, and pushes that character to every
 * present panel when the selection changes. Other code marks data stale through GamePhaseManager
 * flags, and Update turns each raised flag into one call of the matching delegate. Selection
 * normally goes from ShowCharacterInfo or SetCharacterSlotIndex to SetCharacterInfo and then to
 * UpdateCharacterInfo, which stores the character before the slide moves. Reset closes the
 * tooltip, open dialogs and the inventory slide so that a newly shown character starts with them
 * closed.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using UnityEngine;

namespace Corgi.UI
{
    public class CharacterSceneManager : SceneManager
    {
        /// <summary>
        /// Raised by Update when GamePhaseManager.InvalidateCharacterList is set; Awake subscribes
        /// UpdateCharacterList to it.
        /// </summary>
        public UpdateCharacterListCallback onUpdateCharacterList;
        /// <summary>
        /// Raised by Update with the currently selected character. Awake subscribes
        /// UpdateCharacterInfo, which ignores null, so this refresh does nothing until a character
        /// has been selected.
        /// </summary>
        public UpdateCharacterInfoCallback onUpdateCharacterInfo;
        /// <summary>
        /// Awake gives this a subscriber only when inventoryPopup is assigned. Without one, Update
        /// still clears the inventory flag but makes no call.
        /// </summary>
        public UpdateInventoryCallback onUpdateInventory;
        /// <summary>
        /// UpdateCharacterInfo invokes this with a null sender each time it selects a character.
        /// </summary>
        public SelectCharacterScrollCallback onSelectCharacterScroll;

        public CharacterInfoPanel characterInfoPanel;
        public CharacterEquipSlotPanel characterEquipPanel;
        public CharacterSkillSlotPanel characterSkillPanel;

        public CharacterInventory characterInventoryPanel;
        public InventoryPopup inventoryPopup;

        /// <summary>
        /// Static, so the selection is shared by every instance and outlives this component. Only
        /// UpdateCharacterInfo writes it.
        /// </summary>
        private static CharacterItem selectedCharacterItem;

        public static CharacterItem SelectedCharacter { get { return selectedCharacterItem; } }

        /// <summary>
        /// Readable and writable from outside through SelectedFriendCharacter; no other member of
        /// this class reads it.
        /// </summary>
        private static CharacterItem selectedFriendCharacterItem;

        public static CharacterItem SelectedFriendCharacter { get { return selectedFriendCharacterItem; } set { selectedFriendCharacterItem = value; } }

        public delegate void UpdateCharacterListCallback();
        public delegate void UpdateCharacterInfoCallback(CharacterItem charItem);
        public delegate void UpdateInventoryCallback();
        public delegate void SelectCharacterScrollCallback(GameObject sender);

        protected override void Awake()
        {
            base.Awake();

            _sceneManagerType = SceneManagerType.Character;

            // set callback
            onUpdateCharacterList += UpdateCharacterList;
            onUpdateCharacterInfo += UpdateCharacterInfo;

            // register component
            if (this.characterInfoPanel != null)
            {
                // Every panel reference is optional, and null ones are skipped. The inventory
                // panel receives this component as its owner and the others receive its
                // GameObject. Where Init is called, it comes after SetOwner.
                this.characterInfoPanel.SetOwner(this.gameObject);
            }
            if (this.characterInventoryPanel != null)
            {
                this.characterInventoryPanel.SetOwner(this);
                this.characterInventoryPanel.Init();
            }
            if (this.characterSkillPanel != null)
            {
                this.characterSkillPanel.SetOwner(this.gameObject);
                this.characterSkillPanel.Init();
            }
            if (this.characterEquipPanel != null)
            {
                this.characterEquipPanel.SetOwner(this.gameObject);
                this.characterEquipPanel.Init();
            }
            if (this.inventoryPopup != null)
            {
                this.inventoryPopup.SetOwner(this.gameObject);
                this.onUpdateInventory += inventoryPopup.UpdateInventory;
            }
        }

        // Use this for initialization
        protected override void Start()
        {
            base.Start();
        }

        public override void BeginPhase(EGamePhase gamePhase)
        {
            base.BeginPhase(gamePhase);

            // The Character phase music is chosen whatever gamePhase is passed in.
            SoundHelper.SetSceneBgmPlay(EGamePhase.Character);
        }

        void Update()
        {
            // Each flag is cleared before its delegate runs, so a flag raised again during the
            // callback is handled on the next frame instead of being lost. Flags are checked in
            // the order list, info, inventory, so a single frame can run all three refreshes.
            if (GamePhaseManager.Instance.InvalidateCharacterList == true)
            {
                GamePhaseManager.Instance.InvalidateCharacterList = false;

                if (this.onUpdateCharacterList != null)
                {
                    this.onUpdateCharacterList();
                }
            }

            if( GamePhaseManager.Instance.InvalidateCharacterInfo == true )
            {
                GamePhaseManager.Instance.InvalidateCharacterInfo = false;

                if (this.onUpdateCharacterInfo != null)
                {
                    this.onUpdateCharacterInfo(CharacterSceneManager.selectedCharacterItem);
                }
            }

            if( GamePhaseManager.Instance.InvalidateInventory == true)
            {
                GamePhaseManager.Instance.InvalidateInventory = false;

                if( this.onUpdateInventory != null)
                {
                    this.onUpdateInventory();
                }
            }
        }

        void OnEnable()
        {
            InitOnEnable();
        }

        void InitOnEnable()
        {
            // With a null or empty sorted list nothing happens, and the panels keep whatever they
            // showed before.
            if (Player.Instance.SortedCharList == null || Player.Instance.SortedCharList.Count <= 0) return;

            this.characterInventoryPanel.SetCharacterList(Player.Instance.SortedCharList);

            // 첫번째 캐릭터 정보 셋팅
            var characterItem = Player.Instance.SortedCharList[0];
            // This only places the slide on the first entry and may raise the upgrade guide.
            // Unlike SetCharacterInfo, it does not call UpdateCharacterInfo, so the stored
            // selection and the panels are left as they were.
            SetFirstCharacterInfo(characterItem, 0);
        }

        public void UpdateModelSlide()
        {
            if (this.characterInventoryPanel != null)
                this.characterInventoryPanel.UpdateSlideModel();
        }

        /// <summary>
        /// Comparison for sorting by CharacterScore with the highest first: scores 900 and 700 give
        /// -1, which puts 900 ahead. It never returns 0, and any pair where a is not strictly
        /// higher yields 1.
        /// </summary>
        static int CompareByCS(CharacterItem a, CharacterItem b)
        {
            if (a.CharacterScore > b.CharacterScore)
                return -1;
            return 1;
        }

        #region interact UI state
        /// <summary>
        /// Closes the shared item tooltip and collapses the inventory slide through its button
        /// handler, but only when the slide is open. It also closes the equip, skill book and skill
        /// enhance dialogs when they exist and are open.
        /// </summary>
        public void Reset()
        {
            ItemTooltipDialog tooltip = GamePhaseManager.Instance.GetItemTooltip();
            if (tooltip != null)
            {
                tooltip.Clear();
                tooltip.Close();
            }

            if (inventoryPopup.IsSlideOpen)
                this.inventoryPopup.OnClickInventoryButton();

            EquipDialog equipDialog = GamePhaseManager.Instance.GetEquipDialog();
            if (equipDialog != null && equipDialog.IsOpen)
                equipDialog.Close();

            SkillBookDialog skillbookDialog = GamePhaseManager.Instance.GetSkillbookDialog();
            if (skillbookDialog != null && skillbookDialog.IsOpen)
                skillbookDialog.Close();

            SkillEnhanceDialog skillEnhanceDialog = GamePhaseManager.Instance.GetSkillEnhanceDialog();
            if (skillEnhanceDialog != null && skillEnhanceDialog.IsOpen)
                skillEnhanceDialog.Close();
        }
        #endregion

        public void ShowCharacterInfo(int characterCode)
        {
            // Reset runs before the lookup, so the dialogs close even when no character matches
            // the code.
            Reset();

            if (Player.Instance.SortedCharList == null)
                return;

            // Player가 가지고 있는 Character의 slotIndex, 캐릭터 code가 같으면 정보 표시
            for(int i = 0; i < Player.Instance.SortedCharList.Count; i++)
            {
                var characterItem = Player.Instance.SortedCharList[i];
                // The first match wins. Its position in SortedCharList is used as the slot index.
                if (characterItem != null && characterItem.Code == characterCode)
                {
                    SetCharacterInfo(characterItem, i);
                    // Must follow SetCharacterInfo: UpdateCharacterList reads SelectedCharacter,
                    // which SetCharacterInfo has just stored through UpdateCharacterInfo. For
                    // example, a match at i = 2 opens slide index 2 and then refreshes the list
                    // for that character's Id.
                    UpdateCharacterList();
                    break;
                }
            }
        }

        public void UpdateCharacterList()
        {
            // Does nothing until some character has been selected; the panel receives the selected
            // character's Id.
            if (SelectedCharacter == null) return;
            this.characterInventoryPanel.UpdateCharacterList(SelectedCharacter.Id);
        }

        public void SetCharacterSlotIndex(CharacterItem characterItem)
        {
            // The first position where SortedCharList holds this item, compared with ==, becomes
            // the slot index. With no match nothing changes.
            for (int slotIndex = 0; slotIndex < Player.Instance.CharList.Count; slotIndex++)
            {
                if (Player.Instance.SortedCharList[slotIndex] == characterItem)
                {
                    SetCharacterInfo(characterItem, slotIndex);
                    break;
                }
            }
        }

        void SetCharacterInfo(CharacterItem characterItem, int slotIndex)
        {
            if (characterItem == null) return;

            // Selects characterItem and refreshes the panels with it.
            UpdateCharacterInfo(characterItem);

            // 캐릭터 슬라이드 이동
            if (this.characterInventoryPanel != null)
            {
                // Runs after UpdateCharacterInfo, so the selection is already stored when the
                // slide moves to slotIndex.
                this.characterInventoryPanel.characterSlide.OpenCharacterIndex(slotIndex);
            }

            // When the character passes the upgrade check, the guide system receives
            // ActiveCharacterCanUpgrade. SetFirstCharacterInfo raises the same event.
            if (ApiPostProcessor.CheckCanCharacterUpgrade(characterItem) == true)
            {
                GuideManager.Instance.DispatchGuideEvent(GuideEventType.ActiveCharacterCanUpgrade);
            }
        }

        void SetFirstCharacterInfo(CharacterItem characterItem, int slotIndex)
        {
            if (characterItem == null) return;

            // 캐릭터 슬라이드 이동
            if (this.characterInventoryPanel != null)
            {
                // On enable, FirstStep is used for the initial placement instead of
                // OpenCharacterIndex.
                this.characterInventoryPanel.characterSlide.FirstStep(slotIndex);
            }

            if (ApiPostProcessor.CheckCanCharacterUpgrade(characterItem) == true)
            {
                GuideManager.Instance.DispatchGuideEvent(GuideEventType.ActiveCharacterCanUpgrade);
            }

        }

        public void UpdateCharacterInfo(CharacterItem characterItem)
        {
            if (characterItem == null) return;

            // Stored before the panels are told, so a panel that reads SelectedCharacter during
            // its update already sees the new character.
            CharacterSceneManager.selectedCharacterItem = characterItem;

            if (this.characterInfoPanel != null)
            {
                this.characterInfoPanel.SetCharacterInfo(characterItem);
            }

            if (this.characterSkillPanel != null)
            {
                this.characterSkillPanel.SetCharacterInfo(characterItem);
            }

            if (this.characterEquipPanel != null)
            {
                this.characterEquipPanel.SetCharacterInfo(characterItem);
            }

            if (this.onSelectCharacterScroll != null)
            {
                // Listeners receive a null sender, so they cannot tell which scroll item caused
                // the change.
                this.onSelectCharacterScroll(null);
            }

        }

        void OnSetFlagshipCallback(CorgiRequest req)
        {
            // Requests of any other type are ignored. For a flagship change, the inventory panel
            // is given the character id taken from the request.
            var request = req as CharacterSetFlagShip;
            if (request == null)
                return;

            if (this.characterInventoryPanel != null)
            {
                this.characterInventoryPanel.OnSetFlagshipCallback(request.CharacterId);
            }
        }

        void OnFinishedInventoryOpen(bool isTrue)
        {
            // isTrue is passed to Hide on each present panel and is also stored in the model set's
            // IsCharacterInventoryOpen. This keeps the screen panels and the character model set
            // in step.
            if (this.characterInfoPanel != null) this.characterInfoPanel.Hide(isTrue);
            if (this.characterEquipPanel != null) this.characterEquipPanel.Hide(isTrue);
            if (this.characterSkillPanel != null) this.characterSkillPanel.Hide(isTrue);
            if (this.characterInventoryPanel != null) this.characterInventoryPanel.Hide(isTrue);

            var characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if(characterModelSet != null)
            {
                characterModelSet.IsCharacterInventoryOpen = isTrue;
            }
        }
    }
}

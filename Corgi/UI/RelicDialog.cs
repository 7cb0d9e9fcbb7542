/*
 * Shows, for one character class at a time, the relic equipped by that class's character and the
 * other relics the player holds for that class. A character-select scroll lists the entries of the
 * characterInfo static data; picking slot i selects character code i + 1, and
 * StartWithCahracterCode maps back the other way. SetCurRelic fills the equipped-relic area from
 * the player's character with that code, then rebuilds the grid through SetCharacterRelicList,
 * which orders relics by a weighted score. Tapping a grid slot opens the short tooltip, and
 * pressing one opens the full item tooltip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    /// <summary>
    /// 클래스별로 유물을 따로 들고 있자~ 한다.
    /// </summary>
    public class RelicDialog : DialogBase
    {
        /// <summary>
        /// 캐릭터 선택 스크롤 - 굳이 하단에 만들진 않음
        /// 개별적으로 만들어져 있어서...
        /// </summary>
        public SkinShopSelectScroll characterSelectScroll = null;
        /// <summary>
        /// 유물 슬롯 프리팹
        /// </summary>
        public GameObject relicSlotPrefab = null;
        public UIGrid grid;
        /// <summary>
        /// 선택 된 캐릭터의 유물 대체 공간
        /// </summary>
        public GameObject noCharacterMenu = null;
        /// <summary>
        /// 장착 유물 없음
        /// </summary>
        public GameObject unEquipRelicObj = null;
        /// <summary>
        /// Shown while an equipped relic is displayed, in turn with unEquipRelicObj.
        /// </summary>
        public GameObject curRelic = null;
        /// <summary>
        /// 유물 슬롯
        /// </summary>
        public InventorySlot relicSlot = null;

        public UILabel relicDesc = null;
        /// <summary>
        /// 유물 리스트 없음
        /// </summary>
        public GameObject EmptyRelicList = null;

        /// <summary>
        /// Character code of the class shown, equal to the scroll slot index plus one.
        /// </summary>
        private long _cachedCharacterCode = 0;
        /// <summary>
        /// The same code cast to CharacterType, used to fetch the class's relics.
        /// </summary>
        private CharacterType _cachedCharacterType = 0;
        /// <summary>
        /// 선택 한 캐릭터 정보
        /// </summary>
        Corgi.GameLogic.CharacterItem selectedCharacterItem;

        private int _selectedCharacterIndex;

		public RelicTurnCostInfo curRelicTurnCost = null;

        /// <summary>
        /// Set by SetCurRelic and used to keep the equipped relic out of the grid.
        /// </summary>
        Corgi.GameLogic.RelicItem equipedRelicItem = null;

        public Corgi.GameLogic.CharacterItem GetSelectedCharacter()
        {
            return selectedCharacterItem;
        }

        /// <summary>
        /// Weights for the sort score: each property is multiplied by its weight and summed, so New
        /// counts most, then grade, type and level.
        /// </summary>
        private enum SortOrderRelicProp
        {
            New = 1000000,
            Grade = 100000,
            Type = 10000,
            Level = 100,
        }

        /// <summary>
        /// True only when the widget type is other than RelicDialog. Because CorgiWidgetType keeps
        /// the first non-Undefined value, this happens when a different type was serialized before
        /// Awake. The value is passed to the short tooltip.
        /// </summary>
        public bool AllowOnlyEquip
        {
            get
            {
                int ret;
                if (CorgiWidgetType == UIWidgetType.RelicDialog)
                {
                    ret = 0;
                }
                else
                {
                    ret = 1;
                }

                return (ret != 0);
            }
        }

        public CorgiLayer Layer
        {
            get
            {
                return (CorgiLayer)this.gameObject.layer;
            }
            set
            {
                CorgiArtTools.SetLayer(this.gameObject, (int)value, true);
            }
        }

        protected override void Awake()
        {
            // The widget type is set before base.Awake runs.
            CorgiWidgetType = UIWidgetType.RelicDialog;

            if (characterSelectScroll != null)
            {
                characterSelectScroll.SetOwner(this.gameObject);
                characterSelectScroll.Init();
            }

            Init();
            base.Awake();
        }

        public override void Open()
        {
            // 여기서 하는 이유는 캐릭터 리스트의 이부분을 불러오는 시간이 다른 이미지와 차이가 있어서..
            if (characterSelectScroll != null)
            {
                // Hidden here and shown again in OnOpenComplete.
                characterSelectScroll.Alpha = 0f;
            }

            base.Open();
        }

        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();
            if (characterSelectScroll != null)
            {
                characterSelectScroll.Alpha = 1f;
            }
        }

        /// <summary>
        /// 초기 멤버 변수 초기화
        /// </summary>
        private void Init()
        {
            if (relicSlot != null)
            {
                relicSlot.SetOwner(this.gameObject);
                relicSlot.IsRelic = true;
            }

            int count = 0;
            List<Corgi.Spec.StaticSpecData> temp = Singleton<CorgiStaticData>.Instance.GetData("characterInfo");
            if (temp != null)
            {
                // count is the last index, so the loop covers every entry. The first entry that is
                // not a SpecCharacterInfo ends Init at once, skipping the list update, the default
                // selection and the placeholder setup below.
                count = temp.Count - 1;
            }

            characterSelectScroll.Reset();

            //클래스 마다 저장해쑈
            for (int i = 0; i <= count; i++)
            {
                SpecCharacterInfo info = temp[i] as SpecCharacterInfo;
                if (info == null)
                {
                    return;
                }
                // Slot index i stands for the entry at position i and is marked by whether the
                // player owns that character.
                characterSelectScroll.AddSkinCharacterSlot(i, info, Singleton<Player>.Instance.HasCharacter(info.code));
            }

            characterSelectScroll.UpdateCharacterList();
            characterSelectScroll.SetDefaultSelectSlot();

            curRelic.SetActive(false);
            unEquipRelicObj.SetActive(true);
        }

        private void OnSelectCharacterSlot(GameObject sender)
        {
            CharacterSelectSlot slot = sender.GetComponent<CharacterSelectSlot>();
            if (slot != null)
            {
                SelectCharacterScroll(slot.slotIndex);
            }
        }

        private void SelectCharacterScroll(int index)
        {
            _selectedCharacterIndex = index;

            // Slot index 0 maps to character code 1; StartWithCahracterCode subtracts 1 to go
            // back.
            _cachedCharacterCode = index + 1;
            _cachedCharacterType = (CharacterType)_cachedCharacterCode;

            SetCurRelic();
        }

        public void StartWithCahracterCode(long characterCode)
        {
            _cachedCharacterCode = characterCode;
            _cachedCharacterType = (CharacterType)characterCode;

            // The relic view is filled before Open, and the scroll selection follows;
            // characterCode 3 selects slot 2.
            SetCurRelic();

            Open();
            characterSelectScroll.SelectSlot((int)(characterCode - 1));
        }

        private void ResetRoot()
        {
            Transform grad;
            // The counter never advances: each pass removes child 0, and the loop ends once
            // childCount reaches zero.
            for (int i = 0; i < grid.transform.childCount; )
            {
                grad = grid.transform.GetChild(0);
                if (grad == null)
                {
                    continue;
                }
                if (grad.gameObject == null)
                {
                    continue;
                }
                NGUITools.Destroy(grad.gameObject);
                grad = null;
            }
        }

        /// <summary>
        /// 현재 장착한 유물을 업데이트 ~
        /// </summary>
        public void SetCurRelic()
        {
            // There are three outcomes: no such character shows noCharacterMenu, a character with
            // a relic shows that relic, and otherwise the no-relic placeholder appears.
            Corgi.GameLogic.CharacterItem character = Singleton<Corgi.GameLogic.Player>.Instance.GetCharacter(_cachedCharacterCode);
            equipedRelicItem = null;

            if (character == null)
            {
                selectedCharacterItem = null;

                noCharacterMenu.SetActive(true);
                curRelic.SetActive(false);
                unEquipRelicObj.SetActive(false);
            }
            else
            {
                selectedCharacterItem = character;
                noCharacterMenu.SetActive(false);

                if (character.RelicItem != null)
                {
                    equipedRelicItem = character.RelicItem;
                    curRelic.SetActive(true);
                    unEquipRelicObj.SetActive(false);

                    relicSlot.ShowItemName = true;
                    relicSlot.SetItem(equipedRelicItem);
                    long relicSkill = equipedRelicItem.RelicSkill;
                    SpecSkillInfo SpecSkillinfo = (SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", relicSkill);
                    if (SpecSkillinfo != null)
                    {
                        curRelicTurnCost.SetRelicSkillInfo(SpecSkillinfo.coolTime, equipedRelicItem.UseCount);
                        relicDesc.text = equipedRelicItem.GetTooltipDesc(equipedRelicItem.RelicSkill);
                    }
                    else
                    {
                        // If the relic's skill has no spec, the slot is cleared and the
                        // placeholder shown, but equipedRelicItem stays set, so that relic is
                        // still left out of the grid.
                        relicSlot.Clear();
                        
                        curRelic.SetActive(false);
                        unEquipRelicObj.SetActive(true);
                     }
                }
                else
                {
                    curRelic.SetActive(false);
                    unEquipRelicObj.SetActive(true);
                }
            }

            SetCharacterRelicList();
        }

        public void SetCharacterRelicList()
        {
            ResetRoot();

            // The empty-list marker is shown first and hidden once the class has at least one
            // relic, even if that relic is the equipped one skipped below.
            EmptyRelicList.SetActive(true);
            List<RelicItem> characterRelic = Singleton<Player>.Instance.GetCharacterRelic(_cachedCharacterType);
            if (characterRelic.Count > 0)
            {
                EmptyRelicList.SetActive(false);
            }

            characterRelic.Sort(CompareRelic);
            for (int i = 0; i < characterRelic.Count; i++)
            {
                // Compared by reference; the equipped relic is already shown above the grid.
                if (equipedRelicItem != null && equipedRelicItem == characterRelic[i])
                {
                    continue;
                }

                InventorySlot inventorySlot = NGUITools.AddChild(grid.gameObject, relicSlotPrefab).GetComponent<InventorySlot>();
                inventorySlot.gameObject.SetActive(true);
                inventorySlot.ShowItemName = true;

                inventorySlot.SetItem(characterRelic[i]);
                inventorySlot.SetOwner(this.gameObject);
            }

            // Asks the grid to lay out the new children.
            grid.repositionNow = true;
        }

        private void OnClickSlot(GameObject sender)
        {
            ShortTooltip shortTooltip = Singleton<GamePhaseManager>.Instance.GetShortTooltip();

            if (shortTooltip == null)
            {
                return;
            }

            Corgi.GameLogic.IInventoryItem inventoryItem = sender.GetComponent<InventorySlot>().InventoryItem;


            if (inventoryItem != null)
            {
                // AllowOnlyEquip and the selected character go to the tooltip along with the item.
                shortTooltip.Open(inventoryItem, AllowOnlyEquip, selectedCharacterItem);
            }
        }


        private void OnPressingSlot(GameObject sender)
        {
            ItemTooltipDialog itemTooltipPopup = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
            if (itemTooltipPopup == null)
            {
                return;
            }

            Corgi.GameLogic.RelicItem inventoryItem = sender.GetComponent<InventorySlot>().InventoryItem as Corgi.GameLogic.RelicItem;

            // Only relic items open the full tooltip, and only when it is not already open.
            if (inventoryItem != null && itemTooltipPopup != null && !itemTooltipPopup.IsOpen)
            {
                itemTooltipPopup.Active = true;
                itemTooltipPopup.Clear();
                itemTooltipPopup.SetTooltip(inventoryItem);
                itemTooltipPopup.Open();
            }
        }

        /// <summary>
        /// 캐릭터 구매 ~
        /// </summary>
        public void OnClickCharacterBuyButton()
        {
            Close();

            Singleton<GamePhaseManager>.Instance.ShopTabIndex = 0;
            Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Shop;
            Title = GameDataString.GetString("TitleShop");
        }

        /// <summary>
        /// Example: a new relic of grade 3, type 2 and level 5 scores 1000000 + 300000 + 20000 +
        /// 500 = 1320500.
        /// </summary>
        private static int GetSortCompareValue(Corgi.GameLogic.RelicItem relic)
        {
            int retValue = 0;

            if (relic.IsNew == true)
            {
                retValue += (int)RelicDialog.SortOrderRelicProp.New;
            }

            retValue += (int)RelicDialog.SortOrderRelicProp.Grade * (int)relic.EquipGrade;
            retValue += (int)RelicDialog.SortOrderRelicProp.Type * (int)relic.RelicType;
            retValue += (int)RelicDialog.SortOrderRelicProp.Level * relic.Level;

            return retValue;
        }

        /// <summary>
        /// Higher scores sort first: a scoring 1320500 against b scoring 200300 returns -1, so a
        /// comes first.
        /// </summary>
        private static int CompareRelic(Corgi.GameLogic.RelicItem a, Corgi.GameLogic.RelicItem b)
        {
            int cValueA = 0;
            int cValueB = 0;

            cValueA += GetSortCompareValue(a);
            cValueB += GetSortCompareValue(b);

            if (cValueA < cValueB)
            {
                return 1;
            }
            else if (cValueA > cValueB)
            {
                return -1;
            }

            return 0;
        }
    }
}

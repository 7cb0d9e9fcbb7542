/*
 * Sets up and runs a dialog for enhancing one skill or equipment item by choosing source items to
 * spend on it. SetDialog reads the enhance spec for the target, fills the cost, title and help
 * labels, and loads the matching source items into slotList and sourceItemList at the same
 * indexes. Each slot click toggles a selection, refreshes the help text and enables the enhance
 * button once the selected count equals the spec's required count. The selection helpers map
 * selected slot indexes back to items or ids through that shared index order. Close and OnDestroy
 * drop the held target and source references.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Skill 또는 Equip 아이템 강화 다이얼로그
    /// </summary>
    public class ItemEnhanceDialog : DialogBase
    {
        public InventorySlot    itemSlot;
        public UILabel          enhanceInfoText;
        public UILabel          helpText;
        public UILabel          labelEnhanceCost;
        public GameObject       discountViewObject;
        public UILabel          discountLabel;
        /// <summary>
        /// Slot index i here matches sourceItemList[i], because SetDialog fills both in the same
        /// loop step.
        /// </summary>
        public SlotList         slotList;
        public UIButton         enhanceButton;

        /// <summary>
        /// Guards Init so the slot list is cleared only on its first call. Close does not reset
        /// this flag.
        /// </summary>
        private bool _initialized = false;

        private InventoryItemType       _itemType;
        /// <summary>
        /// Number of source selections the spec requires. SetDialog sets it, and the help text and
        /// the enhance-button check compare against it.
        /// </summary>
        private int                     _neededSourceItemNumber;

        private Corgi.GameLogic.IInventoryItem targetItem;
        private List<Corgi.GameLogic.IInventoryItem> sourceItemList = new List<Corgi.GameLogic.IInventoryItem>();

        /// <summary>
        /// Releases the target and source references when the dialog object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            targetItem = null;
            sourceItemList.Clear();
        }

        public void Init()
        {
            if (_initialized) return;

            if (slotList != null) slotList.Clear();

            _initialized = true;
            _itemType = InventoryItemType.None;
        }

        /// <summary>
        /// Resets the item type, target and both slot and source collections before the base close,
        /// so a later SetDialog starts from empty lists.
        /// </summary>
        public override void Close()
        {
            _itemType = InventoryItemType.None;

            targetItem = null;

            if (slotList != null) slotList.Clear();
            sourceItemList.Clear();

            base.Close();
        }

        /// <summary>
        /// Returns true only when the target matches the requested kind, its spec entry exists and
        /// slotList is assigned. Otherwise it returns false, possibly after some labels were
        /// already filled.
        /// </summary>
        public bool SetDialog(InventoryItemType itemType, Corgi.GameLogic.IInventoryItem enhanceTarget, List<Corgi.GameLogic.IInventoryItem> sourceItems)
        {
            if (enhanceTarget == null) return false;

            // Starts disabled, and only OnClickEnhanceItemSlot turns it back on once enough
            // sources are selected.
            if (enhanceButton != null) enhanceButton.isEnabled = false;

            // Any item type other than Skill, None included, takes the equipment branch.
            if (itemType == InventoryItemType.Skill)
            {
                var skill = enhanceTarget as Corgi.GameLogic.SkillItem;

                if (skill != null)
                {
                    // The skill spec is looked up by the target's grade, and the required source
                    // count comes from its skillCount.
                    var specSkillEnhanceInfo = (Corgi.Spec.SpecSkillEnhanceInfo)CorgiStaticData.Instance.GetData("skillEnhanceInfo", skill.SkillGrade);

                    if (specSkillEnhanceInfo == null) return false;

                    var discountRate = 0;

                    // Integer math keeps the cost whole: a goldCost of 1500 with a rate of 10
                    // gives 1500 * 90 / 100 = 1350. With the rate at 0 the cost is goldCost
                    // unchanged.
                    labelEnhanceCost.text = (specSkillEnhanceInfo.goldCost * (100 - discountRate) / 100).ToString();

                    _neededSourceItemNumber = specSkillEnhanceInfo.skillCount;
                    _itemType = itemType;

                    var title = GameDataString.GetString("SkillEnhanceTitle");

                    if (dialogTitle != null) dialogTitle.text = title;

                    if (itemSlot != null) itemSlot.SetItem(skill);

                    if (enhanceInfoText != null) enhanceInfoText.text = GameDataString.GetString("SkillEnhanceInfoText");

                    if (helpText != null) helpText.text = GameDataString.GetItemEhnaceDialogHelpText(0, _neededSourceItemNumber);

                    if (slotList != null)
                    {
                        slotList.Clear();
                        slotList.MaxSelectableNum = _neededSourceItemNumber;

                        sourceItemList.Clear();

                        // i counts only the accepted sources, so slot positions stay packed and
                        // aligned with sourceItemList.
                        var i = 0;
                        targetItem = enhanceTarget;
                        foreach (var source in sourceItems)
                        {
                            var sk = source as Corgi.GameLogic.SkillItem;

                            if (sk != null)
                            {
                                // Uses the full item display when the slot is an InventorySlot,
                                // and otherwise only sets its icon at the same index.
                                var slot = slotList.GetSlot(i) as InventorySlot;

                                if (slot != null)
                                {
                                    slot.SetItem(sk);

                                    i++;
                                }
                                else
                                {
                                    slotList.SetSlotIcon(i++, sk.IconName, 0);
                                }

                                // Added at the same step that advanced i, which keeps this list
                                // index-aligned with the slots.
                                sourceItemList.Add(source);
                            }
                        }

                        return true;
                    }
                }
            }
            else
            {
                var equip = enhanceTarget as Corgi.GameLogic.EquipItem;

                if (equip != null)
                {
                    // Equipment spec is chosen by the target's current IntensionCount rather than
                    // by grade.
                    var specEquipEnhanceInfo = Corgi.GameLogic.CorgiLogicHelper.GetEquipEnhanceInfo(equip.IntensionCount);

                    if (specEquipEnhanceInfo == null) return false;

                    var discountRate = 0;

                    labelEnhanceCost.text = (specEquipEnhanceInfo.goldCost * (100 - discountRate) / 100).ToString();

                    _itemType = itemType;

                    var title = GameDataString.GetString("EquipEnhanceTitle");

                    _neededSourceItemNumber = specEquipEnhanceInfo.dustCountModifier;

                    if (dialogTitle != null) dialogTitle.text = title;

                    if (itemSlot != null) itemSlot.SetItem(equip);

                    if (enhanceInfoText != null) enhanceInfoText.text = GameDataString.GetString("EquipEnhanceInfoText");

                    if (helpText != null) helpText.text = GameDataString.GetItemEhnaceDialogHelpText(0, _neededSourceItemNumber);

                    if (slotList != null)
                    {
                        slotList.Clear();
                        // Toggle is limited to dustCountModifier, so the confirm check below can
                        // be met exactly.
                        slotList.MaxSelectableNum = _neededSourceItemNumber;

                        sourceItemList.Clear();

                        var i = 0;
                        targetItem = enhanceTarget;
                        // Equipment and dust sources share one slot sequence, in the order they
                        // appear in sourceItems. Other item kinds are skipped without taking a
                        // slot.
                        foreach (var source in sourceItems)
                        {
                            var equipSource = source as Corgi.GameLogic.EquipItem;

                            if (equipSource != null)
                            {
                                var slot = slotList.GetSlot(i) as InventorySlot;

                                if (slot != null)
                                {
                                    slot.SetItem(equipSource);

                                    i++;
                                }
                                else
                                {
                                    slotList.SetSlotIcon(i++, equipSource.IconName, 0);
                                }

                                sourceItemList.Add(source);
                            }

                            // Checked separately from the equipment cast, so a source matching
                            // both types would fill two slots.
                            var dustSource = source as Corgi.GameLogic.DustItem;

                            if (dustSource != null)
                            {
                                var slot = slotList.GetSlot(i) as InventorySlot;

                                if (slot != null)
                                {
                                    slot.SetItem(dustSource);

                                    i++;
                                }
                                else
                                {
                                    slotList.SetSlotIcon(i++, dustSource.IconName, 0);
                                }

                                sourceItemList.Add(source);
                            }
                        }

                        return true;
                    }
                }
            }

            // Reached when the cast to the expected item type fails or slotList is not assigned.
            return false;
        }

        /// <summary>
        /// Walks every slot and, for each selected index, returns the source item at that index.
        /// This depends on the alignment built in SetDialog.
        /// </summary>
        private List<Corgi.GameLogic.IInventoryItem> GetSelectedSourceItemList()
        {
            var list = new List<Corgi.GameLogic.IInventoryItem>();

            var length = slotList.Length;
            for (var i = 0; i < length; i++)
            {
                if (slotList.IsSelected(i))
                {
                    list.Add(sourceItemList[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// Same walk as GetSelectedSourceItemList, but it collects each selected source's Id
        /// instead of the item.
        /// </summary>
        private List<string> GetSelectedSourceItemIdList()
        {
            var list = new List<string>();

            var length = slotList.Length;
            for (var i = 0; i < length; i++)
            {
                if (slotList.IsSelected(i))
                {
                    list.Add(sourceItemList[i].Id);
                }
            }

            return list;
        }

        public void OnClickItemEnhanceButton()
        {
        }

        /// <summary>
        /// Toggles the clicked slot, whose count is capped by MaxSelectableNum, and then refreshes
        /// the help text with the new selected count.
        /// </summary>
        public void OnClickEnhanceItemSlot(int buttonId)
        {
            if (slotList == null) return;

            slotList.Toggle(buttonId);

            if (helpText != null) helpText.text = GameDataString.GetItemEhnaceDialogHelpText(slotList.GetSelectedSlotNum(), _neededSourceItemNumber);

            // The button is enabled only on an exact match: with 3 required, 2 selected leaves it
            // off and 3 turns it on.
            if (enhanceButton != null) enhanceButton.isEnabled = _neededSourceItemNumber == slotList.GetSelectedSlotNum();
        }
    }
}

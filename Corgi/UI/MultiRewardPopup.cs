/*
 * Shows a scrollable grid of rewards from a batch mail claim. Awake hides the template slot group,
 * which is later cloned. SetItemList starts a coroutine that keeps the grid hidden until
 * OnOpenComplete sets the open flag; Close clears it again. The coroutine then clears and hides
 * every pooled group and counts the slots needed (items plus gem and gold when positive). It
 * activates enough groups, cloning the template as needed and keeping the clones for reuse. Slots
 * are filled with gem, gold, skill/equip items, then other drops, before the scroll view and grid
 * are repositioned.
 */
using UnityEngine;
using System;
using Corgi.GameLogic;
using Corgi.UI.SocialPopupElement;
using System.Collections.Generic;
using System.Collections;

namespace Corgi.UI
{
    public class MultiRewardPopup : DialogBase
    {
        [SerializeField]
        private UIScrollView m_scrollView;

        [SerializeField]
        private UIGrid m_grid;

        [SerializeField]
        private SlotGroup m_baseSlot;

        /// <summary>
        /// Slots per group used only to count how many groups to show; filling uses the groups'
        /// actual slots and stops when they run out.
        /// </summary>
        private const int GLOUP_SLOT_COUNT = 5;

        List<IInventoryItem> m_itemList = new List<IInventoryItem>();
        List<SlotGroup> m_slotGroupList = new List<SlotGroup>();

        /// <summary>
        /// Set by OnOpenComplete and cleared by Close; the fill coroutine polls it.
        /// </summary>
        private bool m_isOpenCompleted = false;

        protected override void Awake()
        {
            Reset();
            base.Awake();

            // The template stays hidden; only its clones are shown.
            m_baseSlot.gameObject.SetActive(false);
        }

        private SlotGroup OnCreateGroupSlot()
        {
            // The clone is parented under the grid with its local position and scale reset, so the
            // grid's layout decides where it sits.
            GameObject go = (GameObject)GameObject.Instantiate(m_baseSlot.gameObject);
            go.transform.parent = m_grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);

            SlotGroup slotGroup = go.GetComponent<SlotGroup>();
            InventorySlot[] slots = slotGroup.InventorySlots;
            foreach (InventorySlot slot in slots)
            {
                slot.SetOwner(base.gameObject);
                slot.Clear();
            }
            // New groups start hidden; the fill coroutine activates only the ones it needs.
            slotGroup.gameObject.SetActive(false);

            return slotGroup;
        }

        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();
            m_isOpenCompleted = true;
        }

        public override void Close()
        {
            base.Close();
            m_isOpenCompleted = false;
        }

        /// <summary>
        /// Clears and hides every pooled group, so groups beyond the current count stay hidden.
        /// </summary>
        private void Reset()
        {
            for (int i = 0; i < m_slotGroupList.Count; ++i)
            {
                InventorySlot[] slots = m_slotGroupList[i].InventorySlots;
                foreach (InventorySlot slot in slots)
                {
                    slot.SetOwner(base.gameObject);
                    slot.Clear();
                }
                m_slotGroupList[i].gameObject.SetActive(false);
            }
        }

        private IEnumerator OnCrtOnSetItemList(ItemChanges itemChanges, ResourceResult resourceResult)
        {
            // Hides stale slots from a previous claim while the open is still in progress.
            m_grid.gameObject.SetActive(false);
            while (!m_isOpenCompleted)
            {
                yield return 0;
            }
            m_grid.gameObject.SetActive(true);

            Reset();

            List<IInventoryItem> skillEquipItemList = new List<IInventoryItem>();
            List<DropItem> etcItemList = new List<DropItem>();
            List<InventorySlot> slotList = new List<InventorySlot>();

            int index = 0;

            // If the merge fails, no slot is filled, but the scroll reset, reposition and sound
            // below still run.
            if (CorgiLogicHelper.GetMergedItemChangeList(itemChanges, ref skillEquipItemList, ref etcItemList))
            {
                int GemDelta = 0;
                int GoldDelta = 0;

                if (resourceResult != null)
                {
                    GemDelta = resourceResult.GemDelta;
                    GoldDelta = resourceResult.GoldDelta;
                }

                int TOTAL = skillEquipItemList.Count + etcItemList.Count;
                if (GemDelta > 0)
                {
                    TOTAL++;
                }
                if (GoldDelta > 0)
                {
                    TOTAL++;
                }

                // With nothing to show, the coroutine ends before the reposition and the sound.
                if (TOTAL == 0)
                {
                    yield break;
                }

                int nGrop = 1;

                if (TOTAL > GLOUP_SLOT_COUNT)
                {
                    // Ceiling division by 5: TOTAL 6 gives (5/5)+1 = 2 groups, TOTAL 10 gives 2,
                    // and TOTAL 11 gives 3.
                    nGrop = ((TOTAL - 1) / GLOUP_SLOT_COUNT) + 1;
                }

                for (int i = 0; i < nGrop; i++)
                {
                    SlotGroup slotGroup = null;
                    // Groups are reused by index. A new clone is made only when the pool has
                    // exactly i entries, so the pool grows one group at a time.
                    if (m_slotGroupList.Count == i)
                    {
                        slotGroup = OnCreateGroupSlot();
                        m_slotGroupList.Add(slotGroup);
                    }
                    else
                    {
                        slotGroup = m_slotGroupList[i];
                    }
                    slotGroup.gameObject.SetActive(true);

                    foreach (InventorySlot slot in slotGroup.InventorySlots)
                    {
                        slotList.Add(slot);
                    }
                }

                // Gem and gold take the first slots, then skill/equip items, then other drops, all
                // in list order.
                if (GemDelta > 0)
                {
                    slotList[index].SetIcon("icon_gem");
                    slotList[index].Stack = GemDelta;
                    index++;
                }
                if (GoldDelta > 0)
                {
                    slotList[index].SetIcon("icon_gold");
                    slotList[index].Stack = GoldDelta;
                    index++;
                }

                foreach (IInventoryItem skillEquipItem in skillEquipItemList)
                {
                    // A null entry is skipped without using up a slot.
                    if (skillEquipItem == null)
                    {
                        continue;
                    }
                    // Stops when every active slot is filled.
                    if (index >= slotList.Count)
                    {
                        break;
                    }
                    slotList[index].SetItem(skillEquipItem);
                    index++;
                }

                foreach (DropItem etcItem in etcItemList)
                {
                    if (index >= slotList.Count)
                    {
                        break;
                    }
                    slotList[index].SetItem(etcItem);
                    index++;
                }
            }

            // Runs after the groups are activated, so the layout accounts for the new group count.
            m_scrollView.ResetPosition();
            m_grid.Reposition();

            SoundHelper.PlayUISound("sound_ui_gacha_result");
        }

        public void SetItemList(ItemChanges itemChanges, ResourceResult resourceResult)
        {
            StartCoroutine(OnCrtOnSetItemList(itemChanges, resourceResult));
        }

        public delegate void OnInitilizeSlotCallback(GameObject go);

        public OnInitilizeSlotCallback onInitilizeSlot;
    }
}

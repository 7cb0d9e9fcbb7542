/*
 * Gathers the InventorySlot children of one row or column so a wrap-content scroller can move and
 * renumber them as a unit; Index is the group's logical position in the full list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public sealed class SlotGroup : MonoBehaviour
    {
        private int _index;
        private int _count;
        private List<int> _slotIndexList = new List<int>();
        private List<InventorySlot> _slotList = new List<InventorySlot>();

        public InventorySlot[] InventorySlots
        {
            get
            {
                // ToArray returns a new array on each call.
                return _slotList.ToArray();
            }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public void AddSlotIndex(int slotIndex)
        {
            _slotIndexList.Add(slotIndex);
        }

        public int GetSlotIndex(int listIndex)
        {
            // Positions past the end of the list give -1 instead of throwing.
            if ( _slotIndexList.Count <= listIndex )
            {
                return -1;
            }

            return _slotIndexList[listIndex];
        }


        void Awake()
        {
            // Collected once in Awake; by default GetComponentsInChildren skips inactive children.
            InventorySlot[] slots = GetComponentsInChildren<InventorySlot>();
            for (int i = 0; i < slots.Length; ++i)
            {
                _slotList.Add(slots[i]);
            }
        }
    }
}

/*
 * Shows one fusion result as an item in an InventorySlot with a text label, and keeps the item so
 * that callers can read it back through CachedItem.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	public class FuseResultSlot : MonoBehaviour 
	{
		public InventorySlot slot;
        public UILabel labelDesc;

        private IInventoryItem _cachedItem;
        public IInventoryItem CachedItem { get { return _cachedItem; } }
		
		
		public void Clear()
		{
            _cachedItem = null;

            if (slot != null)
				slot.Clear();
		}

		public void Set( IInventoryItem item )
		{
            _cachedItem = item;

			slot.SetItem( item );
            // The label reads the title and the current stack, such as "title x 3", so the item
            // passed here must be a DustItem.
            var item2 = item as DustItem;
            labelDesc.text = item2.GetTooltipTitle() + " x " + item2.CurStack.ToString();
        }


        // 영물석 연출
        public void Set(SoulStoneItem item)
        {
            _cachedItem = item;

            slot.SetItem(item);
            // An argument whose static type is SoulStoneItem picks this overload, and its label
            // shows only the title with no count.
            var item2 = item as SoulStoneItem;
            labelDesc.text = item2.GetTooltipTitle();
        }
	}
}

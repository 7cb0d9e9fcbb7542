using Corgi.GameLogic;
using Corgi.Protocol;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Pairs a sort dropdown entry's label with the ItemSortType it selects.
    /// </summary>
    public class InventorySortInfo
    {
        public string dropDownName;
        public ItemSortType sortType;

        public InventorySortInfo(string name, ItemSortType type)
        {
            // A null or empty label falls back to the enum name, as in InventoryPopup's copy.
            dropDownName = string.IsNullOrEmpty(name) ? type.ToString() : name;
            sortType = type;
        }
    }
}

/*
 * Inventory slot that, when clicked, passes itself to its owning summon popup, and does nothing
 * without an owner.
 */
using UnityEngine;


namespace Corgi.UI
{
    public class SummonItemSlot : InventorySlot
    {
        public RaidBossSummonPopup owner;

        public override void OnClickSlot(int buttonId)
        {
            if (owner == null)
            {
                return;
            }

            owner.SelectItemSlot(this);
        }
    }
}

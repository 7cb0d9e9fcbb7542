/*
 * Clicking a slot with a dropped item opens the shared item tooltip dialog for that item. The
 * click is ignored when the slot is empty or the tooltip is already open.
 */
using UnityEngine;

using Corgi.GameLogic;

namespace Corgi.UI
{
	public class DropItemSlot : InventorySlot
	{
		public override void OnClickSlot( int buttonId )
		{
            if (InventoryItem != null)
            {
                ItemTooltipDialog dialog = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
                if (dialog != null && !dialog.IsOpen)
                {
                    dialog.Active = true;
                    // Clear runs before SetTooltip so that nothing from a previously shown item is
                    // left in the dialog.
                    dialog.Clear();
                    dialog.SetTooltip(InventoryItem);
                    dialog.Open();
                }
            }

        }

    }
}

/*
 * Shows how many of the dust item with code DustItemCode the player holds against a required
 * count, for example "3/5".
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class DustItemSlot : MonoBehaviour
	{
        public UISprite	                spriteIcon;

		public UILabel labelCount;

        public int DustItemCode;

		public void SetItem( DustItem dustItem, int requireNum )
        {
            int curStack = Singleton<Player>.Instance.GetInventoryItemStack(DustItemCode);

			if( labelCount != null )
			{
                // A shortfall is shown in red with an NGUI color tag, so holding 3 of 5 gives
                // "[ff0000]3[-]/5". A requireNum of 0 or less is never red.
                if (requireNum > 0 && requireNum > curStack)
				    labelCount.text = CorgiString.Format("[ff0000]{0}[-]/{1}", curStack, requireNum);
                else
                    labelCount.text = CorgiString.Format("{0}/{1}", curStack, requireNum);
            }

        }

	}

}

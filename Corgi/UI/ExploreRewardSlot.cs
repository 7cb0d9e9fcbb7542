/*
 * Displays one explore reward: an inventory slot showing the item, plus a decoration object that
 * is visible only while a reward is set.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class ExploreRewardSlot : MonoBehaviour
    {
        /// <summary>
        /// 인벤토리 슬롯
        /// </summary>
        public InventorySlot itemSlot;

        public GameObject decoRewardGet;

        private void Awake()
        {
            if (decoRewardGet != null)
            {
                decoRewardGet.SetActive(false);
            }
        }


        /// <summary>
        /// Returns the slot to its empty look; Unity also calls a method with this name in the
        /// editor when the component is reset.
        /// </summary>
        public void Reset()
        {
            if (decoRewardGet != null)
            {
                decoRewardGet.SetActive(false);
            }

            if (itemSlot != null)
            {
                itemSlot.Clear();
            }
        }


        /// <summary>
        /// Both overloads fill the slot and then show the decoration; they differ only in the item
        /// type passed to SetItem.
        /// </summary>
        public void SetReward(IInventoryItem item)
        {
            if (itemSlot != null)
            {
                itemSlot.SetItem(item);
            }

            if (decoRewardGet != null)
            {
                decoRewardGet.SetActive(true);
            }
        }

        public void SetReward(DropItem item)
        {
            if (itemSlot != null)
            {
                itemSlot.SetItem(item);
            }

            if (decoRewardGet != null)
            {
                decoRewardGet.SetActive(true);
            }
        }
    }
}

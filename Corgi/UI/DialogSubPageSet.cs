/*
 * Fills a dialog sub-page with a message and either one item slot or a grid of slots, and resizes
 * its backgrounds to fit the message. Awake gathers the grid slots, clears the event tag and hides
 * the page. SetActive shows the page again by restoring widget alpha and enabling the slot
 * objects. Start logs an error when both the single slot and grid slots are present.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class DialogSubPageSet : MonoBehaviour
    {
        public Dialog owner;
        #region for subType == DialogSubType.SUB_MESSAGE_ANDONLY_ITEM
        public UISprite mainBG;
        public UISprite innerBG;
        public UILabel labeMessageText;
        public InventorySlot inventorySlot = null;
        #endregion for subType == DialogSubType.SUB_MESSAGE_ANDONLY_ITEM
        #region for subType == DialogSubType.SUB_MESSAGE_AND_ITEM_MAIL_RECEIVED
        public List<InventorySlot> inventorySlotList = new List<InventorySlot>();
        public UISprite eventTag;
        public Transform rootGrid;
        #endregion for subType == DialogSubType.SUB_MESSAGE_AND_ITEM_MAIL_RECEIVED

        public DialogSubType subType;

        int defaultMessageTextLabelHeight = 0;
        int defaultInnerBGHeight = 0;
        int defaultmainBGHeight = 0;

        void Awake()
        {
            if (rootGrid != null)
            {
                // Slots are listed in child order, so item i in SetItemList goes to the i-th child
                // of rootGrid.
                for (int i = 0; i < rootGrid.childCount; i++)
                {
                    inventorySlotList.Add(rootGrid.GetChild(i).GetComponent<InventorySlot>());
                }
            }

            SetEventTag(CorgiConst.NULL_SPRITE);
            SetActive(false);
        }

        void Start()
        {
            if (inventorySlot != null && inventorySlotList.Count > 0)
            {
                Debug.LogError("inventorySlot != null && inventorySlotList.Count > 0");
            }
        }

        public virtual void SetActive(bool isActive)
        {
            if (mainBG != null)
            {
                mainBG.alpha = isActive ? 1 : 0;
            }
            if (innerBG != null)
            {
                innerBG.alpha = isActive ? 1 : 0;
            }
            if (labeMessageText != null)
            {
                labeMessageText.alpha = isActive ? 1 : 0;
            }
            if (inventorySlot != null)
            {
                inventorySlot.gameObject.SetActive(isActive);
            }
            if (rootGrid != null)
            {
                rootGrid.gameObject.SetActive(isActive);
            }
        }

        public void SetMessage(string _message)
        {
            CheckDefaultWidgetHeight();

            int _extraHeight = 0;
            if (labeMessageText != null)
            {
                labeMessageText.text = _message;
                // The backgrounds grow by however much the label is taller than its recorded
                // default. A label of 100 against a default of 40 adds 60, so an inner background
                // of 200 becomes 260. A shorter label adds 0, which restores the default sizes.
                _extraHeight = System.Math.Max(labeMessageText.height - defaultMessageTextLabelHeight, 0);
            }
            // A recorded default height of 0 skips the resize for that background.
            if (innerBG != null && defaultInnerBGHeight > 0)
            {
                innerBG.height = defaultInnerBGHeight + _extraHeight;
            }
            if (mainBG != null && defaultmainBGHeight > 0)
            {
                mainBG.height = defaultmainBGHeight + _extraHeight;
            }
        }

        void CheckDefaultWidgetHeight()
        {
            // A height of 0 means not yet recorded, so each default is captured once, on the first
            // SetMessage, before the new text is assigned.
            if (defaultMessageTextLabelHeight == 0 && labeMessageText != null)
            {
                defaultMessageTextLabelHeight = labeMessageText.height;
            }
            if (defaultInnerBGHeight == 0 && innerBG != null)
            {
                defaultInnerBGHeight = innerBG.height;
            }
            if (defaultmainBGHeight == 0 && mainBG != null)
            {
                defaultmainBGHeight = mainBG.height;
            }
        }

        public void SetItem(IInventoryItem item)
        {
            if (inventorySlot != null)
            {
                inventorySlot.SetItem(item);
            }
        }

        public void SetItemList(List<IInventoryItem> itemList)
        {
            // More items than slots aborts without touching the slots. Otherwise every slot is
            // cleared first, so with 3 items and 5 slots, slots 3 and 4 end up empty.
            if (itemList.Count > inventorySlotList.Count)
            {
                Debug.LogError("itemList.Count > inventorySlotList.Count");
                return;
            }
            foreach (var item in inventorySlotList)
            {
                item.Clear();
            }
            int index = 0;
            foreach (var item in itemList)
            {
                inventorySlotList[index].SetItem(item);
                index++;
            }
        }

        public void SetEventTag(string tagName)
        {
            if (eventTag != null)
            {
                eventTag.spriteName = tagName;
                // Resizes the sprite to the new sprite's native pixel size.
                eventTag.MakePixelPerfect();
            }
        }
    }
}

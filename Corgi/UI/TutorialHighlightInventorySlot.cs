/*
 * Highlights an inventory slot. On top of TutorialHighlight's parameters it requires param2 as an
 * integer item code, and Execute and Rollback hand the command to the manager's inventory-slot
 * variants instead of the plain highlight ones.
 */
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// 특정 인벤토리 슬롯을 하이라이트 시킴. ex) Highlight_InventorySlot_SlotItemCode_ObjectTag
    /// </summary>
    public class TutorialHighlightInventorySlot : TutorialHighlight
    {
        private int _slotItemCode = -1;

        public TutorialHighlightInventorySlot()
        {
        }

        /// <summary>
        /// 대상 슬롯의 아이템 코드
        /// </summary>
        public int SlotItemCode
        {
            get { return _slotItemCode; }
        }

        public override bool Load(long code)
        {
            bool spec = base.Load(code);
            if (!spec)
            {
                return false;
            }

            // TutorialHighlight.Load does not read param2, so it is free for the item code; an
            // empty value fails Load.
            if (!string.IsNullOrEmpty(_spec.param2))
            {
                // Any parse exception becomes a false Load. For example, "20031" loads 20031,
                // while "abc" or a value past the int range returns false.
                try
                {
                    _slotItemCode = int.Parse(_spec.param2);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public override void Execute(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (manager != null)
            {
                manager.ExecuteHighlightInventorySlot(this);
            }
        }

        public override void Rollback(TutorialPopupType popupType)
        {
            TutorialPopupManager manager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(popupType);
            if (manager != null)
            {
                manager.RollbackHighlightInventorySlot(this);
            }
        }
    }
}

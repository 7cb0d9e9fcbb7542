/*
 * Index-based calls go to the slot at that index after a bounds check. The SetSlot methods fill
 * InventorySlot entries with items, skill books or relics, and clear the slot when given null.
 * Selection is changed either directly through SetSelection or through Select and Toggle, which
 * apply the cap in _maxSelectableNum and count the current selection with GetSelectedSlotNum.
 * Enabled state is set per slot from a Skill by SetSlotEnable, or for every slot at once through
 * IsEnabled, which stores _isEnabled and then runs SetEnabled.
 */
using System;
using UnityEngine;


using Corgi.GameLogic;
using Corgi.Spec;


namespace Corgi.UI
{
	/// <summary>
	/// Manages selection and enabled state for a fixed array of slots. Slots must be assigned
	/// before any member that reads it.
	/// </summary>
	public class SlotList : MonoBehaviour
    {
		#region Parameters
        /// <summary>
        /// Entries may be null, and every member skips them. The SetSlot fill methods also leave
        /// entries alone when they are not an InventorySlot.
        /// </summary>
        public BaseSlot[]      Slots;

        protected bool      _isEnabled = false;
        /// <summary>
        /// The default of 1 gives single selection until a caller changes it.
        /// </summary>
        protected int       _maxSelectableNum = 1;

        /// <summary>
        /// Setting this pushes the value to every slot at once.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                // SetEnabled runs on every assignment, even when the value is unchanged, so Slots
                // must already be assigned.
                SetEnabled();
            }
        }

        /// <summary>
        /// A value of 1 means single selection, replacing the previous one. A negative value means
        /// no limit, any other value caps the count, and 0 blocks selecting entirely.
        /// </summary>
        public int MaxSelectableNum
        {
            get { return _maxSelectableNum; }
            // Any int is accepted as is, and Select reads the value at call time.
            set { _maxSelectableNum = value; }
        }

        public int Length
        {
            // This is the array's capacity, null entries included, not the number of filled slots.
            get { return Slots.Length; }
        }

        #endregion

        public void Clear()
        {
            // Each non-null slot resets itself through its own Clear. The array keeps its size and
            // its entries.
            for ( int i = 0; i < Slots.Length; ++i )
            {
                if ( Slots[i] != null )
                {
                    Slots[i].Clear();
                }
            }
        }

		public BaseSlot GetSlot(int slotIndex)
		{
			// An index outside the array returns null, the same as a null entry, so callers cannot
			// tell the two cases apart.
			if ( slotIndex >= 0 && slotIndex < Slots.Length )
			{
				return Slots[slotIndex];
			}
			return null;
		}

        public InventorySlot GetInventorySlot(int slotIndex)
        {
            if ( slotIndex >= 0 && slotIndex < Slots.Length )
            {
                // The cast also returns null when the slot has another type.
                return Slots[slotIndex] as InventorySlot;
            }
            return null;
        }

		public bool IsSelected(int slotIndex)
		{
            // The checks short-circuit left to right, so the array is read only after the index is
            // known to be in range.
            return slotIndex >= 0 && slotIndex < Slots.Length && Slots[slotIndex] != null && Slots[slotIndex].IsSelected == true;
        }

        public void SetSelection( int slotIndex, bool isSelected )
        {
            if ( slotIndex >= 0 && slotIndex < Slots.Length && Slots[slotIndex] != null )
            {
                // This writes the flag directly, without the icon-name check or selection cap that
                // Select applies.
                Slots[slotIndex].IsSelected = isSelected;
            }
        }

        public void SetSlotItem( int index, IInventoryItem item )
        {
            if( index < 0 || index >= Slots.Length ) 
            {
                return;
            }
            if( Slots[index] != null ) {
                InventorySlot inventorySlot = Slots[index] as InventorySlot;
                if( inventorySlot != null ) {
                    // A null item clears the slot. Slots that are not an InventorySlot are left
                    // untouched.
                    if ( item != null ) 
                    {
                        inventorySlot.SetItem( item );
                    } 
                    else 
                    {
                        inventorySlot.Clear();
                    }
                }
            }
        }

        public void SetSlotSkillBook( int index, SkillBook skillBook )
        {
            // A character level of 0 is passed on.
            SetSlotSkillBook(index, skillBook, 0);
        }

        public void SetSlotRelic(int index, RelicItem relicItem, int useCount)
        {
            if (index < 0 || index >= Slots.Length)
            {
                return;
            }
            if (Slots[index] != null)
            {
                InventorySlot inventorySlot = Slots[index] as InventorySlot;
                if (inventorySlot != null)
                {
                    if (relicItem != null)
                    {
                        // useCount goes to the slot unchanged.
                        inventorySlot.SetItem(relicItem, useCount);
                    }
                    else
                    {
                        inventorySlot.Clear();
                    }
                }
            }
        }

        public void SetSlotSkillBook(int index, SkillBook skillBook, int charLevel)
        {
            if (index < 0 || index >= Slots.Length)
            {
                return;
            }
            if (Slots[index] != null)
            {
                InventorySlot inventorySlot = Slots[index] as InventorySlot;
                if (inventorySlot != null)
                {
                    if (skillBook != null)
                    {
                        // charLevel is forwarded to InventorySlot.SetItem as is.
                        inventorySlot.SetItem(skillBook, charLevel);
                    }
                    else
                    {
                        inventorySlot.Clear();
                    }
                }
            }
        }

        public void SetSlotIcon( int index, string IconName, int curCoolTime )
        {
            if( index < 0 || index >= Slots.Length )
            {
                return;
            }
            if ( Slots[index] != null )
            {
                Slots[index].SetIcon( IconName );
                // The icon is set first and the cool time after. Neither value is checked here.
                Slots[index].SetCoolTime(curCoolTime);
            }
        }
        
        public void DeselectAll()
        {
            // Going through SetSelection skips null entries and bypasses the cap and the icon-name
            // rule.
            for ( int i = 0; i < Slots.Length; ++i )
            {
                SetSelection( i, false );
            }
        }

        public void Select(int slotIndex, bool isSelect)
        {
            if (slotIndex >= Slots.Length)
            {
                return;
            }

            // Only slots with an icon name can change selection. Deselecting ignores the cap,
            // while selecting past it returns silently.
            if (Slots[slotIndex] != null && Slots[slotIndex].IconName != null)
            {
                if (isSelect)
                {
                    // Example: with a cap of 3 and three slots selected, selecting a fourth
                    // returns at the count check. With a cap of -1 the check is skipped, because
                    // -1 is not >= 0. At the cap, reselecting an already selected slot also
                    // returns, since that slot is already counted.
                    if (_maxSelectableNum == 1)
                    {
                        DeselectAll();
                    }
                    else if (_maxSelectableNum >= 0 && GetSelectedSlotNum() >= _maxSelectableNum)
                    {
                        return;
                    }
                }

                // With a cap of 1, DeselectAll has already run, so the target ends up as the only
                // selected slot.
                Slots[slotIndex].IsSelected = isSelect;
            }
        }

        public void Toggle(int slotIndex)
        {
            if (slotIndex >= Slots.Length)
            {
                return;
            }

            if (Slots[slotIndex] != null)
            {
                // Goes through Select so the selection cap still applies.
                Select(slotIndex, !Slots[slotIndex].IsSelected);
            }
        }

        /// <summary>
        /// 현재 선택된 슬롯 개수 푼다.
        /// </summary>
        /// <returns></returns>
        public int GetSelectedSlotNum()
        {
            // Null entries are skipped, so the result is between 0 and Slots.Length.
            int tempNum = 0;
            foreach ( BaseSlot slot in Slots )
            {
                if ( slot != null && slot.IsSelected == true )
                {
                    tempNum++;
                }
            }

            return tempNum;
        }

        /// <summary>
        /// A null skill disables the slot and a blank skill enables it. Any other slot is enabled
        /// when its skill can act, lacks power, or is passive.
        /// </summary>
        public void SetSlotEnable( int slotIndex, Skill skill )
        {
            if ( slotIndex >= Slots.Length )
            {
                return;
            }

            // Only the upper bound is checked before this read.
            BaseSlot slot = Slots[slotIndex];
            
            if ( slot != null )
            {
                if ( skill == null )
                {
                    // A null skill gives a disabled slot with both disable flags false.
                    slot.IsEnabled = false;
                    slot.SetDisableType( false, false );
                }
                else if ( skill is SkillBlank )
                {
                    slot.IsEnabled = true;
                    // A blank skill gives an enabled slot whose first disable flag is true and
                    // second is false.
                    slot.SetDisableType(true, false);
                }
                else
                {
                    bool isEnable	= skill.CanAction();
                    bool isActive	= skill.IsLackOfPower();
                    bool isPassive	= skill.ActivateType == ActionActivateType.Passive;
                    bool isCooltime = skill.CurCoolTime > 0;
                    // In a test dungeon, relic skills always count as usable and off cooldown.
                    if ( Singleton<DungeonManager>.Instance.IsTestDungeon && skill.IsRelic )
                    {
                        isEnable = true;
                        isCooltime = false;
                    }

                    // Example: with CanAction false, IsLackOfPower false, a non-passive skill and
                    // CurCoolTime 3, the slot is disabled and gets SetDisableType(false, true).
                    // IsLackOfPower true alone would enable it.
                    slot.IsEnabled = isEnable || isActive || isPassive;
                    slot.SetDisableType( isEnable, isCooltime );
                }
            }
        }
		#region Help Method

		protected void SetEnabled()
        {
            foreach ( BaseSlot slot in Slots )
            {
                if ( slot != null )
                {
                    // Every non-null slot gets the same value, whatever state SetSlotEnable gave
                    // it before.
                    slot.IsEnabled = _isEnabled;
                    // Disabling also hides the scale-up effect on combat skill slots.
                    if ( _isEnabled == false )
                    {
                        CombatSkillSlot combatSkillSlot = slot as CombatSkillSlot;
                        if ( combatSkillSlot != null )
                        {
                            combatSkillSlot.ShowScaleUpEffect( false );
                        }
                    }
                }
            }
        }

        protected void test()
        {
        }

		#endregion
	}
}

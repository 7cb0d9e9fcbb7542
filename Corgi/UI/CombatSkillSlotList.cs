/*
 * Keeps a typed copy of the base SlotList's Slots as CombatSkillSlot and forwards flip, scale,
 * toggle and activation requests to them by index. Indices out of range and null entries are
 * skipped. Start builds the list and turns every slot face down at once, so a slot shows only
 * after ReverseUp. EmphasizeOn turns the other slots down and enlarges one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class CombatSkillSlotList : SlotList
	{
		List<CombatSkillSlot>	_combatSkillSlotList = new List<CombatSkillSlot>();
		
		
		// Use this for initialization
		void Start () 
		{
			Init();
			// A tween time of 0 sets the rotations directly, so every slot starts face down with
			// no animation.
			ReverseDownAll( 0.0f );
		}
		
		void Init()
		{
			foreach( var slot in Slots )
			{
				// A slot that is not a CombatSkillSlot is added as null, which keeps indices
				// aligned with Slots; the null checks below then skip it.
				CombatSkillSlot obj = slot as CombatSkillSlot;
				_combatSkillSlotList.Add( obj );
			}
			
		}
		
		public void SetToggleSlot( int slotIndex, bool isToggle, bool toggleState )
		{
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}
			
			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].SetToggleSlot( isToggle, toggleState );
			}
		}		

		public void HideToggleSlotEffect()
		{
			for( int i = 0 ; i < _combatSkillSlotList.Count ; ++i )
			{
				SetToggleSlot( i, false, false );
			}
		}
 		
		void Test()
		{
		}
		
		public void ReverseUpAll( float tweenTime )
		{
			for( int i = 0 ; i < _combatSkillSlotList.Count ; ++i )
			{
				ReverseUp( i, tweenTime );
			}
		}
		
		public void ReverseUp( int slotIndex, float tweenTime )
		{
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}

			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].ReverseUp( tweenTime );
			}		
		}
		
		public void ReverseDownAll( float tweenTime )
		{
			for( int i = 0 ; i < _combatSkillSlotList.Count ; ++i )
			{
				ReverseDown( i, tweenTime );
			}
		}

		public void SetActiveSlot(int slotIndex, bool isActive)
		{
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}
			
			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].gameObject.SetActive(isActive);
			}
		}

		public void ReverseDown( int slotIndex, float tweenTime )
		{
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}
			
			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].ReverseDown( tweenTime );
			}
		}
		
		
		
		public void EmphasizeOn( int slotIndex, float tweenTime, float empDuration )
		{
			// A zero or negative empDuration cancels the whole emphasis, including turning the
			// other slots down.
			if( empDuration <= 0.0f )
			{
				return;
			}

			for( int i = 0 ; i < _combatSkillSlotList.Count ; ++i )
			{
				if( i != slotIndex )
				{
					ReverseDown( i, tweenTime );
				}
				else
				{
					// empDuration, not tweenTime, is the scale tween time. EmphasizeOn(2, 0.4,
					// 1.0) with four slots turns slots 0, 1 and 3 down over 0.4s and scales slot 2
					// up over 1.0s, and an out-of-range slotIndex turns every slot down.
					ScaleUp( i, empDuration );
				}
			}
		}

		
		public void EmphasizeOff( int slotIndex, float tweenTime )
		{
			// This only scales the slot back down. The other slots stay face down until ReverseUp
			// or ReverseUpAll is called.
			ScaleDown( slotIndex, tweenTime );
		}				
		
		public void EmphasizeOffAll( float tweenTime )
		{
			for( int i = 0 ; i < _combatSkillSlotList.Count ; ++i )
			{
				ScaleDown( i, tweenTime );
			}
		}		
		
		void ScaleUp( int slotIndex, float tweenTime )
		{
			// Accepts 0 through Count-1.
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}
			
			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].ScaleUp( tweenTime );
			}	
		}
		
		void ScaleDown( int slotIndex, float tweenTime )
		{			
			if( slotIndex < 0 || slotIndex >= _combatSkillSlotList.Count )
			{
				return;
			}
			
			if( _combatSkillSlotList[ slotIndex ] != null )
			{
				_combatSkillSlotList[ slotIndex ].ScaleDown( tweenTime );
			}	
		}		
		
		
	}
}

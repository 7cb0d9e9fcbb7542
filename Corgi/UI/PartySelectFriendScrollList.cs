/*
 * Shows a player's friends, filtered by character role, as slots in a recycled NGUI scroll list
 * for party selection. SetFriendList fills a cache once and starts a coroutine that spawns one
 * pooled slot per friend up to maxSlot. Past that limit, UIWrapContent reuses the existing slots
 * and OnWrapContentInitializeItem refills them from the cache by index. The slot of the friend
 * already chosen for the owner's party is disabled. Clear must run before a new list can load,
 * because a non-empty cache makes SetFriendList only reset the scroll position.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Corgi.UI;
using Corgi.GameLogic;

using Corgi.Spec;

#endregion

namespace Corgi.UI
{
	public class PartySelectFriendScrollList : MonoBehaviour
	{
		public delegate void OnInitilizeSlotCallback( GameObject go );
		public NewPartySelectPopup owner;
		public OnInitilizeSlotCallback onInitilizeSlot;
		public UIScrollView scrollview = null;
		UIWrapContent _wrapContent = null;
		public CorgiLayer dialogLayer;

		/// <summary>
		/// Count of AddSlotItem runs so far. It names each slot, sets the wrap range and limits
		/// which cache indexes OnWrapContentInitializeItem will read.
		/// </summary>
		int _addedFriendNum = 0;

		public int maxSlot = 6;
		List<SlotItemSubCharacter> _slotFriendList = new List<SlotItemSubCharacter>();
		List<Partner> _cachedFriendList = new List<Partner>();

		void Awake()
		{
			_wrapContent = GetComponentInChildren<UIWrapContent>();

			if( _wrapContent != null )
			{
				_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
			}
		}

		IEnumerator AddSlotItem( Partner partner )
		{
			// Incremented before the slot limit check, so friends beyond maxSlot still widen the
			// scroll range without getting a slot of their own.
			++_addedFriendNum;

			if( _slotFriendList.Count < maxSlot )
			{
				IResourcesStack resStack = ResourcePool.instance.GetResourcesStack( CorgiConst.SLOTITEM_PARTYCHARACTER, ResourcePool.eLoadType.E_SYNC_LOAD );

				if( resStack == null )
				{
					yield break;
				}

				while( false == resStack.IsDone )
				{
					yield return 0;
				}

				GameObject slotGo = resStack.Alloc() as GameObject;

				slotGo.name = _addedFriendNum.ToString();

				slotGo.transform.parent = _wrapContent.transform;
				slotGo.transform.localPosition = Vector3.zero;
				slotGo.transform.localScale = Vector3.one;
				slotGo.gameObject.SetActive( true );

				SlotItemSubCharacter slotFriend = slotGo.GetComponent<SlotItemSubCharacter>();

				slotFriend.owner = this.owner;
				slotFriend.SetCharacterInfo( partner.Character );
				slotFriend.SetFriendInfo( partner );
				slotFriend.Layer = this.dialogLayer;

				_slotFriendList.Add( slotFriend );

				// With 3 friends added, this sets minIndex to -2 and maxIndex to 0, covering real
				// indexes 0, -1 and -2.
				SetWrapMinMax( _addedFriendNum - 1, 0 );
				_wrapContent.SortAlphabetically();
			}
			else
			{
				SetWrapMinMax( _addedFriendNum - 1, 0 );
				_wrapContent.WrapContent();
			}

			// Called through Invoke by method name, so renaming ScrollviewReposition silently
			// breaks these calls.
			Invoke( "ScrollviewReposition", 0F );
		}

		public void ScrollviewReposition()
		{
			if( scrollview != null )
			{
				scrollview.ResetPosition();
			}
		}

		public void SetFriendList( List<Partner> friendList, int roleIndex )
		{
			// Unity cannot start coroutines on an inactive object, so nothing is cached while the
			// list is hidden.
			if( gameObject.activeInHierarchy == false )
			{
				return;
			}

			// A filled cache means the list was already built; until Clear empties it, only the
			// scroll position is reset.
			if( _cachedFriendList.Count > 0 )
			{
				Invoke( "ScrollviewReposition", 0F );

				return;
			}			

			for( int i = 0; i < friendList.Count; ++i )
			{
				// A roleIndex of -1 accepts every role; otherwise only friends whose role type
				// casts to roleIndex are kept.
				if( (int)friendList[i].Character.CharRoleType != roleIndex &&
					roleIndex != -1 )
				{
					continue;
				}

				_cachedFriendList.Add( friendList[i] );
			}

			// Both calls use the string name, since StopCoroutine by name only stops coroutines
			// that were started by name.
			StopCoroutine( "CrtSetFriendList" );
			StartCoroutine( "CrtSetFriendList" );
		}

		IEnumerator CrtSetFriendList()
		{
			yield return 0;

			for( int i = 0; i < _cachedFriendList.Count; ++i )
			{
				if( _cachedFriendList[i] != null )
				{
					StartCoroutine( AddSlotItem( _cachedFriendList[ i ] ) );
				}
			}

			Invoke( "ScrollviewReposition", 0F );

			UpdateActiveState( owner.GetPartyFriend() );
		}

		public void Clear()
		{
			// Resetting the counter restarts slot names and the wrap range from zero for the next
			// list.
			_addedFriendNum = 0;
			_cachedFriendList.Clear();

			foreach( SlotItemSubCharacter slot in _slotFriendList )
			{
				Destroy( slot.gameObject );
			}

			_slotFriendList.Clear();
		}

		/// <summary>
		/// Turns a count-based min into NGUI's negative minIndex. A min of 0 becomes -1, and the
		/// real index -1 is then skipped by the count check in OnWrapContentInitializeItem.
		/// </summary>
		void SetWrapMinMax( int min, int max )
		{
			_wrapContent.maxIndex = max;
			_wrapContent.minIndex = min;
			_wrapContent.minIndex *= -1;

			if( min == 0 )
			{
				_wrapContent.minIndex = -1;
			}
		}

		void OnWrapContentInitializeItem( GameObject go, int wrapIndex, int realIndex )
		{
			SlotItemSubCharacter slotItemSubCharacter = go.GetComponent<SlotItemSubCharacter>();

			// Real indexes run from 0 downward, so the absolute value is the cache index; -2 reads
			// _cachedFriendList[2].
			int length = System.Math.Abs( realIndex );

			if( _addedFriendNum <= length )
			{
				return;
			}

			Partner friend = _cachedFriendList[ length ];

			slotItemSubCharacter.gameObject.SetActive( true );
			slotItemSubCharacter.SetCharacterInfo( friend.Character );
			slotItemSubCharacter.SetFriendInfo( friend );

			Partner party = owner.GetPartyFriend();

			if( party != null &&
				party.CharId == friend.CharId )
			{
				slotItemSubCharacter.DisableSlot();
			}
		}

		public void DisableSlot( Partner friend )
		{
			if( friend == null )
			{
				return;
			}

			// Only the first slot with a matching character id is changed.
			foreach( SlotItemSubCharacter slot in _slotFriendList )
			{
				if( slot.CachedFriend.CharId == friend.CharId )
				{
					slot.DisableSlot();

					break;
				}
			}

		}

		public void ActiveSlot( Partner friend )
		{
			if( friend == null )
			{
				return;
			}

			foreach( SlotItemSubCharacter slot in _slotFriendList )
			{
				if( slot.CachedFriend.CharId == friend.CharId )
				{
					slot.ActiveSlot();
					break;
				}
			}
		}

		public void UpdateActiveState( Partner friend )
		{
			if( friend == null )
			{
				return;
			}

			// A null friend has already returned above, so this loop only disables matching slots
			// and reactivates none.
			foreach( SlotItemSubCharacter slot in _slotFriendList )
			{
				if( friend != null )
				{
					if( slot.CachedFriend.CharId == friend.CharId )
					{
						slot.DisableSlot();
					}
				}
				else
				{
					slot.ActiveSlot();
				}
			}
		}

		void OnDestroy()
		{
			if( _cachedFriendList != null )
			{
				_cachedFriendList.Clear();
				_cachedFriendList = null;
			}
		}
	}
}

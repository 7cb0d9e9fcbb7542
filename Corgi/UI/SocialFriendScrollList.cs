/*
 * Virtualized friend list built on an NGUI UIWrapContent. SetFriendList caches the friends and
 * starts a coroutine that adds them one at a time. Only maxSlot slot objects are ever created, and
 * the wrap content's initialize callback rebinds those slots to friends by index as the view
 * scrolls. _processLoadFriends marks a pending or running load; it is also what lets OnEnable
 * resume a load requested while the object was inactive.
 */
using UnityEngine;
using System;
using System.Collections;
using Corgi.Protocol;
using Corgi.GameLogic;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class SocialFriendScrollList : MonoBehaviour 
	{
		#region Public
		public delegate void OnInitilizeSlotCallback( GameObject go );

		public SocialPopupManager owner;
		public OnInitilizeSlotCallback onInitilizeSlot;
		public UIScrollView scrollview; 
		public SlotItemFriend baseSlot;
		#endregion Public

		#region Private
		private List<SlotItemFriend> _slotFriendList = new List<SlotItemFriend>();

		/// <summary>
		/// Source data for every slot; a wrap index maps to an entry here by the absolute value of
		/// the real index.
		/// </summary>
		private List<Friend> _cachedFriendList 	= new List<Friend>();
		private UIWrapContent _wrapContent;
		/// <summary>
		/// Number of friends added so far, which may be more than the number of slot objects; it
		/// drives the wrap range and the slot names.
		/// </summary>
		private int _addedFriendNum 			= 0;
		private bool _processLoadFriends 		= false;

		//optimize
		public int maxSlot = 6;
		#endregion Private

		#region Properties
		public bool IsProcessLoadFriends
		{
			get
			{
				return _processLoadFriends;
			}
		}
		#endregion Properties

		#region MonoBehaviour
		private void OnDestroy()
		{
			_cachedFriendList.Clear();
		}

		/// <summary>
		/// Resumes a load that SetFriendList flagged while the object was inactive.
		/// </summary>
		void OnEnable()
		{
			if (_processLoadFriends)
				StartCoroutine("CrtSetFriendList");
		}

		void Awake()
		{
			if(baseSlot != null)
				baseSlot.gameObject.SetActive(false);

			_wrapContent = GetComponentInChildren<UIWrapContent>();
			if( _wrapContent != null )
				_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
		}
		#endregion MonoBehaviour
		
		//최초 maxSlot개까지만 물리적으로 만들고 이후로는 스크롤에따른 갱신만하도록.
		private void AddSlotItem(Friend friend)
		{
			// With maxSlot 6, the seventh friend creates no object; it only widens the wrap range
			// to minIndex -6 and lets WrapContent rebind existing slots.
			_addedFriendNum++;
			if(_slotFriendList.Count<maxSlot)
			{
				GameObject go = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
				// Slot names are 1-based counts, and SortAlphabetically orders the slots by these
				// names.
				go.name = _addedFriendNum.ToString();
				go.transform.parent = _wrapContent.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				
				go.SetActive(true);

				SlotItemFriend slotItemFriend  = go.GetComponent<SlotItemFriend>();
				slotItemFriend.socialPopupManager = owner;
				slotItemFriend.owner = this;
				slotItemFriend.SetSlotFriend(friend);

				_slotFriendList.Add(slotItemFriend);

				SetWrapMinMax(_addedFriendNum-1, 0);
				_wrapContent.SortAlphabetically();
			}
			else 
			{
				SetWrapMinMax(_addedFriendNum-1, 0);
				_wrapContent.WrapContent();
			}

			// A zero-delay Invoke runs the reposition on a later frame, after the wrap content has
			// laid out the new slot.
			Invoke("ScrollviewReposition", 0.0f);
		}

		/// <summary>
		/// 친구리스트를 삭제하는것이 아니라 친구추천리스트에 넣어준다.
		/// </summary>
		/// <param name="friendId"></param>
		public void DeleteFriendInfo(string friendId)
		{
			owner.DeleteFriendAcceptList(friendId);
		}

		private void ScrollviewReposition()
		{
			if (scrollview != null)
			{
				scrollview.ResetPosition();
			}
		}

		#region SetFriendList
		public void SetFriendList( List<Friend> friendList )
		{
			if( _processLoadFriends  )
			{
				Debug.Log("Already Processing FriendScrollList");
				return;
			}

			// A list whose count matches the cached one is treated as unchanged and is only
			// repositioned, without rebuilding the slots.
			if(_cachedFriendList.Count == friendList.Count)
			{
				Invoke("ScrollviewReposition", 0.0f);
				return;
			}	

			Clear();
			_cachedFriendList.AddRange( friendList );
			_processLoadFriends = true;

			StopCoroutine("CrtSetFriendList");
			// When the object is inactive the coroutine is not started here; it starts when the
			// object is next enabled.
			if (gameObject.activeInHierarchy) 
				StartCoroutine("CrtSetFriendList");
		}

		IEnumerator CrtSetFriendList()
		{
			// Waits one frame before adding slots, so the wrap content and scroll view are set up
			// first.
			yield return 0;
			foreach( Friend friend in _cachedFriendList )
			{
				if( friend == null )
					continue;
				AddSlotItem( friend );
			}
			
			_processLoadFriends = false;
			if (scrollview != null)
			{
				scrollview.ResetPosition(); //NOTE: 모름;; 이거 없애면 안에 넣은것들이 다없어짐
			}
		}
		#endregion SetFriendList

		public void Clear()
		{
			// Slots whose IsDelete is set are left alive, but every slot, destroyed or not, is
			// dropped from _slotFriendList.
			_processLoadFriends 	= false; 
			_addedFriendNum			= 0;
			_cachedFriendList.Clear();

			foreach(SlotItemFriend slotItemFriend in _slotFriendList)
			{
				//이미 대기친구 리스트로 만든것은 지우지않음 딱 한번만 지워지도록 예외처리
				if (slotItemFriend.IsDelete == true)
				{
					continue;
				}

				Destroy(slotItemFriend.gameObject);
			}
			_slotFriendList.Clear();
		}

		#region WrapContent
		/// <summary>
		/// UIWrapContent counts rows downward with negative indices, so min is negated: with 4
		/// friends, min 3 gives minIndex -3 and maxIndex 0. For a single item, minIndex is forced
		/// to -1 instead of 0.
		/// </summary>
		private void SetWrapMinMax( int min, int max )
		{
			_wrapContent.maxIndex = max;
			_wrapContent.minIndex = min;
			_wrapContent.minIndex *= -1;
			if( min == 0 )
				_wrapContent.minIndex = -1;
		}

		private void OnWrapContentInitializeItem( GameObject go, int wrapIndex, int realIndex  )
		{
			SlotItemFriend slot_go = go.GetComponent<SlotItemFriend>();
			// This indexing throws if wrapIndex is not within _slotFriendList.
			SlotItemFriend cachedSlot = _slotFriendList[wrapIndex];
			int frindListIndex = Math.Abs(realIndex);

			// Real indices past the number of added friends leave the slot unchanged.
			if (_addedFriendNum <= frindListIndex)
				return;	

			Friend friendInfo 	= _cachedFriendList[frindListIndex];
			go.SetActive(true);
			slot_go.socialPopupManager = owner;
			slot_go.SetSlotFriend( friendInfo ); //현재 index에 data를 채워준다.
			// Selection mode and the selected mark come from the owner and the friend data, so
			// they stay correct after a slot is reused for another friend.
			slot_go.IsSelectMode = owner.IsFriendDeleteMode;
			slot_go.IsSeledted		= friendInfo.isSelected;
		}
		#endregion WrapContent

		#region UpdateSlot
		public void UpdateSelectionMode(bool isSelectMode)
		{
			foreach(SlotItemFriend slot in _slotFriendList)
			{
				slot.IsSelectMode = isSelectMode;
			}
		}
	
		/// <summary>
		/// Only a slot currently showing this friend, matched by Id, is updated; if the friend is
		/// scrolled out of view, its isSelected flag applies when a slot is next bound to it.
		/// </summary>
		public void UpdateSlotSelect(Friend friend)
		{
			foreach(SlotItemFriend slot in _slotFriendList)
			{	
				if(slot.CachedFriend.Id == friend.Id)
				{
					slot.IsSeledted 	= friend.isSelected;
					break;
				}
			}
		}
		#endregion UpdateSlot
	}
}

/*
 * Lists another user's friends in a recycled NGUI scroll list. SetFriendList caches the list, and
 * a coroutine then waits for the open animation to complete before adding each friend. At most
 * maxSlot slot objects are ever created. UIWrapContent reuses them, and
 * OnWrapContentInitializeItem fills a recycled slot with the friend at the absolute value of its
 * real index. Slots mark the local player and existing friends. Close always clears the cache and
 * destroys slots not flagged IsDelete, so each reopen rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class FriendOfFriendDialog : DialogBase, ISlotItemFriendContainer
	{
		public delegate void OnInitilizeSlotCallback(GameObject go);
		
		public OnInitilizeSlotCallback onInitilizeSlot = null;
		
		public UILabel			labelFriendCount;
		public UIScrollView		scrollview;
		public SlotItemFriend	baseSlot;
		
		/// <summary>
		/// Number of slot objects actually instantiated; further friends are shown by recycling
		/// these.
		/// </summary>
		public int maxSlot = 6;
		
		private UIWrapContent 	_wrapContent   = null;
		private int 			_addedFriendNum = 0;
		private bool			_processLoadFriends = false;
		/// <summary>
		/// True only after the open animation completes; the loading coroutine waits on it.
		/// </summary>
		private bool			_isOpend = false;

		private List<SlotItemFriend> _slotFriendList = new List<SlotItemFriend> ();
		private List<Friend> 		_cachedFriendList = new List<Friend> ();

		void OnDestroy()
		{
			_cachedFriendList.Clear();
		}
		
		protected override void Awake ()
		{
			base.Awake();
			
			if(baseSlot != null)
			{
				baseSlot.gameObject.SetActive(false);
			}
			
			_wrapContent = GetComponentInChildren<UIWrapContent> ();
			if (_wrapContent != null)
			{
				_wrapContent.onInitializeItem = OnWrapContentInitializeItem;
			}
			
			_useOpenCloseAnimation = false;
			Close();
		}
		
		void AddSlotItem (Friend friend)
		{
			_addedFriendNum ++;
			
			if(_slotFriendList.Count < maxSlot)
			{
				GameObject newObject = (GameObject) Instantiate(baseSlot.gameObject);
				// Names are the running count, so SortAlphabetically orders slots by insertion;
				// with the default of 6 slots the names are single digits.
				newObject.name = _addedFriendNum.ToString();
				newObject.transform.parent = _wrapContent.transform;
				newObject.transform.localPosition = Vector3.zero;
				newObject.transform.localScale = Vector3.one;
				newObject.SetActive(true);
				
				SlotItemFriend newSlot = newObject.GetComponent<SlotItemFriend>();
				newSlot.socialPopupManager = this;
				newSlot.SetSlotFriend(friend);
				
				if(friend.Name == Singleton<Player>.Instance.Nickname)
				{
					newSlot.IsPlayer = true;
				}
				else if(Singleton<FriendManager>.Instance.HasFriend(friend.Name))
				{
					newSlot.IsAlreadyFriend = true;
				}
				
				_slotFriendList.Add(newSlot);
				
				// Widens the wrap range to cover every friend so far; after 8 friends, minIndex is
				// -7 and maxIndex 0.
				SetWrapMinMax(_addedFriendNum - 1, 0);
				_wrapContent.SortAlphabetically();
			}
			else
			{
				SetWrapMinMax(_addedFriendNum - 1, 0);
				_wrapContent.WrapContent();
			}

			Invoke("RepositionTable", 0f);
		}
		
		public void RepositionTable()
		{
			if(scrollview != null)
			{
				scrollview.ResetPosition();
			}
		}
		
		public override void Open()
		{
			_useOpenCloseAnimation = true;
			_isOpend = false;
			base.Open();
		}
		
		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();
			_isOpend = true;
		}
		
		public override void Close()
		{
			base.Close();
			Clear();
		}
		
		/// <summary>
		/// Public forwarder to Unity's SendMessage on this component.
		/// </summary>
		public void SendMessage(string methodName)
		{
			base.SendMessage(methodName);
		}
		
		public void Clear()
		{
			_isOpend = false;
			_processLoadFriends = false;
			_addedFriendNum = 0;
			_cachedFriendList.Clear();
			
			foreach(SlotItemFriend slot in _slotFriendList)
			{
				// Slots flagged IsDelete are skipped here rather than destroyed.
				if(slot.IsDelete == true)
				{
					continue;
				}
				Destroy(slot.gameObject);
			}
			
			_slotFriendList.Clear();
		}
		
		public void SetFriendList(List<Friend> friendList, int maxFriendCount)
		{
			SetFriendCountInfo(friendList.Count, maxFriendCount);
			
			if(_processLoadFriends == true)
			{
				Debug.Log("Already Processing FriendScrollList");
				return;
			}
			
			// An equal count is treated as the same list, and only the scroll position is reset.
			if(_cachedFriendList.Count == friendList.Count)
			{
				RepositionTable();
				return;
			}
			
			// Clear resets _isOpend, so the value is saved and restored; otherwise an already-open
			// dialog would wait in the coroutine until a later open completed.
			bool isOpend = _isOpend;
			Clear();
			_isOpend = isOpend;
			
			_cachedFriendList.AddRange(friendList);
			
			StopCoroutine("CrtSetFriendList");
			// Coroutines cannot start on an inactive object, so an inactive dialog caches the list
			// without loading it.
			if(gameObject.activeInHierarchy == true)
			{
				_processLoadFriends = true;
				StartCoroutine("CrtSetFriendList");
			}
		}
		
		IEnumerator CrtSetFriendList()
		{
			// yield return 0 waits one frame; loading then waits for the open animation to finish.
			yield return 0;
			
			while(_isOpend == false)
			{
				yield return 0;
			}
			
			foreach(Friend friend in _cachedFriendList)
			{
				if(friend != null)
				{
					AddSlotItem(friend);
				}
			}
			
			_processLoadFriends = false;
			
			if(scrollview != null)
			{
				scrollview.ResetPosition();
			}
		}
		
		void SetFriendCountInfo(int friendCount, int maxFriendCount)
		{
			if(labelFriendCount != null)
			{
				labelFriendCount.text = CorgiString.Format("{0}/{1} {2}", friendCount, maxFriendCount, GameDataString.GetLabelString("labelString_scene0_main_57"));
			}
		}

		/// <summary>
		/// Sets UIWrapContent's range to -min through max; with min 0 (one friend), minIndex
		/// becomes -1 instead of 0.
		/// </summary>
		void SetWrapMinMax(int min, int max)
		{
			_wrapContent.maxIndex = max;
			_wrapContent.minIndex = min;
			_wrapContent.minIndex *= -1;
			
			if(min == 0)
			{
				_wrapContent.minIndex = -1;
			}
		}

		void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			SlotItemFriend getSlot = go.GetComponent<SlotItemFriend>();
			SlotItemFriend prevSlot = _slotFriendList[wrapIndex];

			// Real indices run from 0 down to minIndex, so the absolute value is the friend's
			// position; -3 maps to the fourth friend. Indices at or past the added count leave the
			// slot untouched.
			int index = Math.Abs(realIndex);
			if(_addedFriendNum <= index)
			{
				return;
			}

			Friend friend = _cachedFriendList[index];
			getSlot.gameObject.SetActive(true);
			getSlot.socialPopupManager = this;
			getSlot.SetSlotFriend(friend);
				
			if(friend.Name == Singleton<Player>.Instance.Nickname)
			{
				getSlot.IsPlayer = true;
			}
			else if(Singleton<FriendManager>.Instance.HasFriend(friend.Name))
			{
				getSlot.IsAlreadyFriend = true;
			}
		}
	}
}

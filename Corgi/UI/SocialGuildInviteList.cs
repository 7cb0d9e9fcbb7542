/*
 * Virtualized guild invite list using the same UIWrapContent scheme as the friend list.
 * SetGuildInviteList clears the list and starts a coroutine that reads the invites from
 * GuildManager. It caches each invite and adds it, creating at most maxSlot slot objects and
 * widening the wrap range for the rest. When loading finishes, the coroutine repositions the
 * scroll view and asks the owner to reset its tab.
 */
using UnityEngine;
using System;
using System.Collections;
using Corgi.Protocol;
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class SocialGuildInviteList : MonoBehaviour
	{
		#region Publid
		public delegate void OnInitilizeSlotCallback( GameObject go );

		public SocialPopupManager owner;
		public OnInitilizeSlotCallback onInitilizeSlot;
		public UIScrollView scrollview; 
		public SlotItemGuild baseSlot;
		#endregion Publid
		#region Private
		private List<SlotItemGuild> _slotGuildInviteList 		= new List<SlotItemGuild>();
		private List<GuildInviteInfo> _cachedGuildList  = new List<GuildInviteInfo>();
		private UIWrapContent _wrapContent;
		private int _addedGuildInviteNum 						= 0;
		private bool _processLoadGuildInvite 					= false;
		
		//optimize
		public int maxSlot = 6;
		#endregion Private
		#region Properties
		public bool IsProcessLoadGuildInvite
		{
			get
			{
				return _processLoadGuildInvite;
			}
		}
		#endregion Properties
		#region MonoBehaviour
		private void OnDestroy()
		{
			_cachedGuildList.Clear();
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

		#region WrapContent
		/// <summary>
		/// Each guard returns without rebinding, so a missing component, slot or data entry leaves
		/// that slot as it was.
		/// </summary>
		private void OnWrapContentInitializeItem( GameObject go, int wrapIndex, int realIndex  )
		{
			SlotItemGuild slotItemGuild = go.GetComponent<SlotItemGuild>();
			if ( null == slotItemGuild )
			{
				return ;
			}
			
			if (_slotGuildInviteList == null  || _slotGuildInviteList.Count <= wrapIndex)
			{
				return;
			}
			
			SlotItemGuild cachedSlot = _slotGuildInviteList[wrapIndex];
			if ( null == cachedSlot )
			{
				return ;
			}
			
			// Wrap content passes real indices as 0 or negative, so the absolute value is the
			// position in _cachedGuildList.
			int guildListIndex = Math.Abs(realIndex);
			
			if (_addedGuildInviteNum <= guildListIndex)
				return;
			if (_cachedGuildList == null  || _cachedGuildList.Count <= guildListIndex)
			{
				return;
			}
			GuildInviteInfo guildInfo 	= _cachedGuildList[guildListIndex];
			go.SetActive(true);
			slotItemGuild.socialPopupManager = owner;
			slotItemGuild.SetGuildInfo( guildInfo );
		}
		#endregion WrapContent
		#region Clear
		/// <summary>
		/// Unlike the friend list, this destroys every slot object.
		/// </summary>
		public void Clear()
		{
			_processLoadGuildInvite 	= false;
			_addedGuildInviteNum			= 0;
			_cachedGuildList.Clear();
			
			foreach(SlotItemGuild GuildInvite in _slotGuildInviteList)
			{
				Destroy(GuildInvite.gameObject);
			}
			_slotGuildInviteList.Clear();
		}
		#endregion Clear
		#region WrapContent
		/// <summary>
		/// Negates min to match the wrap content's downward indices; for example, min 2 gives
		/// minIndex -2, and min 0 is forced to -1.
		/// </summary>
		private void SetWrapMinMax( int min, int max )
		{
			_wrapContent.maxIndex = max;
			_wrapContent.minIndex = min;
			_wrapContent.minIndex *= -1;
			if( min == 0 )
				_wrapContent.minIndex = -1;
		}
		#endregion WrapContent
		#region AddSlot
		//최초 maxSlot개까지만 물리적으로 만들고 이후로는 스크롤에따른 갱신만하도록.
		private void AddSlotItem(GuildInviteInfo info)
		{
			// Past maxSlot, no object is created; the wrap range grows and WrapContent reuses
			// existing slots.
			_addedGuildInviteNum++;
			if(_slotGuildInviteList.Count<maxSlot)
			{
				GameObject go = GameObject.Instantiate(baseSlot.gameObject) as GameObject;
				go.name = _addedGuildInviteNum.ToString();
				go.transform.parent = _wrapContent.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				
				go.SetActive(true);
				
				SlotItemGuild slotItemGuild  = go.GetComponent<SlotItemGuild>();
				slotItemGuild.socialPopupManager = owner;
				slotItemGuild.SetGuildInfo(info);
				
				_slotGuildInviteList.Add(slotItemGuild);
				SetWrapMinMax(_addedGuildInviteNum-1, 0);
				_wrapContent.SortAlphabetically();
			}
			else 
			{
				SetWrapMinMax(_addedGuildInviteNum-1, 0);
				_wrapContent.WrapContent();
			}
			
			Invoke("ScrollviewReposition", 0.0f);
		}
		#endregion AddSlot
		#region reposition
		private void ScrollviewReposition()
		{
			if (scrollview != null)
			{
				scrollview.ResetPosition();
			}
		}
		#endregion reposition
		#region SetGuildInviteList
		/// <summary>
		/// No list is passed in; the data is read from GuildManager inside the coroutine. Calls
		/// made while a load is running are ignored.
		/// </summary>
		public void SetGuildInviteList()
		{
			if( _processLoadGuildInvite  )
			{
				Debug.Log("Already Processing GuildInviteScrollList");
				return;
			}

			Clear();
			_processLoadGuildInvite = true;
			
			StopCoroutine("CrtSetGuildList");
			// If the object is inactive, no coroutine is started here, and there is no OnEnable
			// restart, so the flag stays set and further calls are ignored until Clear runs.
			if (gameObject.activeInHierarchy) 
				StartCoroutine("CrtSetGuildList");
		}
		
		IEnumerator CrtSetGuildList()
		{
			yield return 0;
			// Entries are cached here, not in SetGuildInviteList, so _cachedGuildList and
			// _addedGuildInviteNum grow together.
			foreach( GuildInviteInfo inviteInfo in Singleton<GuildManager>.Instance.MyGuildInviteListInfo.aInviateInfo )
			{
				_cachedGuildList.Add( inviteInfo );
				AddSlotItem( inviteInfo );
			}
			
			_processLoadGuildInvite = false;
			if (scrollview != null)
			{
				scrollview.ResetPosition(); //NOTE: 모름;; 이거 없애면 안에 넣은것들이 다없어짐
			}

			if (owner != null)
			{
				owner.ResetTab();
			}
		}
		#endregion SetGuildInviteList
	}
}

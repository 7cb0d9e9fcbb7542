/*
 * Runs a social dialog with three tabs: a friend list, incoming requests (split into friend
 * requests and guild invites), and a mailbox. Opening the dialog or pressing a tab either sends a
 * server request through CorgiClient or reloads data already held by FriendManager, GuildManager
 * and Player.Mailbox. Request callbacks call the Load methods, which fill the scroll lists, toggle
 * the empty background and refresh the count labels. currentTabState and _acceptTapIndex are
 * shared by all of these, and they choose which empty text appears. Friend deletion is a mode:
 * slots are selected, the choice is confirmed, a coroutine sends one deny request at a time, and
 * the list is then fetched again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
	public partial class SocialPopupManager : DialogBase, ISlotItemFriendContainer
	{
		public AddFriendPopup	addFriendPopup;
        public UIButton OkButton;
        public UIButton CancelButton;
        public UIButton FriendAddButton;
        public UIButton FriendDeleteButton;
        public UIButton GuildInviteButton;

        public UISprite EmptySprite;
		public UILabel EmptyLabel;

		/// <summary>
		/// Setter only. It shows or hides the label and sprite through alpha, and picks the text
		/// only when turning on. On the request tab, sub-tab 1 gives the guild text, and any other
		/// index, including the initial -1, gives the friend text. currentTabState and
		/// _acceptTapIndex must be set before this is set to true.
		/// </summary>
		public bool ActiveEmptyBG
		{
			set
			{
				if(EmptyLabel != null)
				{
					// Alpha is used instead of SetActive, so the objects stay active and only
					// become invisible.
					EmptyLabel.alpha = value == false ? 0 : 1;
				}

				if(EmptySprite != null)
				{
					EmptySprite.alpha = value == false ? 0 : 1;
				}

				if(value == true)
				{
					string emptyText = string.Empty;
					if(currentTabState == eSocialTabMenu.eSocialTab_FriendList)
					{
						emptyText = GameDataString.GetString("FriendListEmptyText");
					}
					else if(currentTabState == eSocialTabMenu.eSocialTab_FriendAccept)
					{
						if(_acceptTapIndex == 1)
						{
							emptyText = GameDataString.GetString("GuildAcceptEmptyText");
						}
						else
						{
							emptyText = GameDataString.GetString("FriendAcceptEmptyText");
						}
					}
					else if(currentTabState == eSocialTabMenu.eSocialTab_MailBox)
					{
						emptyText = GameDataString.GetString("MailListEmptyText");
					}                    
					if(EmptyLabel != null)
					{
						// The text is wrapped in an NGUI colour tag so it shows in grey.
						EmptyLabel.text = CorgiString.Format("[999999]{0}[-]", emptyText);
					}
				}
			}
		}

        public SocialFriendScrollList friendScrollList;
        public SocialFriendScrollList friendAcceptScrollList;
        public SocialGuildInviteList guildAcceptScrollList;

        public SocialMailScrollList mailScrollList;
        private List<SlotItemMail> mailItemList = new List<SlotItemMail>();

        public MailDetailPopup mailDetailPopup;
        public MultiRewardPopup multiRewardPopup;

        [SerializeField]
        UIPopupList friendSortingTypePopupList;

		/// <summary>
		/// SwitchTab indexes this list by (int)currentTabState, so entries must be ordered by enum
		/// value. GetTabInfo searches by tabType instead.
		/// </summary>
		public List<SocialTabInfo> TabInfoList = new List<SocialTabInfo>();
		/// <summary>
		/// Holds whatever FriendManager.FriendList returned at the last LoadFriendList. The
		/// isSelected flags on these entries drive delete mode.
		/// </summary>
		List<Friend>				cachedFriendList		 = new List<Friend>();
		List<Friend>				cachedFriendAcceptList	 = new List<Friend>();
        GuildInviteInfo[] cachedGuildAcceptList;

		private eSocialTabMenu		currentTabState;
        /// <summary>
        /// A sort type chosen but not yet saved to options. None means nothing is pending, see
        /// CheckAndSaveSocialSortType.
        /// </summary>
        private SocialSortType _previousSocialSortType;

        public UnityEngine.GameObject[] AcceptList = new UnityEngine.GameObject[2];
        public UIToggle[] AcceptToggle = new UIToggle[2];
        /// <summary>
        /// Selected sub-tab of the request tab: 0 is friend requests and 1 is guild invites,
        /// matching the AcceptList and AcceptToggle indices. It is -1 until OnClickAcceptTabs runs.
        /// </summary>
        private int _acceptTapIndex = -1;

		public bool IsFriendDeleteMode
		{
			get { return _isFriendDeleteMode; }
			set
			{
				_isFriendDeleteMode = value;
				if(FriendAddButton != null) { FriendAddButton.gameObject.SetActive(!_isFriendDeleteMode); }
				if(FriendDeleteButton != null) { FriendDeleteButton.gameObject.SetActive(!_isFriendDeleteMode); }
				if(OkButton != null)		  { OkButton.gameObject.SetActive(_isFriendDeleteMode); }
				if(CancelButton != null)	  { CancelButton.gameObject.SetActive(_isFriendDeleteMode); }
			}
		}
		bool _isFriendDeleteMode;
		/// <summary>
		/// Set before each deny request and cleared by OnFriendDeleteCallback. ProcessDeleteFriend
		/// polls it so that only one deny request is in flight at a time.
		/// </summary>
		bool _isWaitDeleteFriend;

		public int MailShowCount
		{
			get
			{
				int mailShowCount = CorgiStaticData.Instance.GetConfig("mailShowCount");
				// A config value of 0 or below falls back to 100, so a config of 50 gives 50 and a
				// config of 0 gives 100.
				return mailShowCount > 0 ? mailShowCount : 100;
			}
		}

		protected override void Awake()
		{
			// The widget type is assigned before base.Awake so the base class sees it.
			CorgiWidgetType = UIWidgetType.SocialDialog;

			base.Awake();

			foreach(SocialTabInfo tabInfo in TabInfoList)
			{
				tabInfo.Awake();
				tabInfo.SetActive(false);
			}

			// Max never matches a real tab, so SwitchTab's early return cannot skip this first
			// switch, and the friend list tab gets activated.
			currentTabState = eSocialTabMenu.eSocialTab_Max;
			SwitchTab(eSocialTabMenu.eSocialTab_FriendList);

			IsFriendDeleteMode = false;

			ActiveEmptyBG = false;

			if(mailDetailPopup != null)  { mailDetailPopup.Close(); }
			if(multiRewardPopup != null) { multiRewardPopup.Close(); }

            if (null != m_uiConfirmRewardAllMailPopup)
            {
                m_uiConfirmRewardAllMailPopup.Close();
            }
        }

		/// <summary>
		/// Fetches data for the tab that was left active. Mail is always requested from offset 0,
		/// up to MailShowCount items.
		/// </summary>
		public override void Open()
		{
			base.Open();
			ActiveEmptyBG = false;
            SetFriendSocialSortingTypeList();

            if (currentTabState == eSocialTabMenu.eSocialTab_MailBox)
			{
				// 입장 했을 때 에는 무조건 다 달라고 해야 한다.
			CorgiClient.Instance.Request(new MailGet(0, MailShowCount, OnMailGetCallback));
			}
			else if(currentTabState == eSocialTabMenu.eSocialTab_FriendList)
			{
				// 친구 목록을 가지고 있지 않다면 새로 요청, 이미 가지고 있다면 새로 요청 할 필요 없음
				if(FriendManager.Instance.NeedFriendGetListRequest)
				{
					// OnFriendGetLiskCallback calls LoadFriendList once the list arrives.
					CorgiClient.Instance.Request(new FriendGetList(OnFriendGetLiskCallback));
				}
				else
				{
					LoadFriendList();
				}
			}
			else if(currentTabState == eSocialTabMenu.eSocialTab_FriendAccept)
			{
				// Friend requests and guild invites are two independent requests, and each
				// callback loads only its own list.
				CorgiClient.Instance.Request(new FriendGetRequestedList(OnFriendGetRequestedListCallback));
                GuildManager.Instance.RequestGuildInviteList(OnCallbackGuildInviteList);
            }

    
			// Resetting here means the dialog always opens with the add and delete buttons, not OK
			// and Cancel.
			IsFriendDeleteMode = false;

            CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if(characterModelSet != null)
            {
                // Cleared again in Close.
                characterModelSet.IsGNBFullScreenDialogOpen = true;
            }
        }

        public override void Close()
        {
            base.Close();

            // Saves a sort type still pending from the friend tab before the dialog goes away.
            CheckAndSaveSocialSortType();

            NewTagIconManager.Instance.HideNew(NewTagIconType.GNB_Social);
            NewTagIconManager.Instance.HideNew(NewTagIconType.FriendAcceptTab);
            NewTagIconManager.Instance.HideNew(NewTagIconType.GuildLobby);
            NewTagIconManager.Instance.HideNew(NewTagIconType.GuildLobbyInvite);

            if (FriendManager.Instance.RequestedCount >= 0)
            {
                NewTagIconManager.Instance.HideNew(NewTagIconType.GuildAcceptTab);
            }
            if (GuildManager.Instance.MyGuildInviteListInfo.count >= 0)
            {
                NewTagIconManager.Instance.HideNew(NewTagIconType.GuildInvite);
            }

            // Clearing IsInitialized makes the next tab button press request fresh data instead of
            // reusing the cache.
            foreach (SocialTabInfo tabInfo in TabInfoList)
            {
                if (tabInfo != null)
                {
                    tabInfo.IsInitialized = false;
                }
            }

            if (friendScrollList != null)
            {
                friendScrollList.Clear();
            }
            if (friendAcceptScrollList != null)
            {
                friendAcceptScrollList.Clear();
            }
            if (guildAcceptScrollList != null)
            {
                guildAcceptScrollList.Clear();
            }
            if (mailScrollList != null)
            {
                mailScrollList.Clear();
            }

            CharacterModelSet characterModelSet = GamePhaseManager.Instance.GetCharacterModelSet();
            if (characterModelSet != null)
            {
                characterModelSet.IsGNBFullScreenDialogOpen = false;
            }
        }

        /// <summary>
        /// The scroll list is cleared first, so old slots are gone while the request is pending.
        /// OnMailGetCallback refills it.
        /// </summary>
        public void RefreashMail()
		{
			if(mailScrollList != null)
			{
				mailScrollList.Clear();
			}

			CorgiClient.Instance.Request(new MailGet(0, MailShowCount, OnMailGetCallback));
		}

		/// <summary>
		/// Linear search by tabType that skips null entries. It returns the first match, or null if
		/// none matches.
		/// </summary>
		SocialTabInfo GetTabInfo(eSocialTabMenu socialTabMenu)
		{
			foreach(SocialTabInfo tabInfo in TabInfoList)
			{
				if(tabInfo != null && tabInfo.tabType == socialTabMenu)
				{
					return tabInfo;
				}
			}

			return null;
		}
		
		/// <summary>
		/// On failure the current display is left unchanged. The same holds for the other request
		/// callbacks below.
		/// </summary>
		private void OnFriendGetLiskCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				return;
			}

			LoadFriendList();
		}
		
		private void OnFriendGetRequestedListCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				return;
			}

			LoadFriendAcceptList();
		}
		
		private void OnMailGetCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				return;
			}

			LoadMailList();

			// After the list loads, a separate mail check runs, which may raise the new-mail
			// icons.
			RequestMailCheck();

            AuthCheck();
		}

        /// <summary>
        /// The invite button is enabled only when the player has a guild and is its Captain or
        /// Officer.
        /// </summary>
        void AuthCheck()
        {
            if (!GuildManager.Instance.HasGuild)
                GuildInviteButton.isEnabled = false;
            else
            {
                if (GuildManager.Instance.MyAuth == GuildMember.eAuth.Captain || GuildManager.Instance.MyAuth == GuildMember.eAuth.Officer)
                    GuildInviteButton.isEnabled = true;
                else
                    GuildInviteButton.isEnabled = false;
            }
        }

        /// <summary>
        /// Does nothing if the tab is already current. Leaving the friend list saves any pending
        /// sort type. Every tab is then hidden, and only the one at the enum's index is shown.
        /// </summary>
        void SwitchTab(eSocialTabMenu selectTab)
		{
			if(currentTabState == selectTab)
			{
				return;
			}

			currentTabState = selectTab;

			if(currentTabState != eSocialTabMenu.eSocialTab_FriendList)
			{
				CheckAndSaveSocialSortType();
			}

			foreach(SocialTabInfo tabInfo in TabInfoList)
			{
				tabInfo.SetActive(false);	
			}

			TabInfoList[(int)currentTabState].SetActive(true);
		}
		
		/// <summary>
		/// Rebuilds the friend scroll list from FriendManager, sorted by the type selected in the
		/// popup.
		/// </summary>
		private void LoadFriendList()
		{
			cachedFriendList = FriendManager.Instance.FriendList;

			ActiveEmptyBG = false;

            // This must come before the empty check: the setter re-shows FriendDeleteButton, and
            // the empty branch hides it again.
            IsFriendDeleteMode = false;

            if (cachedFriendList.Count == 0)
            {
                ActiveEmptyBG = true;

                if (FriendDeleteButton != null)
                    FriendDeleteButton.gameObject.SetActive(false);

                if (friendSortingTypePopupList != null)
                    friendSortingTypePopupList.gameObject.SetActive(false);
            }
            else
            {
                if (FriendDeleteButton != null)
                    FriendDeleteButton.gameObject.SetActive(true);
                
                if (friendSortingTypePopupList != null)
                    friendSortingTypePopupList.gameObject.SetActive(true);
            }

            SocialSortType sortingType = GetFriendSocialSortingType();

            if (friendScrollList != null)
			{

                // Records the type just applied, so CheckAndSaveSocialSortType can store it when
                // the tab is left or the dialog closes.
                if (_previousSocialSortType != sortingType)
                {
                    _previousSocialSortType = sortingType;
                }

                List<Friend> socialList = SocialSortingManager.Instance.Sort(sortingType, cachedFriendList);

                friendScrollList.Clear();
                friendScrollList.SetFriendList(socialList);
            }

            SetFriendCountInfo();
		}

        /// <summary>
        /// Loads guild invites from GuildManager. The empty background is raised only while the
        /// guild sub-tab of the request tab is visible.
        /// </summary>
        public void LoadGuildAcceptList()
        {
            cachedGuildAcceptList = GuildManager.Instance.MyGuildInviteListInfo.aInviateInfo;

            if (cachedGuildAcceptList == null || cachedGuildAcceptList.Length <= 0)
            {
                if (currentTabState == eSocialTabMenu.eSocialTab_FriendAccept && _acceptTapIndex == 1)
                {
                    ActiveEmptyBG = true;
                }
            }

            if (guildAcceptScrollList != null)
            {
                guildAcceptScrollList.gameObject.SetActive(true);
                guildAcceptScrollList.SetGuildInviteList();
            }

            SetFriendCountInfo();

            guildAcceptScrollList.scrollview.ResetPosition();
        }

        /// <summary>
        /// Loads incoming friend requests. Emptiness is judged by RequestedCount, not by the list's
        /// own count, and only while sub-tab 0 of the request tab is visible.
        /// </summary>
        private void LoadFriendAcceptList()
		{
			cachedFriendAcceptList = FriendManager.Instance.RequestedList;

            if(FriendManager.Instance.RequestedCount == 0 && currentTabState == eSocialTabMenu.eSocialTab_FriendAccept && _acceptTapIndex == 0)
            {
                ActiveEmptyBG = true;
            }

            if (friendAcceptScrollList != null)
			{
                friendAcceptScrollList.gameObject.SetActive(true);
                friendAcceptScrollList.SetFriendList(cachedFriendAcceptList);
			}


			SetFriendCountInfo();
        }

        /// <summary>
        /// Removes only the first request whose Id matches, then redraws the list and the counts.
        /// If the cached list is already empty, it only raises the empty background.
        /// </summary>
        public void DeleteFriendAcceptList(string friendId)
		{
			if(cachedFriendAcceptList.Count == 0)
			{
				ActiveEmptyBG = true;

				return;
			}

			for(int i = 0 ; i < cachedFriendAcceptList.Count; ++i)
			{
				if(cachedFriendAcceptList[i].Id == friendId)
				{
					cachedFriendAcceptList.Remove(cachedFriendAcceptList[i]);
					break;
				}
			}

			if(friendAcceptScrollList != null)
			{
				friendAcceptScrollList.SetFriendList(cachedFriendAcceptList);
			}

			SetFriendCountInfo();
		}

		/// <summary>
		/// Acts only when the sort popup has items. Delete mode is left first, so selection flags
		/// are cleared before the list is rebuilt in the new order.
		/// </summary>
		public void ApplyFriendSocialSortingType()
		{
			if(friendSortingTypePopupList != null && friendSortingTypePopupList.items != null && friendSortingTypePopupList.items.Count > 0)
			{
				if(IsFriendDeleteMode == true)
				{
					QuitFromDeletingFriendMode();
				}

				// 정렬 순서대로 리스트 갱신
				LoadFriendList();
			}
		}

        /// <summary>
        /// Writes the pending type to options only if it differs from the stored one and is not
        /// None, then clears it. For example, pending X with stored Y stores X, and a second call
        /// does nothing.
        /// </summary>
        private void CheckAndSaveSocialSortType()
        {
            if (_previousSocialSortType != OptionManager.Instance.FriendSortType && _previousSocialSortType != SocialSortType.None)
            {
                OptionManager.Instance.FriendSortType = _previousSocialSortType;
            }

            _previousSocialSortType = SocialSortType.None;
        }

		/// <summary>
		/// Every tab except mail shows "friends / max" in its first label, for example "12 / 30".
		/// Tabs with more than one label also get localized request and guild invite counts, so
		/// those tabs need at least three labels.
		/// </summary>
		private void SetFriendCountInfo()
		{
			int friendCount			= FriendManager.Instance.FriendCount;
			int friendMaxCount		= FriendManager.Instance.FriendMaxCount;
			int friendRequestCount  = FriendManager.Instance.RequestedCount;
			int guildInviteCount	= GuildManager.Instance.MyGuildInviteListInfo.count;

            foreach (SocialTabInfo tabInfo in TabInfoList)
            {
                if (tabInfo.tabType == eSocialTabMenu.eSocialTab_MailBox)
                    continue;

                tabInfo.labelList[0].text = CorgiString.Format("{0} / {1}", friendCount, friendMaxCount);

                if (tabInfo.labelList.Count > 1)
                {
                    string acceptTabText = CorgiString.Format(GameDataString.GetLabelString("labelString_scene0_main_245"), friendRequestCount);
                    tabInfo.labelList[1].text = acceptTabText;

                    string guildTabText = CorgiString.Format(GameDataString.GetLabelString("labelString_scene0_main_246"), guildInviteCount);
                    tabInfo.labelList[2].text = guildTabText;
                }

            }
		}

		/// <summary>
		/// Empty state comes from the player's mailbox count, and the scroll list is filled from
		/// the same mailbox.
		/// </summary>
		public void LoadMailList()
		{
            ActiveEmptyBG = false;

			if(Player.Instance.Mailbox.MailList.Count == 0)
			{
				ActiveEmptyBG = true;
			}

			Mailbox mailbox = Player.Instance.Mailbox;

			if(mailScrollList != null)
			{
				mailScrollList.SetMailList(mailbox.MailList);
			}
		}

		public void RequestMailCheck()
		{
			// Both calls use the string form because Unity can stop a coroutine by name only if it
			// was started by name. Restarting cancels any check still waiting.
			StopCoroutine("CoRequestMailCheck");
			StartCoroutine("CoRequestMailCheck");
		}
		
		IEnumerator CoRequestMailCheck()
		{
			// Checks once per frame until the client can accept a new request.
			while(CorgiClient.Instance.IsRequestReady() == false)
			{
				yield return null;
			}

			CorgiClient.Instance.Request(new MailCheck(OnRequestMailCheckCallback));
		}
		
		private void OnRequestMailCheckCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				return;
			}

			// Icons are only shown here. Hiding them is left to Close.
			if(Player.Instance.NewMail == true)
			{
				NewTagIconManager.Instance.ShowNew(NewTagIconType.GNB_Social);
				NewTagIconManager.Instance.ShowNew(NewTagIconType.GuildLobbyInvite);
			}
		}

		/// <summary>
		/// Requests from the server only when the tab is uninitialized and FriendManager reports a
		/// request is needed. Otherwise it rebuilds from cached data.
		/// </summary>
		public void OnFriendListTabButton()
		{
            if (currentTabState == eSocialTabMenu.eSocialTab_FriendList)
            {
                return;
            }

            ActiveEmptyBG = false;

            SwitchTab(eSocialTabMenu.eSocialTab_FriendList);

			SocialTabInfo tabInfo = GetTabInfo(eSocialTabMenu.eSocialTab_FriendList);
			// 친구 목록을 가지고 있지 않다면 새로 요청, 이미 가지고 있다면 새로 요청 할 필요 없음
			if(tabInfo != null && tabInfo.IsInitialized == false && FriendManager.Instance.NeedFriendGetListRequest)
			{
				CorgiClient.Instance.Request(new FriendGetList(OnFriendGetLiskCallback));
			}
			else
			{
				LoadFriendList();
			}
		}

		/// <summary>
		/// The first visit requests both friend requests and guild invites. Later visits reload
		/// both lists from the managers.
		/// </summary>
		public void OnFriendAcceptTabButton()
		{
            if (currentTabState == eSocialTabMenu.eSocialTab_FriendAccept)
            {
                return;
            }

            SwitchTab(eSocialTabMenu.eSocialTab_FriendAccept);

            SocialTabInfo tabInfo = GetTabInfo(eSocialTabMenu.eSocialTab_FriendAccept);
            // 초기 한번만 요청
            if (tabInfo != null && tabInfo.IsInitialized == false)
            {
                CorgiClient.Instance.Request(new FriendGetRequestedList(OnFriendGetRequestedListCallback));
                GuildManager.Instance.RequestGuildInviteList(OnCallbackGuildInviteList);
            }
            else
            {
                LoadFriendAcceptList();
                LoadGuildAcceptList();
            }
        }

        /// <summary>
        /// Like the request tab button, but on the first visit it requests only the guild invite
        /// list.
        /// </summary>
        public void OnGuildAcceptTabButton()
        {
            if (currentTabState == eSocialTabMenu.eSocialTab_FriendAccept)
            {
                return;
            }

            SwitchTab(eSocialTabMenu.eSocialTab_FriendAccept);

            SocialTabInfo tabInfo = GetTabInfo(eSocialTabMenu.eSocialTab_FriendAccept);
            // 초기 한번만 요청
            if (tabInfo != null && tabInfo.IsInitialized == false)
            {
                GuildManager.Instance.RequestGuildInviteList(OnCallbackGuildInviteList);
            }
            else
            {
                LoadGuildAcceptList();
            }
            guildAcceptScrollList.scrollview.ResetPosition();
        }

        private void OnCallbackGuildInviteList(CodeType resultCode, GuildInviteListInfo info)
        {
            // Reloads from GuildManager whatever the result code, then recounts the new guild
            // invite requests.
            LoadGuildAcceptList();
            NewTagIconManager.Instance.CheckNewRequestedGuildCount();
        }

        /// <summary>
        /// The first visit fetches mail. Later visits only set the empty background from
        /// mailItemList.
        /// </summary>
        public void OnMailBoxTabButton()
		{
            if (currentTabState == eSocialTabMenu.eSocialTab_MailBox)
            {
                return;
            }

            ActiveEmptyBG = false;

            SwitchTab(eSocialTabMenu.eSocialTab_MailBox);

			SocialTabInfo tabInfo = GetTabInfo(eSocialTabMenu.eSocialTab_MailBox);
			// 초기 한번만 요청 하도록
			if(tabInfo != null && tabInfo.IsInitialized == false)
			{
                CorgiClient.Instance.Request(new MailGet(0, MailShowCount, OnMailGetCallback));
			}
            // 리스트 갱신 해서 빈값일 수 있음
            else
            {
                if(mailItemList.Count > 0)
                {
                    ActiveEmptyBG = false;
                }
                else
                {
                    ActiveEmptyBG = true;
                }
            }
		}
		
		public void OnSendMailButton()
		{
			SendMailPopup sendMailPopup = GamePhaseManager.Instance.GetSendMailPopup();
			if(sendMailPopup == null)
			{
				return;
			}

			sendMailPopup.Open();
		}
		
        public void OnSendGuildInviteButton()
        {
            SendMailPopup sendMailPopup = GamePhaseManager.Instance.GetSendMailPopup();
            if (sendMailPopup == null)
            {
                return;
            }

            sendMailPopup.Open();
            // The popup is opened first and then switched into guild invite mode.
            sendMailPopup.SetGuildInviteMail();
        }
		
		public void OnAddFriendButton()
		{
			if (addFriendPopup)
				addFriendPopup.Open();
		}

		/// <summary>
		/// Turns on delete mode, which swaps the add and delete buttons for OK and Cancel, and lets
		/// the list show selection marks.
		/// </summary>
		public void OnDeleteFriendButton()
		{
			IsFriendDeleteMode = true;

            if (friendScrollList != null)
            {
                friendScrollList.UpdateSelectionMode(IsFriendDeleteMode);
            }
		}
		
		/// <summary>
		/// Shows a yes/no confirmation if at least one cached friend is selected. Otherwise it
		/// shows an OK-only notice.
		/// </summary>
		public void OnSelectOkButton()
		{
			bool isSomeoneSelected = false;

			foreach(Friend friendInfo in cachedFriendList)
			{
				if(friendInfo.isSelected)
				{
					isSomeoneSelected = true;
					break;
				}
			}

			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			if(dialog != null)
			{
				if(isSomeoneSelected == true)
				{
					string message = GameDataString.GetString("DialogTextFriendDelete");
					dialog.ShowDialog(message, DialogType.YesNo, ConfirmDeleteFriendHandler, true);
				}
				else
				{
					string message = GameDataString.GetString("DialogTextFriendnotSelected");
					dialog.ShowDialog(message, DialogType.OKOnly, null, true);
				}
			}
		}

		void ConfirmDeleteFriendHandler(DialogAnswerType answerType)
		{
			if(answerType == DialogAnswerType.Yes)
			{
				// Started by name, like the mail check coroutine.
				StartCoroutine("ProcessDeleteFriend");
			}
			else
			{
				// Any answer other than Yes leaves delete mode and clears all selections.
				QuitFromDeletingFriendMode();
			}
		}

		/// <summary>
		/// Gathers the selected friends up front, then sends one deny request per friend and waits
		/// for each reply. For example, three selected friends means three requests in sequence,
		/// each polled every 0.1 seconds.
		/// </summary>
		IEnumerator ProcessDeleteFriend()
		{
			List<Friend> selectedFriendList = new List<Friend>();
			foreach(Friend friend in cachedFriendList)
			{
				if(friend != null)
				{
					if(friend.isSelected)
					{
						selectedFriendList.Add(friend);
					}
				}
			}

			foreach(Friend friend in selectedFriendList)
			{
				if(friend != null)
				{
					_isWaitDeleteFriend = true;

					CorgiClient.Instance.Request(new FriendDeny(friend.Id, OnFriendDeleteCallback));

					while(_isWaitDeleteFriend)
					{
						yield return new WaitForSeconds(0.1f);
					}
				}
			}


            if (friendScrollList != null)
            {
                friendScrollList.Clear();
            }


            // Waits one frame before asking for the fresh friend list, which LoadFriendList draws
            // when OnFriendGetLiskCallback runs.
            yield return 0;

			CorgiClient.Instance.Request(new FriendGetList(OnFriendGetLiskCallback));


			// Delete mode ends as soon as the list request is sent, before its reply arrives.
			IsFriendDeleteMode = false;

			yield return null;
		}
		
		void OnFriendDeleteCallback(CorgiRequest req)
		{
			// The flag is cleared whether or not the request succeeded, and that is what lets
			// ProcessDeleteFriend send the next request.
			_isWaitDeleteFriend = false;

			if(req.IsOk == false)
			{
				return;
			}
		}

		public void OnSelectCancelButton()
		{
            QuitFromDeletingFriendMode();
        }

        /// <summary>
        /// Clears every selection flag so the next delete mode starts with nothing selected.
        /// </summary>
        private void QuitFromDeletingFriendMode()
        {
			IsFriendDeleteMode = false;

			foreach(Friend friend in cachedFriendList)
			{
				if(friend != null)
				{
					friend.isSelected = false;
				}
			}

            if (friendScrollList != null)
            {
                friendScrollList.UpdateSelectionMode(false);
            }
        }

        public void RepositionTable()
		{
		}
		
		/// <summary>
		/// Compares the base maximum with the configured cap. For example, with a cap of 100 and a
		/// base of 100 it shows the error; otherwise it asks to confirm the configured cost and
		/// amount.
		/// </summary>
		public void OnExpandMaxFriendButton()
		{
			Dialog dialog = GamePhaseManager.Instance.GetDialogUI();
			if(dialog != null)
			{
				int maxTotalFriendCount = CorgiStaticData.Instance.GetConfig("friendMaxAmount");
				if(FriendManager.Instance.BaseFriendMaxCount >= maxTotalFriendCount)
				{
					// 최대치를 넘어 설 수 없다
					string message = CorgiStaticStringData.Instance.GetString(LangStringType.gameDataString, "errorCode029");
					dialog.ShowDialog(message, DialogType.OKOnly, null, true);
				}
				else
				{
					int friendExtensionCost	  = CorgiStaticData.Instance.GetConfig("friendExtensionCost");
					int friendExtensionAmount = CorgiStaticData.Instance.GetConfig("friendExtensionAmount");
					
					string message = CorgiString.Format(GameDataString.GetString("DialogTextExpandMaxFriend"), friendExtensionCost, friendExtensionAmount);
					dialog.ShowDialog(message, DialogType.OKCancel, OnDialogCallback_ExpandMaxFriend, true);
				}
			}
		}
		
		private void OnDialogCallback_ExpandMaxFriend(DialogAnswerType answer )
		{
			// Only OK sends the expand request. Cancel does nothing.
			if(answer == DialogAnswerType.OK)
			{
				CorgiClient.Instance.Request(new FriendExpand(OnExpandMaxFriendCallback));
			}
		}
		
		private void OnExpandMaxFriendCallback(CorgiRequest req)
		{
			if(req.IsOk == false)
			{
				return;
			}

			// The labels are refreshed from FriendManager before the success dialog appears.
			SetFriendCountInfo();

			GamePhaseManager.Instance.GetDialogUI().ShowDialog(GameDataString.GetString("DialogTextExpandMaxFriendOk"), DialogType.OKOnly, null, true);
		}
		
		private void OnClickFriendSlot(int id)
		{

		}

		/// <summary>
		/// Ignored outside delete mode. It flips the selection of the first friend with a matching
		/// Id and redraws only that slot.
		/// </summary>
		public void OnCheckFriendDelete(string friendId)
		{
			if(IsFriendDeleteMode == false)
			{
				return;
			}

			foreach(Friend friendInfo in cachedFriendList)
			{
				if(friendInfo.Id == friendId)
				{
					friendInfo.isSelected = !friendInfo.isSelected;

                    if (friendScrollList != null)
                    {
                        friendScrollList.UpdateSlotSelect(friendInfo);
                    }

                    break;
				}
			}
		}

		/// <summary>
		/// Marks the friend list tab uninitialized, so the next visit to it may request the list
		/// again.
		/// </summary>
		void OnAcceptFriend()
		{
			SocialTabInfo tabInfo = GetTabInfo(eSocialTabMenu.eSocialTab_FriendList);
			if(tabInfo != null)
				tabInfo.IsInitialized = false;

			SetFriendCountInfo();
		}



        /// <summary>
        /// Ignores a repeat of the current index and does nothing unless AcceptList[0] is set. It
        /// shows only the chosen sub-tab and stores its index before the empty check, since the
        /// empty text reads that index.
        /// </summary>
        public void OnClickAcceptTabs(int index)
        {
            if (_acceptTapIndex == index)
                return;

            if (AcceptList.Length == 0)
                return;

            if(AcceptList[0] == null)
                return;
            
            for (int i = 0; i < AcceptList.Length; i++)
            {
                if (AcceptList[i] != null)
                    AcceptList[i].SetActive(false);
            }
            AcceptList[index].SetActive(true);
            _acceptTapIndex = index;

            CheckEmptyBG(_acceptTapIndex);

            guildAcceptScrollList.scrollview.ResetPosition();
        }

        /// <summary>
        /// Turns the background off, then back on if the cached list for the chosen sub-tab is
        /// empty. Any index other than 0 or 1 leaves it off.
        /// </summary>
        void CheckEmptyBG(int index)
        {

            ActiveEmptyBG = false;

            if ((cachedGuildAcceptList == null || cachedGuildAcceptList.Length == 0) && index == 1)
            {
                ActiveEmptyBG = true;
            }

            if (cachedFriendAcceptList.Count == 0 && index == 0)
            {
                ActiveEmptyBG = true;
            }
        }

        public void ResetTab()
        {
            // If sub-tab 0 is already selected, OnClickAcceptTabs returns early, so the explicit
            // CheckEmptyBG(0) below still refreshes the empty state.
            OnClickAcceptTabs(0);
            CheckEmptyBG(0);

            // The toggles are set by hand so they match sub-tab 0.
            AcceptToggle[0].value = true;
            AcceptToggle[1].value = false;
            AcceptList[1].SetActive(false);
        }

        /// <summary>
        /// Closed in Awake and opened by OnClickRewardAllMail.
        /// </summary>
        [SerializeField]
        private ConfirmRewardAllMailPopup m_uiConfirmRewardAllMailPopup;
        public void OnClickRewardAllMail()
        {
            if (null != m_uiConfirmRewardAllMailPopup)
            {
                m_uiConfirmRewardAllMailPopup.Open();
            }

        }

        /// <summary>
        /// Explicit interface implementation, reached only through ISlotItemFriendContainer. It
        /// forwards the method name to the base class SendMessage.
        /// </summary>
        void ISlotItemFriendContainer.SendMessage(string methodName)
        {
            base.SendMessage(methodName);
        }
    }

} // namespace Corgi.UI

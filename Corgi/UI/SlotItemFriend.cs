/*
 * Shows one row of a friend list, covering friends, pending requests and search results, and
 * handles that row's buttons. SetSlotFriend fills the labels, the last-login text, the title, the
 * portrait and the guild block from a Friend object, which the row then keeps as cachedFriend.
 * Delete, reject and accept send server requests; their callbacks remove the row through the owner
 * list and notify the container by message name. In select mode the send-mail button is swapped
 * for a checkbox. A repeating invoke keeps that checkbox in step with the cached friend's
 * isSelected flag, so the Friend object, not the toggle, holds the selection state.
 */
using System;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class SlotItemFriend : MonoBehaviour
    {
        /// <summary>
        /// Popup that owns this row. Callbacks send it SetFriendCountInfo or OnAcceptFriend, and
        /// the delete checkbox casts it to SocialPopupManager.
        /// </summary>
        [HideInInspector]
        public ISlotItemFriendContainer socialPopupManager;
        /// <summary>
        /// List that owns this row. Delete, reject and accept callbacks ask it to remove the row by
        /// friendId, and are skipped when it is null.
        /// </summary>
        [HideInInspector]
        public SocialFriendScrollList owner;

        public UILabel FriendNameLabel;
        public UILabel FriendStateDescLabel;
        public UILabel FriendStatusMsgLabel;
        public UILabel FriendTitleNameLabel;
        public FriendGuildObject GuildObj;
        public UISprite CharacterPicSprite;
        public CharacterPortraitWidget CharacterPortrait;
        public UIButton AddFriendButton;
        public UILabel FriendInfoLabel;
        public UISprite SelectedBg;
        public UIButton SelectButton;
        public UIButton SendMailButton;

        /// <summary>
        /// Friend passed to SetSlotFriend; every button handler reads its Id or Name, so
        /// SetSlotFriend must run before any of them.
        /// </summary>
        protected Friend cachedFriend;
        protected string friendId;
        private float OriginX = -140.0f;
        private float GuildMarkX = -60.0f;

        private bool _isSelectMode = false;
        private bool _isSelected = false;
        private bool _isDeleted = false;
        private bool _isGuild = false;

        private UIToggle _uiCheckbox;

        public bool IsGuild { get { return _isGuild; } set { _isGuild = value; } }

        /// <summary>
        /// Entering or leaving select mode always hides SelectedBg and shows exactly one of
        /// SelectButton and SendMailButton. Only entering select mode clears the selection; leaving
        /// keeps _isSelected as it was but leaves the highlight hidden.
        /// </summary>
        public bool IsSelectMode
        {
            get { return _isSelectMode; }
            set
            {
                _isSelectMode = value;
                if (SelectedBg != null)
                    SelectedBg.gameObject.SetActive(false);
                if (SelectButton != null)
                    SelectButton.gameObject.SetActive(_isSelectMode);
                if (SendMailButton != null)
                    SendMailButton.gameObject.SetActive(!_isSelectMode);

                if (_isSelectMode)
                    this.IsSeledted = false;
            }
        }

        public bool IsSeledted
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;

                if (SelectedBg != null)
                    SelectedBg.gameObject.SetActive(_isSelected);

                // The checkbox follows the selection only when the toggle has startsActive set;
                // otherwise only the highlight changes.
                if (SelectButton != null && _uiCheckbox != null && _uiCheckbox.startsActive)
                    _uiCheckbox.value = _isSelected;
            }
        }

        /// <summary>
        /// Any assignment hides the add-friend button and the info label; the value itself is
        /// ignored.
        /// </summary>
        public bool IsPlayer
        {
            set
            {
                if (AddFriendButton != null)
                    AddFriendButton.gameObject.SetActive(false);
                if (FriendInfoLabel != null)
                    FriendInfoLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Any assignment hides the add-friend button; the value is ignored.
        /// </summary>
        public bool IsAlreadyFriend
        {
            set
            {
                if (AddFriendButton != null)
                    AddFriendButton.gameObject.SetActive(false);
            }
        }

        public Friend CachedFriend { get { return cachedFriend; } }
        public string FriendId { get { return friendId; } }
        public bool IsDelete { get { return _isDeleted; } set { _isDeleted = value; } }

        void Awake()
        {
            // Found before the property setters below run, so their checkbox updates can reach it.
            if (SelectButton != null)
                _uiCheckbox = SelectButton.GetComponent<UIToggle>();

            this.IsSelectMode = false;
            this.IsSeledted = false;
            if(null != FriendTitleNameLabel)
                this.FriendTitleNameLabel.text = string.Empty;
        }

        void Start()
        {
            // Cancelling first prevents a second repeating timer from stacking on the first.
            CancelInvoke("UpdateCheckState");
            InvokeRepeating("UpdateCheckState", 0.0f, 0.1f);
        }

        private void UpdateCheckState()
        {
            // Rows not yet filled by SetSlotFriend have nothing to sync.
            if (CachedFriend == null)
                return;

            // The toggle is overwritten from Friend.isSelected every 0.1 s, so a click that does
            // not also change that flag is undone on the next tick.
            if (_uiCheckbox != null && CachedFriend.isSelected != _uiCheckbox.value)
                _uiCheckbox.value = CachedFriend.isSelected;
        }

        public void SetSlotFriend(Friend friend)
        {
            if (friend == null)
            {
                Debug.LogError("friend is null in SetSlotFriend()");
                return;
            }

            // 여기에서 채우는 정보는 cachedFriend로 쓰이기도 하므로 꼭 읽을 수 있는 정보를 유지하자.
            friendId = friend.Id;
            cachedFriend = friend;

            if (FriendNameLabel != null)
                FriendNameLabel.text = friend.Name;

            // Title comes from static "featInfo" data keyed by TitleCode. A missing entry shows
            // the default title; an entry of another type leaves the label as it was.
            StaticSpecData specCharInfo = CorgiStaticData.Instance.GetData("featInfo", friend.TitleCode);
            if (null != specCharInfo)
            {
                SpecFeatInfo data = specCharInfo as SpecFeatInfo;
                if (null != data && null != FriendTitleNameLabel)
                    this.FriendTitleNameLabel.text = data.title;
            }
            else if (null != this.FriendTitleNameLabel)
                this.FriendTitleNameLabel.text = GameDataString.GetString("DefaultFeatTitle");

            if (FriendStatusMsgLabel != null)
            {
                // Only null falls back to the default status; an empty string is shown as empty.
                if (friend.StatusMsg == null)
                    FriendStatusMsgLabel.text = GameDataString.GetString("DefaultPlayerStatusMsg");
                else
                    FriendStatusMsgLabel.text = friend.StatusMsg;
            }

            // Pending requests show "/ NO DATA", and any other relation leaves
            // FriendStateDescLabel with its previous text.
            if (cachedFriend.Relation == FriendRelationType.Friend)
            {
                if (cachedFriend.isHaveSignTime == false)
                {
                    // 최종 로그인 날짜를 알 수 없음.
                    this.FriendStateDescLabel.text = "/ NO DATA";
                }
                else
                {
                    string textLog = string.Empty;

                    // Elapsed time is taken against the local clock, and the largest nonzero unit
                    // is shown, truncated. For example, 1 day 5 hours gives Days 1 and shows 1
                    // day; 3 h 20 m gives Hours 3 and TotalHours 3.33, shown as 3 hours; 45 m
                    // gives the minutes text with 45.
                    TimeSpan signed = System.DateTime.Now - cachedFriend.LastConnectionTime;
                    if (signed.Days > 0)
                        textLog = CorgiString.Format(GameDataString.GetString("RaidTalkDaysAgo"), (int)signed.TotalDays);
                    else if (signed.Hours > 0)
                        textLog = CorgiString.Format(GameDataString.GetString("RaidTalkHoursAgo"), (int)signed.TotalHours);
                    else
                        textLog = CorgiString.Format(GameDataString.GetString("RaidTalkMinutesAgo"), (int)signed.TotalMinutes);

                    this.FriendStateDescLabel.text = CorgiString.Format("/ {0}", textLog);
                }
            }
            else if (cachedFriend.Relation == FriendRelationType.Request)
            {
                this.FriendStateDescLabel.text = "/ NO DATA";
            }

            // When CharCode is -1 the portrait keeps whatever it showed before.
            if (friend.CharCode != -1 && CharacterPortrait != null)
            {
                CharacterPortrait.SetCharacterInfo(friend.CharacterInfo, friend.Level, friend.characterGrade, friend.SkinCode);
            }

            if (GuildObj != null)
            {
                // A friend without a guild uses the row's own name and state labels. A guild
                // member's name and state text are shown inside GuildObj instead.
                if (string.IsNullOrEmpty(friend.GuildId))    // 길드 미가입
                {
                    this.FriendStateDescLabel.gameObject.SetActive(true);
                    this.FriendNameLabel.gameObject.SetActive(true);
                    this.GuildObj.gameObject.SetActive(false);
                }
                else
                {
                    this.FriendStateDescLabel.gameObject.SetActive(false);
                    this.FriendNameLabel.gameObject.SetActive(false);

                    if (GuildObj.Guild_GuildMarkSprite != null)
                        GuildObj.OnSetIcon(friend.guildIconCode, GuildObj.Guild_GuildMarkSprite);
                    if (GuildObj.LoginTimeLabel != null)
                        this.FriendStateDescLabel.gameObject.SetActive(false);
                    // Passes the FriendStateDescLabel text built above, so the relation block must
                    // run before this line.
                    GuildObj.Set(friend.Name, FriendStateDescLabel.text, friend.guildName, FriendStateDescLabel.text);
                    GuildObj.SetTopMark(friend.guildRank);
                }
            }
        }

        public void OnFriendDeleteButton()
        {
            Dialog dlg = GamePhaseManager.Instance.GetDialogUI();
            if (dlg != null)
                dlg.ShowDialog(GameDataString.GetString("DialogTextFriendDelete"), DialogType.YesNo, OnDialogCallback_DeleteFriend);
        }

        /// <summary>
        /// Only Yes sends FriendDeny; deleting a friend and rejecting a request use the same
        /// request and the same callback.
        /// </summary>
        void OnDialogCallback_DeleteFriend(DialogAnswerType answer)
        {
            if (answer == DialogAnswerType.Yes)
            {
                CorgiClient.Instance.Request(new FriendDeny(cachedFriend.Id, OnFriendDeleteCallback));
            }
        }

        /// <summary>
        /// The row is removed and the count refreshed without checking whether the request
        /// succeeded.
        /// </summary>
        void OnFriendDeleteCallback(CorgiRequest req)
        {
            if (owner != null)
                owner.DeleteFriendInfo(friendId);
            socialPopupManager.SendMessage("SetFriendCountInfo");
        }

        public void OnFriendSendMailButton()
        {
            // The name typed into the popup is the friend's Name, which the popup later resolves
            // back to an id through FriendSearch. Open does not clear that input, so calling
            // SetUserID first is safe.
            SendMailPopup toolbar = GamePhaseManager.Instance.GetSendMailPopup();
            if (toolbar == null)
                return;

            toolbar.SetUserID(cachedFriend.Name);
            toolbar.Open();
        }

        public void OnRejectFriendRequestButton()
        {
            CorgiClient.Instance.Request(new FriendDeny(cachedFriend.Id, OnFriendDeleteCallback));
        }

        public void OnAcceptFriendRequestButton()
        {
            CorgiClient.Instance.Request(new FriendAccept(cachedFriend.Id, OnAcceptFriendRequestCallback));
        }

        /// <summary>
        /// An accepted request leaves this list whatever the result, and the container then gets
        /// OnAcceptFriend.
        /// </summary>
        void OnAcceptFriendRequestCallback(CorgiRequest req)
        {
            if (owner != null)
                owner.DeleteFriendInfo(friendId);
            socialPopupManager.SendMessage("OnAcceptFriend");
        }

        /// <summary>
        /// buttonId is ignored. User info is requested only when a FriendInfoDialog exists, with a
        /// null callback; a missing cachedFriend only logs an error.
        /// </summary>
        void OnPressingCharacterCallback(int buttonId)
        {
            FriendInfoDialog friendDialog = GamePhaseManager.Instance.GetFriendInfoDialog();
            if (friendDialog != null)
            {
                if (cachedFriend != null)
                {
                    GamePhaseManager.Instance.RequestUserInfo(cachedFriend.Id, null);
                }
                else
                {
                    Debug.LogError("cachedFriend : " + cachedFriend);
                }
            }
        }

        public void OnClickAddFriendButton()
        {
            if (cachedFriend == null)
                return;

            Debug.LogWarning("OnClickAddFriendButton() : " + cachedFriend.Name + " / " + cachedFriend.Id);
            CorgiClient.Instance.Request(new FriendRequest(cachedFriend.Id, OnAddFriendCallback));
        }

        /// <summary>
        /// The confirmation shows only on success and only while the row still holds a cached
        /// friend.
        /// </summary>
        void OnAddFriendCallback(CorgiRequest req)
        {
            if (false == req.IsOk)
                return;

            if (cachedFriend == null)
                return;

            string msg = CorgiString.Format(GameDataString.GetString("DialogTextAddFriendRequestOk"), cachedFriend.Name);
            GamePhaseManager.Instance.GetDialogUI().ShowDialog(msg, DialogType.OKOnly, null);
        }

        public void OnClickDeleteCheckBox()
        {
            if (cachedFriend == null)
                return;

            // A container that is not a SocialPopupManager makes this click do nothing.
            SocialPopupManager manager = this.socialPopupManager as SocialPopupManager;
            if (null != manager)
                manager.OnCheckFriendDelete(cachedFriend.Id);
        }
    }
}

/*
 * Shows the public guild chat. Incoming messages, history and local system lines all enter through
 * RECV_CHAT, which validates and queues them, and Update turns queued entries into
 * ChatingScrollItem rows on the next frame. Listeners on GuildManager and the static
 * ChatingManager events are attached in Awake and removed in OnDestroy. The guild chat notice is
 * fetched from the server on open and is edited through a confirm dialog when the notice field
 * loses focus. ChatingScrollUnitInfo carries each message's id and type, and ChatingScrollItem
 * picks the text color from the sender and the type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
    /// <summary>
    /// 공개채팅 Popup
    /// </summary>
    public class ChatingPopup : ScrollUnitDialog
    {
        [SerializeField]
        private UIInput m_uiChatInput;

        [SerializeField]
        private UIInput m_uiNotifyInput;

        [SerializeField]
        private UIButton m_uiNotifyEditBtn;

        [SerializeField]
        private UIButton m_uiGuildHomeBtn;
        
        [SerializeField]
        private GuildMarkIcon m_uiGuildMark;

        [SerializeField]
        private GameObject m_uiConnectionIndicator;

        [SerializeField]
        private GameObject m_goPositionControl;

        /// <summary>
        /// True while the panel is raised for the on-screen keyboard, so each show or hide starts
        /// only one tween.
        /// </summary>
        private bool m_moveKeyboard = false;

        /// <summary>
        /// 채팅 메시지큐
        /// </summary>
        private Queue<ChatInfo> m_queueChatInfo = new Queue<ChatInfo>();

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.ChatingPopup;

            base.Awake();

            ShowConnectionIndicator(false);

            GuildManager.Instance.AddListener(this);
            // These static events outlive this object, so each subscription here has a matching
            // removal in OnDestroy.
            ChatingManager.H_RECV_CHAT += RECV_CHAT;
            ChatingManager.H_OnConnectCallback += OnConnectCallback;
            ChatingManager.H_OnDisconnectCallback += OnDisconnectCallback;
            ChatingManager.H_OnJoinCallback += OnJoinCallback;
			ChatingManager.H_OnChatingPreview += OnChatingPreview;
        }

        protected override void Start()
        {
            if(null != m_uiNotifyInput)
            {
                m_uiNotifyInput.onDeSelect = OnSumitChatingNotify;
            }

            if(null != m_uiGuildHomeBtn)
            {
                // Guild home navigation is disabled while the game is in the combat phase.
                m_uiGuildHomeBtn.isEnabled = !GamePhaseManager.Instance.GamePhase.Equals(EGamePhase.Combat);
            }	

            ChatInfo[] histroy = ChatingManager.Instance.Histroy;

            UnityEngine.Debug.Log("Chat History Count : " + histroy.Length);

            // History replays through RECV_CHAT, so it passes the same empty-text and duplicate-id
            // checks as live messages.
            for (int i = 0; i < histroy.Length; ++i)
            {
                RECV_CHAT(histroy[i]);
            }

            base.Start();
        }

        private void OnDestroy()
        {
            GuildManager.Instance.RemoveListener(this);
            // The guild manager's chat file is saved here and also on close and disconnect.
            GuildManager.Instance.SaveChatFile();

            ChatingManager.H_RECV_CHAT -= RECV_CHAT;
            ChatingManager.H_OnConnectCallback -= OnConnectCallback;
            ChatingManager.H_OnDisconnectCallback -= OnDisconnectCallback;
            ChatingManager.H_OnJoinCallback -= OnJoinCallback;
			ChatingManager.H_OnChatingPreview -= OnChatingPreview;
        }

        public override void Open()
        {
            base.Open();

            if(null != m_uiGuildMark)
            {
                m_uiGuildMark.SetIcon(GuildManager.Instance.MyGuildInfo.iconCode);
            }

            ChatingManager.Instance.ClearChatingNotify();

            // Only members with chat-notice modification authority see the edit button.
            bool authChatingNotice = GuildManager.Instance.IsMyGuildAuth(GuildManager.eAuthType.eChatingNoticeModification);
            
            if(null != m_uiNotifyInput)
            {
                m_uiNotifyInput.label.text = string.Empty;
            }
            
            if(null != m_uiNotifyEditBtn)
            {
                m_uiNotifyEditBtn.gameObject.SetActive(authChatingNotice);
            }

            // The notice field starts non-interactive, and ToggleNotifyEdit enables its collider
            // for editing.
            m_uiNotifyInput.GetComponent<Collider>().enabled = false;

            SetScrollViewPosition();

            // Requests the notice from the server, and OnCallbackGuildGetChatingNotice fills the
            // label when it answers.
            UpdateChatingNotify();
        }

        public override void Close()
        {
            base.Close();

            GuildManager.Instance.SaveChatFile();
        }

        protected override void OnCloseComplete()
        {
            // Disabling the component stops Update, so messages that arrive while the popup is
            // closed stay queued until it is enabled again.
            enabled = false;

            Alpha = 0f;

            transform.localScale = Vector3.one;
        }

        public void ToggleNotifyEdit()
        {
            if(null != m_uiNotifyInput)
            {
                m_uiNotifyInput.GetComponent<Collider>().enabled = !m_uiNotifyInput.GetComponent<Collider>().enabled;
                // When editing becomes possible, the field is selected at once to take input.
                if(true == m_uiNotifyInput.GetComponent<Collider>().enabled)
                {
                    m_uiNotifyInput.isSelected = true;
                }
            }
        }

        /// <summary>
        /// 채팅 스크롤 리스트를 초기화한다
        /// </summary>
        public void ClearChat()
        {
            ClearAll();
        }

        public void AddChat(ChatInfo i_info)
        {
            // Entries with no nickname or no message are dropped.
            if(string.IsNullOrEmpty(i_info.nickName) || string.IsNullOrEmpty(i_info.msg))
            {
                return;
            }

            string nickName = i_info.nickName;
            string text = i_info.msg;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // A message with an id is dropped when a row with that id is already in the scroll
            // list. Messages without an id are never deduplicated.
            if(!string.IsNullOrEmpty(i_info.id) && HasScrollUnitInfo(i_info.id))
            {
                return;
            }

            m_queueChatInfo.Enqueue(i_info);
        }
        
        private void Update()
        {
            while(m_queueChatInfo.Count != 0)
            {
                ChatInfo info = m_queueChatInfo.Dequeue();
                
                ChatingScrollUnitInfo chatInfo = new ChatingScrollUnitInfo(info.id, info.nickName, info.msg, info.timeStamp, info.ChatingType);
                AddScrollUnitInfo<ChatingScrollItem>(chatInfo);
            }
            
            // The position control is tweened to local Y 576 over 0.3 s when the keyboard appears,
            // and back to 11 when it hides.
            if (TouchScreenKeyboard.visible)
            {
                if (m_moveKeyboard == false)
                {
                    LeanTween.moveLocalY(m_goPositionControl, 576, 0.3f);
                    m_moveKeyboard = true;
                }
            }
            else if(m_moveKeyboard)
            {
                LeanTween.moveLocalY(m_goPositionControl, 11, 0.3f);
                m_moveKeyboard = false;
            }
        }

        private bool HasScrollUnitInfo(string i_id)
        {
            // The typed foreach casts each entry, so the list must hold only ChatingScrollUnitInfo
            // rows or it throws InvalidCastException.
            foreach(ChatingScrollUnitInfo info in scrollUnitInfoList)
            {
                if(!string.IsNullOrEmpty(info.id) && info.id.Equals(i_id))
                {
                    return true;
                }
            }
            
            return false;
        }
		
		private void ShowConnectionIndicator(bool visible)
		{
			if (null != m_uiConnectionIndicator)
			{
                m_uiConnectionIndicator.SetActive(visible);
			}
		}

        /// <summary>
        /// 채팅 메시지문자열이 입력되면 이를 처리한다.
        /// </summary>
        public void OnSubmit()
        {
            if (ChatingManager.Instance.IsConnected)
            {
                // When connected but not yet joined, the typed text stays in the input and nothing
                // is sent.
                if (!ChatingManager.Instance.IsJoined)
                {
                    return;
                }

                string msg = m_uiChatInput.value;
                // The input is cleared before validation, so even empty text leaves the field
                // blank.
                m_uiChatInput.value = null;

                UnityEngine.Debug.LogWarning("OnSubmit : " + msg);

                if (string.IsNullOrEmpty(msg))
                {
                    return;
                }

				const int maxChatCount = 5;                 // 5개 까지 한번에 보낼수 있음

				// CRLF is checked before LF so Windows line endings do not leave stray carriage
				// returns, and each line becomes its own message.
				if(msg.Contains("\r\n"))
				{
					string[] chatMessages = msg.Split(new string[] { "\r\n" }, StringSplitOptions.None);

					for(int i = 0; i < chatMessages.Length; ++i)
					{
						// Only the first five split lines are considered, and empty lines count
						// toward that limit. For example, lines a, blank, b send a and b, while a
						// sixth line is never sent.
						if(i >= maxChatCount)
						{
							break;
						}

						string chatMessage = chatMessages[i];

						if(!string.IsNullOrEmpty(chatMessage))
						{
							ChatingManager.Instance.SendChat(chatMessage);
						}
					}
				}
				else if(msg.Contains("\n"))
				{
					string[] chatMessages = msg.Split("\n".ToCharArray());

					for(int i = 0; i < chatMessages.Length; ++i)
					{
						if(i >= maxChatCount)
						{
							break;
						}

						string chatMessage = chatMessages[i];

						if(!string.IsNullOrEmpty(chatMessage))
						{
							ChatingManager.Instance.SendChat(chatMessage);
						}
					}
				}
				else
				{
					ChatingManager.Instance.SendChat(msg);
				}
            }
            else
            {
                // When SendChatDisabled returns false, the connection indicator is shown and chat
                // is saved as on a real disconnect.
                if(!ChatingManager.Instance.SendChatDisabled())
                {
                    OnDisconnectCallback();
                }
            }
        }
        
        private void OnSumitChatingNotify()
        {
            m_uiNotifyInput.isSelected = false;
            
            string chatingNotify = m_uiNotifyInput.value;                
            // Trimming keeps surrounding whitespace from changing the notice or counting as text.
            chatingNotify = (null == chatingNotify) ? null : chatingNotify.Trim();
            
            if(string.IsNullOrEmpty(chatingNotify))
            {
                // An empty entry reloads the server notice into the label instead of being
                // submitted.
                UpdateChatingNotify();
                return;
            }
            
            // Text equal to the current notice is ignored, and only a change asks for
            // confirmation.
            if(!chatingNotify.Equals(GuildManager.Instance.GuildInfoChatingNotice.notice))
            {
                Dialog dlg = GamePhaseManager.Instance.GetDialogUI();
                dlg.ShowDialog(CorgiStaticStringData.Instance.GetGuildSystemString("chatNoticeChange"), DialogType.OKCancel, OnDialogChangeChatingNotifyCallBack, true, 0f);
            }
        }
        
        private void OnDialogChangeChatingNotifyCallBack(DialogAnswerType answer)
        {
            if (DialogAnswerType.OK == answer)
            {
                if(null != m_uiNotifyInput)
                {
                    string chatingNotify = m_uiNotifyInput.value;                
                    // The field is read again here because the dialog answer arrives later.
                    chatingNotify = (null == chatingNotify) ? null : chatingNotify.Trim();

                    GuildManager.Instance.RequestGuildEditChatingNotice(chatingNotify, OnCallbackGuildEditChatingNotice);
                }
            }
            else
            {
                if(null != m_uiNotifyInput)
                {
                    // Cancel restores the label from the cached notice.
                    m_uiNotifyInput.label.text = GuildManager.Instance.GuildInfoChatingNotice.notice;
                }
            }
        }
        
        private void OnCallbackGuildEditChatingNotice(CodeType resultCode)
        {
        }

        private void UpdateChatingNotify()
        {
            GuildManager.Instance.RequestGuildGetChatingNotice(OnCallbackGuildGetChatingNotice);
        }

        private void OnConnectCallback()
        {
        }

        private void OnJoinCallback()
        {
            ShowConnectionIndicator(false);
        }

        private void OnDisconnectCallback()
        {
			// The indicator stays visible until OnJoinCallback hides it.
			ShowConnectionIndicator(true);
			
            GuildManager.Instance.SaveChatFile();
        }
        
        private void OnSystemMessage(string msg)
        {
            ChatInfo chatInfo = new ChatInfo();

            // Both the System name and the text are wrapped in light-green BBCode tags before
            // going through the normal receive path.
            string nickName = CorgiString.Format("{0}System{1}", CorgiColor.BBC_COLOR_LIGHT_GREEN, CorgiColor.BBC_COLOR_END);
            msg = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_LIGHT_GREEN, msg, CorgiColor.BBC_COLOR_END);
            chatInfo.Load(nickName, msg);

            RECV_CHAT(chatInfo);
        }

        /// <summary>
        /// 채팅 메시지가 도착했을때의 처리
        /// </summary>
        /// <param name="i_info">채팅 정보</param>
        private void RECV_CHAT(ChatInfo i_info)
        {
            AddChat(i_info);

            if(true == IsOpen)
            {
                // Scroll position is set when the message is queued, but its row is added on the
                // next Update.
                SetScrollViewPosition();
            }
        }
        
        private void OnChatingPreview(ChatInfo info)
		{
            // Previews appear only while the popup is closed and the preview option is on, as a
            // two-second system message.
            if(false == IsOpen && true == OptionManager.Instance.DisplayChatingPreview)
            {
                object widget = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.SystemMessage);
                SystemMessage systemMessage = widget as SystemMessage;

                if(null != systemMessage)
                {
                    string coloredNickName = GuildManager.Instance.GetColoredNickname(info.nickName, info.ChatingType);
                    string msg = info.msg;
                    // The trailing [-] ends the white color started before the message.
                    string chatingMessage = CorgiString.Format("{0} {1}{2}[-]", coloredNickName, CorgiColor.BBC_COLOR_WHITE, msg);

                    systemMessage.ShowMessage(chatingMessage, 2f);
                }
            }
		}
        
        private void OnCallbackGuildGetChatingNotice(CodeType resultCode, GuildInfoChatingNotice info)
        {
            // The label is updated without checking resultCode.
            UnityEngine.Debug.Log("Notice : " + info.notice);
            
            if(null != m_uiNotifyInput)
            {
                m_uiNotifyInput.label.text = info.notice;
            }
        }
    }

    public class ChatingScrollUnitInfo : RaidTalkScrollUnitInfo
    {
        /// <summary>
        /// Message type, which ChatingScrollItem uses to color System messages.
        /// </summary>
        private eChatingSystemMessageType m_eChatingType = eChatingSystemMessageType.Unknown;

        /// <summary>
        /// Id that ChatingPopup uses to skip duplicates. It is only compared when it is not empty.
        /// </summary>
        private string m_id = string.Empty;
        public string id
        {
            get
            {
                return m_id;
            }
        }
		
		public eChatingSystemMessageType ChatingType
		{
			get
			{
				return m_eChatingType;
			}
		}

        public ChatingScrollUnitInfo(string id, string nickName, string text, long timeStamp, eChatingSystemMessageType eType) : base(nickName, text, timeStamp)
        {
            m_id = id;
			m_eChatingType = eType;
        }
    }

    public class ChatingScrollItem : RaidTalkScrollItem
    {
        public override void Set(ScrollUnitInfo info)
        {
            // The base fills the row first, and non-chat infos keep the base result.
            base.Set(info);

            ChatingScrollUnitInfo chatInfo = info as ChatingScrollUnitInfo;

            if (chatInfo == null)
            {
                return;
            }

            // Color priority is own nickname yellow, then the literal sender System colored by
            // message type, then guild members white and everyone else grey.
            bool isMine = Player.Instance.Nickname == chatInfo.NickName;
            bool isFriend = FriendManager.Instance.HasFriend(chatInfo.NickName);

            string nickColor = null;

            if (isMine)
            {
                nickColor = CorgiColor.BBC_COLOR_YELLOW;
            }
			else if("System".Equals(chatInfo.NickName))
			{
				// Raid start, end and give-up notices are light red, membership changes are
				// semi-light grey, and any other type is light green.
				switch(chatInfo.ChatingType)
				{
				case eChatingSystemMessageType.GuildChatStartRaid:
				case eChatingSystemMessageType.GuildChatEndRaid:
				case eChatingSystemMessageType.GuildChatGiveupRaid:
					nickColor = CorgiColor.BBC_COLOR_LIGHT_RED;
					break;
				case eChatingSystemMessageType.GuildChatApply:
				case eChatingSystemMessageType.GuildChatExitGuild:
				case eChatingSystemMessageType.GuildChatRecommandJoin:
				case eChatingSystemMessageType.GuildChatNewMember:
				case eChatingSystemMessageType.GuildChatExile:
				case eChatingSystemMessageType.GuildChatDelegateCaptain:
					nickColor = CorgiColor.BBC_COLOR_SEMI_LIGHT_GREY;
					break;
				default:
					nickColor = CorgiColor.BBC_COLOR_LIGHT_GREEN;
					break;
				}
			}
            else
            {
                GuildMember.eAuth auth = GuildManager.Instance.GetGuildAuth(chatInfo.NickName);

                switch (auth)
                {
	                case GuildMember.eAuth.Captain:
	                case GuildMember.eAuth.Officer:
	                case GuildMember.eAuth.Member:
	                    nickColor = CorgiColor.BBC_COLOR_WHITE;
	                    break;
	                default:
	                    nickColor = CorgiColor.BBC_COLOR_GREY;
	                    break;
                }                    
            }

            // Only the message body takes nickColor, while the nickname gets its color from
            // GuildManager.
            NickName = GuildManager.Instance.GetColoredNickname(chatInfo.NickName, chatInfo.ChatingType);
            Message = CorgiString.Format("{0}{1}[-]", nickColor, chatInfo.Text);

            SetTimeStamp(chatInfo.TimeStamp);
        }
    }
}

/*
 * Runs a guild chat session over one socket client. It forwards the client's connect, disconnect,
 * chat list, chat and error events to its own static events. Received messages are kept in an
 * in-memory history that can be saved to a JSON file and loaded back. Update must be called every
 * frame: it throttles the client's own Update and retries the connection on a timer while the
 * player has a guild. After a connect it sends a join packet, and the server's chat list reply
 * marks the session as joined. The shared flags m_isHistory, m_useNotify and m_usePreview are set
 * around batch loads so that replayed history skips previews, and file loads also skip
 * notification counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Corgi.GameLogic
{
    /// <summary>
    /// One shared instance handles all chat traffic. Listeners subscribe to the static H_ events,
    /// so they receive events from whichever instance is running.
    /// </summary>
    public class ChatingManager : Singleton<ChatingManager>, ICorgiInit
    {
        public delegate void CB_TRY_CONNECT_CALLBACK(bool isTryConnecting);
        public static event CB_TRY_CONNECT_CALLBACK H_TRY_CONNECT_CALLBACK;

        public delegate void CB_OnConnectCallback();
        public static event CB_OnConnectCallback H_OnConnectCallback;

        public delegate void CB_OnDisconnectCallback();
        public static event CB_OnDisconnectCallback H_OnDisconnectCallback;

        public delegate void CB_OnJoinCallback();
        public static event CB_OnJoinCallback H_OnJoinCallback;

        public delegate void CB_RECV_CHAT(ChatInfo i_info);
        public static event CB_RECV_CHAT H_RECV_CHAT;

        public delegate void CB_OnChatingNotify(int i_cntNotify);
        public static event CB_OnChatingNotify H_OnChatingNotify;

        public delegate void CB_OnChatingPreview(ChatInfo info);
        public static event CB_OnChatingPreview H_OnChatingPreview;

        public delegate void CB_OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm);
        public static event CB_OnCallbackChatingSystemMessage H_OnCallbackChatingSystemMessage;

        CorgiSocketClient m_Client = new CorgiSocketClient();
        /// <summary>
        /// Holds messages in the order they were appended. RECV_CHAT drops a message whose
        /// non-empty id is already here.
        /// </summary>
        List<ChatInfo> m_listHistory = new List<ChatInfo>();

        bool m_isJoined = false;
        
        /// <summary>
        /// The timer starts when the object is constructed, so the first automatic reconnect waits
        /// at least m_fReconnectTimeSec.
        /// </summary>
        float m_fReconnectCheckTime = Time.realtimeSinceStartup;
        int m_cntChatingNotify = 0;

        /// <summary>
        /// True while a batch of stored or server history is replayed. It marks system messages as
        /// history so they are not acted on again.
        /// </summary>
        bool m_isHistory = false;
        bool m_useNotify = true;
        bool m_usePreview = true;

        /// <summary>
        /// Set when a new message is appended and cleared after a save, so SaveChatingFile writes
        /// only when something changed.
        /// </summary>
        bool m_canSave = false;


        /// <summary>
        /// Returns a copy of the list, so changing the array does not change the history.
        /// </summary>
        public ChatInfo[] Histroy { get { return m_listHistory.ToArray(); } }
        public bool IsConnected { get { return m_Client.IsConnected; } }
        /// <summary>
        /// A dropped connection makes this false even before OnDisconnectCallback clears
        /// m_isJoined.
        /// </summary>
        public bool IsJoined { get { return IsConnected && m_isJoined; } }
        public int CntChatingNotify { get { return m_cntChatingNotify; } }

        /// <summary>
        /// Values of zero or less are ignored and the previous interval is kept.
        /// </summary>
        public int ReconnectTimeSec { set { if (value > 0) { m_fReconnectTimeSec = value; } } }
        float m_fReconnectTimeSec = 5.0f;

        public float SocketClientUpdateTimeSec { set { if (value > 0.0f) { m_fSocketClientUpdateTimeSec = value; } } }
        float m_fSocketClientUpdateTimeSec = 0.5f;
        float m_fSocketClientUpdateCheckTimeSec = Time.realtimeSinceStartup;

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Init
        public void Awake()
        {
            CorgiSocketClient.H_OnConnectCallback += OnConnectCallback;
            CorgiSocketClient.H_OnDisconnectCallback += OnDisconnectCallback;
            CorgiSocketClient.RECV_CHATLIST += RECV_CHATLIST;
            CorgiSocketClient.RECV_CHAT += RECV_CHAT;
            CorgiSocketClient.RECV_ERROR += RECV_ERROR;
        }

        public void Start()
        {

        }

        public void Update()
        {
            if (m_Client != null)
            {
                // With the default 0.5 seconds, the client's Update runs at most about twice a
                // second, whatever the frame rate.
                if ((Time.realtimeSinceStartup - m_fSocketClientUpdateCheckTimeSec) > m_fSocketClientUpdateTimeSec)
                {
                    m_Client.Update();

                    m_fSocketClientUpdateCheckTimeSec = Time.realtimeSinceStartup;
                }

                // 자동 재접속
                if (m_Client.IsCanReconnect && Singleton<GuildManager>.Instance.HasGuild)
                {
                    // Reconnects are only tried while the client allows it and the player is in a
                    // guild. Attempts are spaced at least m_fReconnectTimeSec apart, which is 5
                    // seconds by default.
                    if (Time.realtimeSinceStartup - m_fReconnectCheckTime > m_fReconnectTimeSec)
                    {
                        m_Client.Reconnect();
                        m_fReconnectCheckTime = Time.realtimeSinceStartup;
                    }
                }
            }
        }

        /// <summary>
        /// The subscriptions are on static events, so removing them stops a destroyed instance from
        /// still receiving socket callbacks.
        /// </summary>
        public void Destroy()
        {
            Disconnect();

            m_listHistory.Clear();

            CorgiSocketClient.H_OnConnectCallback -= OnConnectCallback;
            CorgiSocketClient.H_OnDisconnectCallback -= OnDisconnectCallback;
            CorgiSocketClient.RECV_CHATLIST -= RECV_CHATLIST;
            CorgiSocketClient.RECV_CHAT -= RECV_CHAT;
            CorgiSocketClient.RECV_ERROR -= RECV_ERROR;
        }

        public void Reset()
        {
            ClearConnectInfo();

            m_listHistory.Clear();

            Disconnect();
        }
        #endregion // Init

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Connect & DisConnect
        public void Connect(string i_strHost, int i_nPort)
        {
            if (m_Client != null)
            {
                m_Client.Connect(i_strHost, i_nPort);
            }
        }

        public void Reconnect()
        {
            if (m_Client != null)
            {
                m_Client.Reconnect();
            }
        }

        public void ClearConnectInfo()
        {
            if (m_Client != null)
            {
                m_Client.ClearConnectInfo();
            }
        }

        public void Disconnect()
        {
            if (m_Client != null)
            {
                m_Client.Disconnect();
            }
        }

        void TRY_CONNECT_CALLBACK(bool i_flag)
        {
            if (H_TRY_CONNECT_CALLBACK != null)
            {
                H_TRY_CONNECT_CALLBACK(i_flag);
            }
        }

        void OnChatingNotify(int i_cntNotify)
        {
            if (H_OnChatingNotify != null)
            {
                H_OnChatingNotify(i_cntNotify);
            }
        }

        void OnChatingPreview(ChatInfo info)
        {
            if (H_OnChatingPreview != null)
            {
                H_OnChatingPreview(info);
            }
        }

        public void ClearChatingNotify()
        {
            m_cntChatingNotify = 0;
            OnChatingNotify(m_cntChatingNotify);
        }

        // 채팅 데이터 저장
		public void SaveChatingFile(string pathFile)
		{
			// Returns without writing when no new message arrived since the last save.
			if (!m_canSave) return;

			JSONObject chatList = new JSONObject();

			int listSize = m_listHistory.Count;
			int saveTopChatCount = Singleton<GuildManager>.Instance.GetGuildConfig("guildChatSaveCount");
			// The configured count acts only as a floor raise: at least 100 messages are kept. For
			// example, a config of 30 becomes 100. With 250 messages, saveIndex is 150 and entries
			// 150 to 249 are written.
			saveTopChatCount = Mathf.Max(saveTopChatCount, 100);
			int saveIndex = listSize - saveTopChatCount;
			if (saveIndex < 0) saveIndex = 0;

			for (int i = saveIndex; i < listSize; i++)
			{
				var info = m_listHistory[i];

				chatList.Add(info.json);
			}

			JSONObject saveData = new JSONObject();

			saveData.AddField("chatList", chatList);

			string strSaveData = saveData.print();

			CorgiFile.WriteStringToFile(strSaveData, pathFile);

			m_canSave = false;
		}

		//	채팅 데이터 로드
		public void LoadChatingFile(string pathFile)
        {
            // A file that cannot be read leaves the history unchanged.
            if (CorgiFile.CanRead(pathFile))
            {
                string strData = CorgiFile.ReadStringToEndFromFile(pathFile);
                JSONObject loadData = new JSONObject(strData);

                m_isHistory = true;
                m_useNotify = false;
                m_usePreview = false;

                // Stored messages are replayed through RECV_CHAT. Ids already in history are
                // skipped, the notify count and preview events stay untouched, and system messages
                // are only flagged as history.
                OnLoadChatList(loadData);

                m_useNotify = true;
                m_isHistory = false;
                m_usePreview = true;
            }
        }
        #endregion // Connect & Disconnect

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Network Callback
        void OnConnectCallback()
        {
            // The join packet is sent before listeners hear about the connect.
            JoinChat();

            if (H_OnConnectCallback != null)
            {
                H_OnConnectCallback();
            }
        }

        void OnDisconnectCallback()
        {
            // Clearing this lets the next successful connect send a fresh join.
            m_isJoined = false;

            if (H_OnDisconnectCallback != null)
            {
                H_OnDisconnectCallback();
            }
        }
        #endregion // Network Callback


        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Chating
        bool OnContainChatID(string i_id)
        {
            // Messages with an empty id are never treated as duplicates, so they are always
            // appended.
            if (string.IsNullOrEmpty(i_id)) return false;

            foreach (ChatInfo info in m_listHistory)
            {
                if (string.IsNullOrEmpty(info.id)) continue;

                if (info.id.Equals(i_id)) return true;
            }

            return false;
        }

        public void JoinChat()
        {
            // m_isJoined becomes true only when the chat list reply arrives. Each call made before
            // that reply sends another join packet.
            if (m_isJoined) return;

            if (m_Client != null)
            {
                string strID = Singleton<Player>.Instance.Id;
                string strNickname = Singleton<Player>.Instance.Nickname;
                string strGuildID = Singleton<GuildManager>.Instance.MyGuildID;
                string strGuildAuth = Singleton<GuildManager>.Instance.MyAuth.ToString();
                Debug.Log("JoinChat strLastChatId : " + strLastChatId);
                // The last chat id is the id of the history entry with the newest timestamp, or
                // empty when history is empty.
                PacketSend packet = new PacketJoinChat(strID, strNickname, strGuildID, strGuildAuth, strLastChatId);
                m_Client.Send(packet);
            }
        }

        public bool SendChatDisabled()
        {
            if (m_Client != null)
            {
                if (m_Client.IsReconnectDisabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When the session is not joined, the message is dropped and the connection is closed.
        /// </summary>
        public void SendChat(string i_msg)
        {
            if (m_Client == null) return;

            if (IsJoined)
            {
                PacketSend packet = new PacketSendChat(i_msg);
                m_Client.Send(packet);
            }
            else if (!IsJoined)
            {
                m_Client.Disconnect();
            }
        }

        /// <summary>
        /// Scans for the largest timestamp; on a tie the earlier entry wins. For timestamps 5, 9, 9
        /// it returns the id of the first 9. Entries with timestamps of zero or less are never
        /// chosen, so such a history yields an empty string.
        /// </summary>
        public string strLastChatId
        {
            get
            {
                string strID = string.Empty;

                long lastChatID = 0;

                if (m_listHistory == null) return strID;

                for (int i = 0; i < m_listHistory.Count; i++)
                {
                    ChatInfo info = m_listHistory[i];
                    if (info.timeStamp > lastChatID)
                    {
                        lastChatID = info.timeStamp;
                        strID = info.id;
                    }
                }

                return strID;
            }
        }		

		public void OnLoadChatList(JSONObject i_json)
        {
            if (i_json.HasField("chatList"))
            {
                List<JSONObject> listChat = CorgiJson.ParseArray(i_json, "chatList");

                // 정렬 (오래된 순서 => 최근 순서)
                listChat.Sort(OnComparison);

                foreach (JSONObject data in listChat)
                {
                    RECV_CHAT(data);
                }

                Debug.Log("OnLoadChatList Count : " + listChat.Count);
            }
        }
        #endregion // Chating


        #region Net Recv
        void RECV_CHATLIST(JSONObject i_json)
        {
            m_isHistory = true;
            // Server history still raises the unread count, but no preview is shown for it.
            m_useNotify = true;
            m_usePreview = false;

            OnLoadChatList(i_json);

            m_useNotify = true;
            m_isHistory = false;
            m_usePreview = true;

            // The session counts as joined only after the server list has been merged into
            // history.
            m_isJoined = true;

            if (H_OnJoinCallback != null)
            {
                H_OnJoinCallback();
            }
        }

        void RECV_CHAT(JSONObject i_json)
        {
            ChatInfo info = new ChatInfo();
            // A duplicate returns here with no events. A message that fails to load is not stored,
            // but it is still passed to H_RECV_CHAT and checked as a system message.
            if (info.Load(i_json))
            {
                if (OnContainChatID(info.id)) return;

                m_listHistory.Add(info);

                m_canSave = true;
            }

            if (H_RECV_CHAT != null)
            {
                H_RECV_CHAT(info);
            }

            ChatingSystemMessage chatingSystemMessage = new ChatingSystemMessage();
            // A message counts as a system message only when ChatingSystemMessage.Load accepts it.
            // Only those reach OnCallbackChatingSystemMessage.
            if (chatingSystemMessage.Load(info))
            {
                OnCallbackChatingSystemMessage(chatingSystemMessage);
            }

            if (m_useNotify)
            {
                // The count grows by one per message until ClearChatingNotify resets it to zero.
                m_cntChatingNotify++;
                OnChatingNotify(m_cntChatingNotify);
            }

            if (m_usePreview)
            {
                OnChatingPreview(info);
            }
        }


        void RECV_ERROR(JSONObject i_json)
        {
            // Error replies are logged. If one also parses as a chat message, it is shown through
            // H_RECV_CHAT without being stored, counted or previewed.
            Debug.LogError(i_json.print());
            
            ChatInfo info = new ChatInfo();
            if (info.Load(i_json))
            {
                if ( H_RECV_CHAT != null )
                {
                    H_RECV_CHAT( info );
                }
            }
        }

        private void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
        {
            string userId = Singleton<Player>.Instance.Id;
            // History messages are only flagged and then returned from, so listeners never receive
            // system messages replayed from history.
            i_csm.IsHistory = m_isHistory;

            if (m_isHistory)
                return;

            switch (i_csm.chatingSystemMessageType)
            {
                case eChatingSystemMessageType.GuildChatExile:
                    if (userId == i_csm.toID)
                    {
                        // When this player is the one exiled, the whole history is cleared and
                        // none of it will be saved again.
                        m_listHistory.Clear();
                    }
                    break;
                default:
                    break;
            } 

            if (H_OnCallbackChatingSystemMessage != null)
            {
                H_OnCallbackChatingSystemMessage(i_csm);
            }
        }
        #endregion

        /// <summary>
        /// Orders messages by ascending "timestamp", with a missing field read as 0. Comparing
        /// explicitly avoids the overflow that subtracting two longs could cause.
        /// </summary>
        private int OnComparison(JSONObject a, JSONObject b)
        {
            long at = 0;
            if (a.HasField("timestamp"))
            {
                at = CorgiJson.ParseLong(a, "timestamp");
            }

            long bt = 0;
            if (b.HasField("timestamp"))
            {
                bt = CorgiJson.ParseLong(b, "timestamp");
            }

            if (at < bt) return -1;
            if (at > bt) return 1;
            return 0;
        }
    }
}

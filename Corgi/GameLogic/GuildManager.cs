/*
 * Keeps the client's guild state and guild rule tables in one singleton, and wraps every guild
 * server call in a request method paired with a response handler. A Request method makes the
 * caller's delegate the only subscriber of the matching event and sends a protocol object through
 * CorgiClient. Its handler writes the response into the cached guild info, member list, join
 * requests, invites, missions, store or blessings, then raises that event with the result code.
 * Load must run before anything reads the caches: it fills the static spec dictionaries, then
 * reads the user, guild and chat-server parts of the login JSON. Guild chat system messages from
 * ChatingManager are applied to the cached membership and roles, then passed on through a static
 * event.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using Corgi.Protocol;
using Corgi.UI;


namespace Corgi.GameLogic
{
    /// <summary>
    /// Used through Singleton&lt;GuildManager&gt;. Awake and Destroy attach and detach the chat
    /// system-message handler, and Load fills every cache. Reset drops only the guild id and the
    /// chat connection details; names, members and other cached guild data stay until a later load
    /// overwrites them.
    /// </summary>
    public class GuildManager : Singleton<GuildManager>, ICorgiInit
    {
        #region eAuthType
        /// <summary>
        /// Guild actions that IsGuildAuth checks against a role's SpecGuildAuthority row. Every
        /// value from eEditInfo to eGuildShopGuild has a case there that returns one flag of the
        /// row. eUnknown reaches the default branch, which logs a warning and returns false.
        /// </summary>
        public enum eAuthType : int
        {
            eUnknown             = 0,
            eEditInfo            = 1,
            eGuildManagement     = 2,
            eRaid                = 3,
            eExileOfficer        = 4,
            eExileMember         = 5,
            eAppointment         = 6,
            eDelegate            = 7,
            eChatingNoticeModification = 8,
            eGuildShopGuild      = 9
        }
        #endregion
        #region GuildExpInfo
        /// <summary>
        /// Value returned by GetGuildExpInfo. exp is the progress past the previous level's
        /// threshold. maxExp is the current level's threshold exactly as stored in the table, not
        /// the size of the step. percent is 0 unless both the progress and the step size are
        /// positive.
        /// </summary>
        public struct GuildExpInfo
        {
            public int level;
            public int exp;
            public int maxExp;
            public float percent;
        }
        #endregion
        #region GuildContrbutionInfo
        /// <summary>
        /// Value returned by GetGuildContrbutionInfo. contributePoint is measured from the previous
        /// contribution level's row. maxContributePoint is the current level's absolute row value,
        /// and that value is also the divisor of percent.
        /// </summary>
        public struct GuildContrbutionInfo
        {
            public int level;
            public long contributePoint;
            public long maxContributePoint;
            public float percent;
        }
        #endregion
        #region members
        /// <summary>
        /// Set once in the constructor from the CorgiClient singleton. Every Request method sends
        /// through it via the Client property.
        /// </summary>
        CorgiClient                     m_Client = null;
        /// <summary>
        /// Written only by OnLoadGuildRequestResult. Its success flag keeps its previous value when
        /// a response has no valid boolean.
        /// </summary>
        GuildRequestResult              m_currentResult;
        /// <summary>
        /// False while Load runs and true once it finishes, including when the login JSON was null
        /// and only the static tables were loaded.
        /// </summary>
        bool                            m_isReady;
        /// <summary>
        /// The player's own guild role. It starts as Unknown and changes when a loaded member list
        /// contains the player's id, or when OnSetAuth targets the player.
        /// </summary>
        GuildMember.eAuth               m_eAuth;
        /// <summary>
        /// Role requested by the pending appoint call; OnCallbackGuildAppoint applies it on
        /// success.
        /// </summary>
        GuildMember.eAuth               m_currentAuth = GuildMember.eAuth.Unknown;
        /// <summary>
        /// Target user of the pending appoint, delegate, exile, request-accept or request-deny
        /// call. These calls share this one field, so a second such request sent before the first
        /// response arrives replaces the target the first handler will read.
        /// </summary>
        string                          m_currentUserId = string.Empty;

        CorgiClient Client { get { return m_Client; } }
        /// <summary>
        /// Reads guildId from the cached guild info. HasGuild treats both null and empty as having
        /// no guild, and OnSetNullGuildID sets the id to null.
        /// </summary>
        public string MyGuildID { get { return MyGuildInfo.guildId; } }
        public bool HasGuild { get { return !string.IsNullOrEmpty(MyGuildID); } }
        public GuildRequestResult currentResult { get { return m_currentResult; } }
        public bool isReady { get { return m_isReady; } }
        public GuildMember.eAuth MyAuth { get { return m_eAuth; } }
        #endregion

        /// <summary>
        /// Takes the client singleton, creates a fresh request-result holder and starts with an
        /// Unknown role. Guild data stays empty until Load runs.
        /// </summary>
        public GuildManager()
        {
            m_Client         = Singleton<CorgiClient>.Instance;
            m_currentResult  = new GuildRequestResult();
            m_eAuth          = GuildMember.eAuth.Unknown;
        }

        /// <summary>
        /// Subscribes to ChatingManager's static system-message event. Each Awake needs a matching
        /// Destroy: a second Awake without one adds the handler twice, and every message is then
        /// applied twice.
        /// </summary>
        public void Awake()
        {
            ChatingManager.H_OnCallbackChatingSystemMessage += OnCallbackChatingSystemMessage;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void Destroy()
        {
            ChatingManager.H_OnCallbackChatingSystemMessage -= OnCallbackChatingSystemMessage;
        }

        /// <summary>
        /// Clears the guild id and disconnects the chat through OnSetNullGuildID, resets the chat
        /// manager, and forgets the stored chat host and port. After this, ConnectChaitng has no
        /// host until OnLoadChatingServer reads a new one.
        /// </summary>
        public void Reset()
        {
            OnSetNullGuildID();
            Singleton<ChatingManager>.Instance.Reset();
            m_strChatingHost = null;
            m_nChatingPort = 0;
        }

        /// <summary>
        /// Rebuilds every static table, then applies the login JSON when one is given. The order
        /// matters. OnLoadChatingServer reads guild config values and OnLoadGuildInfo reads the
        /// level table, so the spec tables come first. The chat file name uses the guild name, so
        /// the chat server is handled last.
        /// </summary>
        public void Load(JSONObject i_json)
        {
            m_isReady = false;
            OnLoadGuildStaticData();
            if (i_json != null) 
            {
                // The "user" block may set guildId, and OnLoadGuildInfo may then overwrite it with
                // the id inside the guild block when one is present.
                OnLoadUserGuild( i_json );
                OnLoadGuildInfo( i_json, ref m_GuildInfo );
                // Runs after the guild info so that ChatFileName is built from the guild name just
                // loaded.
                OnLoadChatingServer( i_json );
            }
            m_isReady = true;

            Debug.LogWarning("Has Guild : " + HasGuild );
        }

        /// <summary>
        /// Example: guild name "Alpha" gives "chat_Alpha". A null name concatenates as an empty
        /// string and gives "chat_".
        /// </summary>
        string ChatFileName { get { return "chat_" + MyGuildInfo.name; } }
        public void SaveChatFile()
        {
            Singleton<ChatingManager>.Instance.SaveChatingFile(ChatFileName);
        }

        /// <summary>
        /// Copies the player's guild membership fields from the "user" object. A field is written
        /// only when its key holds a valid value of the expected type, so missing keys keep what
        /// was cached before. Nothing happens when "user" is absent.
        /// </summary>
        void OnLoadUserGuild(JSONObject json)
        {
            JSONObject joUser = json["user"];
            if (joUser != null)
            {
                if (CorgiJson.IsValidString(joUser, "guildId")) { m_GuildInfo.guildId = CorgiJson.ParseString(joUser, "guildId"); }
                if (CorgiJson.IsValidLong(joUser, "guildJoinTimestamp")) { m_GuildInfo.guildJoinTimestamp = CorgiJson.ParseLong(joUser, "guildJoinTimestamp"); }
                if (CorgiJson.IsValidLong(joUser, "guildExitTimestamp")) { m_GuildInfo.guildExitTimestamp = CorgiJson.ParseLong(joUser, "guildExitTimestamp"); }
                if (CorgiJson.IsValidLong(joUser, "contributePoint")) { m_GuildInfo.contributePoint = CorgiJson.ParseLong(joUser, "contributePoint"); }
                if (CorgiJson.IsValidInt(joUser, "contributeLevel")) { m_GuildInfo.contributeLevel = CorgiJson.ParseInt(joUser, "contributeLevel"); }
                // Hands the same "user" object to BlessingInfo for the per-user blessing part. The
                // guild-wide part is loaded separately by OnLoadMyGuildInfo.
                m_BlessingInfo.LoadUserBlessing(joUser);
            }
        }

        /// <summary>
        /// Chat server address kept from the last "chatServer" block so that ConnectChaitng can
        /// reconnect later. Reset clears both.
        /// </summary>
        string m_strChatingHost = null;
        int m_nChatingPort = 0;
        /// <summary>
        /// Reads the chat server address and the two timing settings, then starts a chat connection
        /// if none is open. Host and port keep their old values when the keys are missing.
        /// </summary>
        void OnLoadChatingServer(JSONObject json)
        {
            JSONObject jo = json["chatServer"];
            if (jo != null)
            {
                if (CorgiJson.IsValidString(jo, "host")) { m_strChatingHost = CorgiJson.ParseString(jo, "host"); }
                if (CorgiJson.IsValidInt(jo, "port")) { m_nChatingPort = CorgiJson.ParseInt(jo, "port"); }
                // A config key missing from the table reads as 0 through GetGuildConfig.
                Singleton<ChatingManager>.Instance.ReconnectTimeSec = GetGuildConfig("appellationChattingSignal");
                // The table holds milliseconds and the chat manager takes seconds. Example: 500
                // becomes 0.5.
                Singleton<ChatingManager>.Instance.SocketClientUpdateTimeSec = GetGuildConfig("SocketClientUpdateTimeMS") * 0.001f;

                // Connects only when no connection is open and a host is known. The saved chat log
                // for the current guild name is loaded before connecting.
                if (!Singleton<ChatingManager>.Instance.IsConnected && !string.IsNullOrEmpty(m_strChatingHost))
                {
                    Singleton<ChatingManager>.Instance.LoadChatingFile(ChatFileName);
                    Singleton<ChatingManager>.Instance.Connect(m_strChatingHost, m_nChatingPort);
                }
            }
        }

        /// <summary>
        /// Reconnects with the stored host and port when the player has a guild and the chat is not
        /// connected. Unlike OnLoadChatingServer, it does not check for an empty host and does not
        /// load the saved chat file.
        /// </summary>
        public void ConnectChaitng()
        {
            if (HasGuild)
            {
                if (!Singleton<ChatingManager>.Instance.IsConnected)
                {
                    Singleton<ChatingManager>.Instance.Connect(m_strChatingHost, m_nChatingPort);
                }
            }
        }

        /// <summary>
        /// Sets success only when the response carries a valid boolean; otherwise the previous
        /// value stays.
        /// </summary>
        void OnLoadGuildRequestResult(JSONObject json)
        {
            if (CorgiJson.IsValidBool(json, "success")) {	m_currentResult.success = CorgiJson.ParseBool(json, "success"); }
        }
        public void AddListener(object i_cObject )
        {

        }
        public void RemoveListener(object i_cObject)
        {

        }
        /// <summary>
        /// Nulling guildId is what makes HasGuild false. The chat connection details are cleared
        /// and the socket is closed. Name, members and the other cached guild fields are left as
        /// they were.
        /// </summary>
        void OnSetNullGuildID()
        {
            m_GuildInfo.guildId = null;
            Singleton<ChatingManager>.Instance.ClearConnectInfo();
            Singleton<ChatingManager>.Instance.Disconnect();
        }

        /// <summary>
        /// Sets one member's role in the cached member list and re-sorts it. When the new role is
        /// Captain, the first member currently holding Captain is demoted to Member first, so the
        /// list keeps a single captain. Example: A is Captain and B is Officer; OnSetAuth(B,
        /// Captain) makes A a Member and B the Captain. GuildMember must be a reference type,
        /// because the role is changed through the foreach variable.
        /// </summary>
        void OnSetAuth(string i_targetUserID, GuildMember.eAuth i_eAuth)
        {
            // Only the first captain found is demoted, because of the break.
            if (GuildMember.eAuth.Captain == i_eAuth)
            {
                foreach (GuildMember member in m_GuildMemberInfo.aGuildMember)
                {
                    if (GuildMember.eAuth.Captain == member.Auth)
                    {
                        member.Auth = GuildMember.eAuth.Member;
                        break;
                    }
                }
            }

            // Every member is copied into a new list while the target's role is set, then the list
            // is sorted with OnComparison. count and the array are written together so they stay
            // the same length.
            List<GuildMember> lst = new List<GuildMember>();
            foreach (GuildMember member in m_GuildMemberInfo.aGuildMember)
            {
                lst.Add(member);
                if (i_targetUserID == member.Id)
                {
                    member.Auth = i_eAuth;
                }
            }

            lst.Sort(OnComparison);

            m_GuildMemberInfo.count = lst.Count;
            m_GuildMemberInfo.aGuildMember = lst.ToArray();

            // m_eAuth changes only when the target is the player. Changes to other members affect
            // the list alone.
            if (i_targetUserID == Singleton<Player>.Instance.Id) 
            { 
                m_eAuth = i_eAuth; 
            }
        }

        /// <summary>
        /// Static event raised after the guild state has been updated for a chat system message, so
        /// listeners read the new roles and membership.
        /// </summary>
        public delegate void CB_OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm);
        public static event CB_OnCallbackChatingSystemMessage H_OnCallbackChatingSystemMessage;
        /// <summary>
        /// Applies guild chat system messages to the cached guild data, then forwards every
        /// non-history message through the static event, including types this switch does not
        /// handle.
        /// </summary>
        void OnCallbackChatingSystemMessage(ChatingSystemMessage i_csm)
        {
            // History messages are replayed from the saved chat log. Skipping them keeps past
            // exiles, departures and appointments from changing the current state again, and they
            // are not forwarded either.
            if (i_csm.IsHistory) return;

            string myUserID = Singleton<Player>.Instance.Id;

            switch (i_csm.chatingSystemMessageType)
            {
                // An exile message changes local state only when the player is the one exiled.
                case eChatingSystemMessageType.GuildChatExile: 
                    if (myUserID == i_csm.toID) { OnSetNullGuildID(); }
                    break;

                // When the player is the sender of an exit message, the guild id is cleared and
                // the player is removed from the cached member list. Exits by other members leave
                // the list untouched.
                case eChatingSystemMessageType.GuildChatExitGuild: 
                if (myUserID == i_csm.fromID) 
                { 
                    OnSetNullGuildID(); 
                    OnRemoveMember(myUserID, ref m_GuildMemberInfo );
                }
                break;

                // Appointment messages are applied only when fromID is the player, and fromID is
                // also the member whose role is set.
                case eChatingSystemMessageType.GuildChatAppointMember: 
                if (myUserID == i_csm.fromID) 
                { 
                    OnSetAuth(myUserID, GuildMember.eAuth.Member); 
                } 
                break;

                case eChatingSystemMessageType.GuildChatAppointOfficer: 
                if (myUserID == i_csm.fromID) 
                { 
                    OnSetAuth(myUserID, GuildMember.eAuth.Officer);
                }
                break;

                // The sender becomes Captain whoever it is. OnSetAuth demotes the previous captain
                // in the cached list.
                case eChatingSystemMessageType.GuildChatDelegateCaptain: 
                OnSetAuth(i_csm.fromID, GuildMember.eAuth.Captain); 
                break;

                // A new member's entry is dropped from the pending join-request list.
                case eChatingSystemMessageType.GuildChatNewMember:
                    OnRemoveMember(i_csm.fromID, ref m_GuildRequestInfo);
                    break;

                // Refetches the notice with a null callback. Because the request method assigns
                // the event, this also removes any handler a screen had registered for notice
                // results.
                case eChatingSystemMessageType.GuildChangeNotice: 
                    RequestGuildGetChatingNotice(null);
                    break;

                // No state change for this type; the message is still forwarded below.
                case eChatingSystemMessageType.GuildChatMissionClear:
                    break;
            }

            if (H_OnCallbackChatingSystemMessage != null) { H_OnCallbackChatingSystemMessage(i_csm); }
        }

        #region GuildAppoint
        public delegate void CB_OnCallbackGuildAppoint(CodeType resultCode, string userId);
        public event CB_OnCallbackGuildAppoint H_OnCallbackGuildAppoint;
        /// <summary>
        /// Sends a "member" appointment for userId and remembers the target and the role for the
        /// response. The event is shared with RequestGuildAppointOfficer, so the latest callback of
        /// either request receives the result.
        /// </summary>
        public void RequestGuildAppointMember(string userId, CB_OnCallbackGuildAppoint cb)
        {
            H_OnCallbackGuildAppoint = cb;
            Client.Request(new GuildAppoint(MyGuildID, userId, "member", OnCallbackGuildAppoint ));
            m_currentUserId = userId;
            m_currentAuth = GuildMember.eAuth.Member;
        }
        /// <summary>
        /// Same as RequestGuildAppointMember, with the "officer" role string and the Officer role
        /// kept for the response.
        /// </summary>
        public void RequestGuildAppointOfficer(string userId, CB_OnCallbackGuildAppoint cb)
        {
            H_OnCallbackGuildAppoint = cb;
            Client.Request(new GuildAppoint(MyGuildID, userId, "officer", OnCallbackGuildAppoint ));
            m_currentUserId = userId;
            m_currentAuth = GuildMember.eAuth.Officer;
        }
        /// <summary>
        /// On Ok with a "result" object, applies the remembered role to the remembered user in the
        /// cached list. The event fires in every case with the result code and the remembered user
        /// id.
        /// </summary>
        void OnCallbackGuildAppoint(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnSetAuth(m_currentUserId, m_currentAuth);
            }
            OnCallbackGuildAppoint(req.ResultCode, m_currentUserId);
        }
        /// <summary>
        /// Raises the appoint event only when a callback is set. A null callback passed to the
        /// request method makes this a no-op.
        /// </summary>
        void OnCallbackGuildAppoint(CodeType resultCode, string userId)
        {
            if (null != H_OnCallbackGuildAppoint) { H_OnCallbackGuildAppoint(resultCode, userId); }
        }
        #endregion
        #region GuildEditChatingNotice
        public delegate void CB_OnCallbackGuildEditChatingNotice(CodeType resultCode);
        public event CB_OnCallbackGuildEditChatingNotice H_OnCallbackGuildEditChatingNotice;
        /// <summary>
        /// Cuts the notice to at most 256 UTF-16 characters, then Base64-encodes it before sending.
        /// Example: a 300-character notice keeps its first 256 characters. The notice must not be
        /// null, because Length is read directly.
        /// </summary>
        public void RequestGuildEditChatingNotice( string notice ,CB_OnCallbackGuildEditChatingNotice cb )
        {
            const int MAX_LENGTH = 256;
            int nLength = MAX_LENGTH;
            nLength = Mathf.Min(notice.Length, nLength);
            notice = notice.Substring(0, nLength);
            notice = Crypt.EncodeBase64(notice);

            H_OnCallbackGuildEditChatingNotice = cb;
            Client.Request( new GuildEditNotice( notice, OnCallbackGuildEditChatingNotice ));
        }

	    /// <summary>
	    /// Nothing cached changes here. m_GuildInfoChatingNotice is updated only by the get-notice
	    /// response.
	    /// </summary>
	    void OnCallbackGuildEditChatingNotice( CorgiRequest req )
	    {
		    JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
            }
		    OnCallbackGuildEditChatingNotice( req.ResultCode );
	    }

	    void OnCallbackGuildEditChatingNotice( CodeType resultCode )
	    {
		    if( null != H_OnCallbackGuildEditChatingNotice ) { H_OnCallbackGuildEditChatingNotice( resultCode ); }
	    }
        #endregion
        #region GuildGetChatingNotice
        public delegate void CB_OnCallbackGuildGetChatingNotice(CodeType resultCode, GuildInfoChatingNotice info);
        public event CB_OnCallbackGuildGetChatingNotice H_OnCallbackGuildGetChatingNotice;
        GuildInfoChatingNotice m_GuildInfoChatingNotice;
        public GuildInfoChatingNotice GuildInfoChatingNotice { get { return m_GuildInfoChatingNotice; } }
        /// <summary>
        /// A null callback is allowed; the chat system-message handler passes null to refresh the
        /// notice without any listener.
        /// </summary>
        public void RequestGuildGetChatingNotice(CB_OnCallbackGuildGetChatingNotice cb)
        {
            H_OnCallbackGuildGetChatingNotice = cb;
            Client.Request(new GuildGetNotice(OnCallbackGuildGetChatingNotice));
        }

	    /// <summary>
	    /// On success, stores the guild notice decoded from Base64. The callback fires with the
	    /// cached notice in every case, so a failed request or a missing key reports the previous
	    /// notice.
	    /// </summary>
	    void OnCallbackGuildGetChatingNotice( CorgiRequest req )
	    {
		    JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (CorgiJson.IsValidString(json, "guildNotice")) 
                { 
                    try
                    {
                        // The raw text is stored before decoding. If DecodeBase64 throws, the
                        // catch stores the raw text again and logs it, so a notice that is not
                        // Base64 is shown exactly as received.
                        m_GuildInfoChatingNotice.notice = CorgiJson.ParseString(json, "guildNotice");
                        m_GuildInfoChatingNotice.notice = Crypt.DecodeBase64(CorgiJson.ParseString(json, "guildNotice"));
                    }
                    catch
                    {
                        m_GuildInfoChatingNotice.notice = CorgiJson.ParseString(json, "guildNotice");
                        Debug.LogWarning("Not Base64 Message : " + m_GuildInfoChatingNotice.notice);
                    }
                }
            }
		    OnCallbackGuildGetChatingNotice( req.ResultCode, m_GuildInfoChatingNotice );
	    }

	    void OnCallbackGuildGetChatingNotice( CodeType resultCode, GuildInfoChatingNotice info )
	    {
		    if( null != H_OnCallbackGuildGetChatingNotice ) { H_OnCallbackGuildGetChatingNotice( resultCode, info ); }
	    }
        #endregion
        #region GuildCheckFoundable
        public delegate void CB_OnCallbackCheckFoundable(CodeType resultCode, GuildInfoCheckFoundable info);
        public event CB_OnCallbackCheckFoundable H_OnCallbackCheckFoundable;
        /// <summary>
        /// Asks the server whether the player may found a guild. A new info object is built for
        /// each response, so foundable stays false on failure or when the key is missing.
        /// </summary>
        public void RequestCheckFoundable(CB_OnCallbackCheckFoundable cb)
        {
            H_OnCallbackCheckFoundable = cb;
            Client.Request(new GuildCheckFoundable(OnCallbackCheckFoundable));
        }

        void OnCallbackCheckFoundable(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            GuildInfoCheckFoundable info = new GuildInfoCheckFoundable();
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (CorgiJson.IsValidBool(json, "foundable")) {	info.foundable = CorgiJson.ParseBool(json, "foundable"); }
            }
            OnCallbackCheckFoundable(req.ResultCode, info );
        }

        void OnCallbackCheckFoundable(CodeType resultCode, GuildInfoCheckFoundable info)
        {
            if (null != H_OnCallbackCheckFoundable) { H_OnCallbackCheckFoundable(resultCode, info); }
        }
        #endregion
        #region GuildCheckName
        public delegate void CB_OnCallbackCheckGuildName(CodeType resultCode, GuildInfoCheckGuildName info);
        public event CB_OnCallbackCheckGuildName H_OnCallbackCheckGuildName;
        /// <summary>
        /// Checks a guild name with the server. The info is new per response, so success stays
        /// false on failure or when the key is missing.
        /// </summary>
        public void RequestCheckGuildName(string i_strGuildName, CB_OnCallbackCheckGuildName cb)
        {
            H_OnCallbackCheckGuildName = cb;
            Client.Request( new GuildCheckName(i_strGuildName, OnCallbackCheckGuildName));
        }

        void OnCallbackCheckGuildName(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            GuildInfoCheckGuildName info = new GuildInfoCheckGuildName();
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (CorgiJson.IsValidBool(json, "success")) { info.success = CorgiJson.ParseBool(json, "success"); }
            }
            OnCallbackCheckGuildName(req.ResultCode, info);
        }

        void OnCallbackCheckGuildName(CodeType resultCode, GuildInfoCheckGuildName info)
        {
            if (null != H_OnCallbackCheckGuildName) { H_OnCallbackCheckGuildName(resultCode, info); }
        }
        #endregion
        #region GuildCheckMyGuild
        public delegate void CB_OnCallbackGuildCheckMyGuild( CodeType resultCode, string guildId);
        public event CB_OnCallbackGuildCheckMyGuild H_OnCallbackGuildCheckMyGuild;
        /// <summary>
        /// Asks the server for the player's current guild id.
        /// </summary>
        public void RequestGuildCheckMyGuild(CB_OnCallbackGuildCheckMyGuild cb)
        {
            H_OnCallbackGuildCheckMyGuild = cb;
            Client.Request(new GuildCheckMyGuild(OnCallbackGuildCheckMyGuild));
        }

        /// <summary>
        /// Updates the cached guildId only when an Ok response carries one. The callback gets the
        /// cached id either way, so a failure reports the old id.
        /// </summary>
        void OnCallbackGuildCheckMyGuild(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (CorgiJson.IsValidString(json, "guildId")) { m_GuildInfo.guildId = CorgiJson.ParseString(json, "guildId"); }
            }
            OnCallbackGuildCheckMyGuild(req.ResultCode, m_GuildInfo.guildId);
        }

        void OnCallbackGuildCheckMyGuild(CodeType resultCode, string guildId)
        {
            if (null != H_OnCallbackGuildCheckMyGuild) { H_OnCallbackGuildCheckMyGuild(resultCode, guildId); }
        }
        #endregion
        #region GuildDelegate
        public delegate void CB_OnCallbackGuildDelegate( CodeType resultCode, string userId);
        public event CB_OnCallbackGuildDelegate H_OnCallbackGuildDelegate;
        /// <summary>
        /// Hands the captaincy to userId and remembers the target for the response.
        /// </summary>
        public void RequestGuildDelegate(string userId, CB_OnCallbackGuildDelegate cb)
        {
            H_OnCallbackGuildDelegate = cb;
            Client.Request(new GuildDelegate(MyGuildID, userId, OnCallbackGuildDelegate ));
            m_currentUserId = userId;
        }
        /// <summary>
        /// On success, makes the remembered user Captain in the cached list; OnSetAuth demotes the
        /// former captain. The event always reports the remembered id.
        /// </summary>
        void OnCallbackGuildDelegate( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnSetAuth(m_currentUserId, GuildMember.eAuth.Captain);
            }
            OnCallbackGuildDelegate(req.ResultCode, m_currentUserId);
        }
        void OnCallbackGuildDelegate(CodeType resultCode, string userId)
        {
            if (null != H_OnCallbackGuildDelegate) { H_OnCallbackGuildDelegate(resultCode, userId); }
        }
        #endregion
        #region GuildEditInfo
        public delegate void CB_OnCallbackGuildEditInfo(CodeType resultCode);
        public event CB_OnCallbackGuildEditInfo H_OnCallbackGuildEditInfo;
        /// <summary>
        /// Sends the new guild settings and keeps them so that the cache can be updated only after
        /// the server accepts them. policyCode and iconCode must be integer text, because the
        /// handler parses them with int.Parse, which throws otherwise.
        /// </summary>
        public void RequestGuildEditInfo( string policyCode, string iconCode, string desc, string lang, CB_OnCallbackGuildEditInfo cb )
        {
            H_OnCallbackGuildEditInfo = cb;
            Client.Request( new GuildEditInfo(MyGuildID, policyCode, iconCode, desc, lang, OnCallbackGuildEditInfo ));
            m_currentPolicyCode = policyCode;
            m_currentIconCode = iconCode;
            m_currentDesc = desc;
            m_currentLang = lang;
        }
        string m_currentPolicyCode; string m_currentIconCode; string m_currentDesc; string m_currentLang;
        /// <summary>
        /// On Ok with a result, copies the remembered settings into the cached guild info. A failed
        /// request leaves the cache as it was.
        /// </summary>
        void OnCallbackGuildEditInfo( CorgiRequest req)
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                m_GuildInfo.policyCode = int.Parse( m_currentPolicyCode );
                m_GuildInfo.iconCode = int.Parse( m_currentIconCode );
                m_GuildInfo.desc = m_currentDesc;
                m_GuildInfo.lang = m_currentLang;
            }
            OnCallbackGuildEditInfo(req.ResultCode);
        }
        void OnCallbackGuildEditInfo(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildEditInfo) { H_OnCallbackGuildEditInfo(resultCode); }
        }
        #endregion
        #region GuildExile
        public delegate void CB_OnCallbackGuildExile( CodeType resultCode, string userId);
        public event CB_OnCallbackGuildExile H_OnCallbackGuildExile;
        /// <summary>
        /// Exiles userId and remembers the target for the response.
        /// </summary>
        public void RequestGuildExile(string userId, CB_OnCallbackGuildExile cb)
        {
            H_OnCallbackGuildExile = cb;
            Client.Request(new GuildExile(MyGuildID, userId, OnCallbackGuildExile ));
            m_currentUserId = userId;
        }

        /// <summary>
        /// Removes every entry whose Id equals the target and re-sorts the rest. It is used for
        /// both the member list and the pending join-request list. A null array or an empty id
        /// leaves the collection untouched.
        /// </summary>
        void OnRemoveMember(string i_targetUserID, ref GuildMemberInfo i_members)
        {
            if (null == i_members.aGuildMember || string.IsNullOrEmpty(i_targetUserID)) { return; }

            List<GuildMember> lst = new List<GuildMember>();
            foreach (GuildMember member in i_members.aGuildMember)
            {
                if (member.Id != i_targetUserID)
                {
                    lst.Add(member);
                }
            }
            lst.Sort(OnComparison);

            i_members.count = lst.Count;
            i_members.aGuildMember = lst.ToArray();
        }
        /// <summary>
        /// Orders members by the numeric value of their role, then by ct. Ties in both keys compare
        /// equal.
        /// </summary>
        int OnComparison(GuildMember a, GuildMember b)
        {
            if (a.Auth < b.Auth) { return -1; }
            else if (a.Auth > b.Auth) { return 1; }
            else if (a.ct < b.ct) { return -1; }
            else if (a.ct > b.ct) { return 1; }
            return 0;
        }

        /// <summary>
        /// Checks only the result code, not a "result" object. It reads guild info from the whole
        /// response, where OnLoadGuildInfo looks for "guildInfo", then "guild", then the response
        /// itself, and then drops the exiled member from the cached list.
        /// </summary>
        void OnCallbackGuildExile( CorgiRequest req )
        {
            if ( req.ResultCode == CodeType.Ok )
            {
                OnLoadGuildInfo( req.Response, ref m_GuildInfo );
                OnRemoveMember(m_currentUserId, ref m_GuildMemberInfo);
            }
            OnCallbackGuildExile(req.ResultCode, m_currentUserId);
        }
        void OnCallbackGuildExile(CodeType resultCode, string userId)
        {
            if (null != H_OnCallbackGuildExile) { H_OnCallbackGuildExile(resultCode, userId); }
        }
        #endregion
        #region GuildExit
        public delegate void CB_OnCallbackGuildExit(CodeType resultCode);
        public event CB_OnCallbackGuildExit H_OnCallbackGuildExit;
        /// <summary>
        /// Leaves the current guild.
        /// </summary>
        public void RequestGuildExit(CB_OnCallbackGuildExit cb)
        {
            H_OnCallbackGuildExit = cb;
            Client.Request(new GuildExit(OnCallbackGuildExit));
        }

        /// <summary>
        /// On success, clears the guild id, which also disconnects chat. The exit time is taken
        /// from the client's last request timestamp, not from the response.
        /// </summary>
        void OnCallbackGuildExit( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnSetNullGuildID();
                m_GuildInfo.guildExitTimestamp = CorgiTime.lastRequestTimestamp;
            }
            OnCallbackGuildExit(req.ResultCode);
        }

        void OnCallbackGuildExit(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildExit) { H_OnCallbackGuildExit(resultCode); }
        }
        #endregion
        #region GuildFound
        public delegate void CB_OnCallbackGuildFound(CodeType resultCode, GuildInfo guildInfo);
        public event CB_OnCallbackGuildFound H_OnCallbackGuildFound;
        /// <summary>
        /// Founds a new guild with the given settings.
        /// </summary>
        public void RequestGuildFound( string name, string policyCode, string iconCode, string desc, string lang, CB_OnCallbackGuildFound cb )
        {
            H_OnCallbackGuildFound = cb;
            Client.Request(new GuildFound(name, policyCode, iconCode, desc, lang, OnCallbackGuildFound));
        }
        /// <summary>
        /// On success, loads the new guild's info into the player's cache and passes the
        /// "consumeResult" object to Player.UpdateConsumeResult. The callback gets the cached guild
        /// info even on failure.
        /// </summary>
        void OnCallbackGuildFound(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildInfo( json, ref m_GuildInfo );
                JSONObject jo = CorgiJson.ParseObject(json, "consumeResult");
                Singleton<Player>.Instance.UpdateConsumeResult(jo);
            }
            OnCallbackGuildFound(req.ResultCode, MyGuildInfo);
        }

        void OnCallbackGuildFound(CodeType resultCode, GuildInfo guildInfo)
        {
            if (null != H_OnCallbackGuildFound) { H_OnCallbackGuildFound(resultCode, guildInfo); }
        }
        #endregion
        #region MissionInfo

        /// <summary>
        /// Mission objects are created once and reused. Each successful response loads new data
        /// into them rather than replacing them.
        /// </summary>
        GuildContributeMissions m_guildContributeMissions = new GuildContributeMissions();
        public GuildContributeMissions guildContributeMissions { get { return m_guildContributeMissions; } }
        GuildMissions m_guildMissions = new GuildMissions();
        public GuildMissions GetGuildMissions { get { return m_guildMissions; } }

        public delegate void CB_OnCallbackGuildGetGuildMission(CodeType resultCode, GuildMissions guildMissions);
        public event CB_OnCallbackGuildGetGuildMission H_OnCallbackGuildGetGuildMission;
        /// <summary>
        /// Fetches missions for an explicit guildId. OnCallbackGuildInfo also calls this with a
        /// null callback, which clears any listener registered here.
        /// </summary>
        public void RequestGuildGetGuildMission(string guildId, CB_OnCallbackGuildGetGuildMission cb)
        {
            H_OnCallbackGuildGetGuildMission = cb;
            Client.Request(new GuildGetGuildMission(guildId, OnCallbackGuildGetGuildMission));
        }
        void OnCallbackGuildGetGuildMission(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                m_guildMissions.Load(json);
            }
            OnCallbackGuildGetGuildMission(req.ResultCode, m_guildMissions);
        }

        void OnCallbackGuildGetGuildMission(CodeType resultCode, GuildMissions guildMissions)
        {
            if (null != H_OnCallbackGuildGetGuildMission) { H_OnCallbackGuildGetGuildMission(resultCode, guildMissions); }
        }

        public delegate void CB_OnCallbackGuildRewardGuildPersonalMission(CodeType resultCode, GuildMissions guildMissions, GuildInfo guildInfo );
        public event CB_OnCallbackGuildRewardGuildPersonalMission H_OnCallbackGuildRewardGuildPersonalMission;
        /// <summary>
        /// Claims the reward of one personal mission.
        /// </summary>
        public void RequestGuildRewardGuildPersonalMission(string guildPersonalMissionId, CB_OnCallbackGuildRewardGuildPersonalMission cb)
        {
            H_OnCallbackGuildRewardGuildPersonalMission = cb;
            Client.Request(new GuildRewardGuildPersonalMission(guildPersonalMissionId, OnCallbackGuildRewardGuildPersonalMission));
        }
        /// <summary>
        /// On success, applies the contribution, guild experience and reward sub-results, then
        /// reloads missions and guild info from the same result. The callback fires with the cached
        /// missions and guild info in every case.
        /// </summary>
        void OnCallbackGuildRewardGuildPersonalMission(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (json.HasField("contributeResult"))
                {
                    JSONObject joData = json["contributeResult"];

                    // Parsed as int but stored in the long contributePoint field; the "user" block
                    // path parses it as long.
                    if (CorgiJson.IsValidInt(joData, "contributePoint")) { m_GuildInfo.contributePoint = CorgiJson.ParseInt(joData, "contributePoint"); }
                    if (CorgiJson.IsValidInt(joData, "contributeLevel")) { m_GuildInfo.contributeLevel = CorgiJson.ParseInt(joData, "contributeLevel"); }
                }

                if (json.HasField("guildExpResult"))
                {
                    JSONObject joData = json["guildExpResult"];

                    // These exp and level values can be overwritten just below when the result
                    // also holds a guild block with the same keys, because OnLoadGuildInfo runs
                    // last.
                    if (CorgiJson.IsValidInt(joData, "exp")) { m_GuildInfo.exp = CorgiJson.ParseInt(joData, "exp"); }
                    if (CorgiJson.IsValidInt(joData, "level")) { m_GuildInfo.level = CorgiJson.ParseInt(joData, "level"); }
                }

                if (json.HasField("rewardResult"))
                {
                    // The reward part is handed to ApiPostProcessor to apply.
                    ApiPostProcessor.UpdateRewardResult(json["rewardResult"]);
                }

                m_guildMissions.Load(json);
                OnLoadGuildInfo(json, ref m_GuildInfo);
            }
            OnCallbackGuildRewardGuildPersonalMission(req.ResultCode, m_guildMissions, m_GuildInfo);

        }
        void OnCallbackGuildRewardGuildPersonalMission(CodeType resultCode, GuildMissions guildMissions, GuildInfo guildInfo)
        {
            if (null != H_OnCallbackGuildRewardGuildPersonalMission) { H_OnCallbackGuildRewardGuildPersonalMission(resultCode, guildMissions, guildInfo ); }
        }

        #endregion
        #region GuildInfo
        /// <summary>
        /// Cached data for the player's own guild. The public properties expose these fields, which
        /// are rewritten by the guild-info, found, exile, reward and purchase handlers.
        /// </summary>
        GuildInfo m_GuildInfo;
        public GuildInfo MyGuildInfo { get { return m_GuildInfo; } }
        GuildMemberInfo m_GuildMemberInfo;
        public GuildMemberInfo MyGuildMemberInfo { get { return m_GuildMemberInfo; } }
        GuildAchievement m_GuildAchievement = new GuildAchievement();
        public GuildAchievement GuildAchievement { get { return m_GuildAchievement; } }
        GuildAchievement m_GuildAchievementOther = new GuildAchievement();
        public GuildAchievement GuildAchievementOther { get { return m_GuildAchievementOther; } }
        /// <summary>
        /// Holds both the per-user blessing, loaded from the "user" object, and the guild blessing,
        /// loaded from the "guild" object.
        /// </summary>
        BlessingInfo m_BlessingInfo = new BlessingInfo();
        public BlessingInfo BlessingInfo { get { return m_BlessingInfo; } }
        
        public delegate void CB_OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement, BlessingInfo blessing );
        public event CB_OnCallbackGuildInfo H_OnCallbackGuildInfo;
        /// <summary>
        /// Fetches the player's own guild using the cached MyGuildID.
        /// </summary>
        public void RequestGuildInfo(CB_OnCallbackGuildInfo cb)
        {
            H_OnCallbackGuildInfo = cb;
            Client.Request(new Corgi.Protocol.GuildGetInfo(MyGuildID, OnCallbackGuildInfo));
        }

        /// <summary>
        /// Unlike the other handlers, this returns silently without raising the event when the
        /// request, the response or its "result" key is missing.
        /// </summary>
        void OnCallbackGuildInfo(CorgiRequest req)
        {
            if (req == null) return;
            if( req.Response == null ) return;
            if( !req.Response.HasField( "result" ) ) return;
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                // Loads guild info, members, achievements and the guild blessing, then connects to
                // the chat server named in the same result if not already connected.
                OnLoadMyGuildInfo(json);
                OnLoadChatingServer(json);
            }
            // The event fires for both success and failure codes.
            OnCallbackGuildInfo(req.ResultCode, m_GuildInfo, m_GuildMemberInfo, m_GuildAchievement, m_BlessingInfo );
            // Mission data is refreshed after every info response, even a failed one. The null
            // callback removes any listener previously registered for mission results.
            RequestGuildGetGuildMission(MyGuildID, null);      
        }

        /// <summary>
        /// Loads every own-guild section from one result object. The guild blessing reads the
        /// "guild" sub-object, while the other loaders look up their own keys.
        /// </summary>
        void OnLoadMyGuildInfo(JSONObject json)
        {
            OnLoadGuildInfo(json, ref m_GuildInfo);
            OnLoadGuildMemberInfo(json, ref m_GuildMemberInfo);
            OnLoadAchievementInfo(json, ref m_GuildAchievement);
            m_BlessingInfo.LoadGuildBlessing( json["guild"] );
        }

        void OnCallbackGuildInfo(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement, BlessingInfo blessing)
        {
            if (null != H_OnCallbackGuildInfo) { H_OnCallbackGuildInfo(resultCode, info, members, achievement, blessing); }
        }

        /// <summary>
        /// Separate caches for a guild the player is only viewing, so looking at another guild
        /// leaves the player's own guild data untouched.
        /// </summary>
        GuildInfo m_GuildInfoOther;
        GuildMemberInfo m_GuildMemberInfoOther;
        public delegate void CB_OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement );
        public event CB_OnCallbackGuildInfoOther H_OnCallbackGuildInfoOther;
        public void RequestGuildInfoOther(string guildId, CB_OnCallbackGuildInfoOther cb)
        {
            H_OnCallbackGuildInfoOther = cb;
            Client.Request(new Corgi.Protocol.GuildGetInfo(guildId, OnCallbackGuildInfoOther));
        }

        /// <summary>
        /// Loads another guild's data into the separate caches. OnLoadGuildMemberInfo still sets
        /// m_eAuth when the player's id appears in that guild's member list.
        /// </summary>
        void OnCallbackGuildInfoOther(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildInfo( json, ref m_GuildInfoOther );
                OnLoadGuildMemberInfo( json, ref m_GuildMemberInfoOther );
                OnLoadAchievementInfo(json, ref m_GuildAchievementOther);
            }
            OnCallbackGuildInfoOther(req.ResultCode, m_GuildInfoOther, m_GuildMemberInfoOther, m_GuildAchievementOther );
        }

        void OnCallbackGuildInfoOther(CodeType resultCode, GuildInfo info, GuildMemberInfo members, GuildAchievement achievement)
        {
            if (null != H_OnCallbackGuildInfoOther) { H_OnCallbackGuildInfoOther(resultCode, info, members, achievement); }
        }

        /// <summary>
        /// Copies guild fields into o_guildInfo from "guildInfo", else "guild", else the object
        /// itself. Each field is written only when its key is valid, so a partial response keeps
        /// earlier values. Guild lists and single responses share this loader.
        /// </summary>
        void OnLoadGuildInfo( JSONObject json, ref GuildInfo o_guildInfo )
        {
        	JSONObject jaGuild = json["guildInfo"];
            if( null == jaGuild ) jaGuild = json["guild"];
            if (null == jaGuild) jaGuild = json;
	        if( null != jaGuild )
	        {
                if (CorgiJson.IsValidInt(jaGuild, "id")) { o_guildInfo.id = CorgiJson.ParseInt(jaGuild, "id"); }
                if (CorgiJson.IsValidString(jaGuild, "guildId")) { o_guildInfo.guildId = CorgiJson.ParseString(jaGuild, "guildId"); }
                if (CorgiJson.IsValidString(jaGuild, "state")) { o_guildInfo.state = CorgiJson.ParseString(jaGuild, "state"); }
                if (CorgiJson.IsValidString(jaGuild, "name")) { o_guildInfo.name = CorgiJson.ParseString(jaGuild, "name"); }
                if (CorgiJson.IsValidInt(jaGuild, "policyCode")) { o_guildInfo.policyCode = CorgiJson.ParseInt(jaGuild, "policyCode"); }
                if (CorgiJson.IsValidInt(jaGuild, "iconCode")) { o_guildInfo.iconCode = CorgiJson.ParseInt(jaGuild, "iconCode"); }
                if (CorgiJson.IsValidInt(jaGuild, "exp")) { o_guildInfo.exp = CorgiJson.ParseInt(jaGuild, "exp"); }
                if (CorgiJson.IsValidInt(jaGuild, "level")) { o_guildInfo.level = CorgiJson.ParseInt(jaGuild, "level"); }
                if (CorgiJson.IsValidString(jaGuild, "desc")) { o_guildInfo.desc = CorgiJson.ParseString(jaGuild, "desc"); }
                if (CorgiJson.IsValidString(jaGuild, "founder")) { o_guildInfo.founder = CorgiJson.ParseString(jaGuild, "founder"); }
                if (CorgiJson.IsValidInt(jaGuild, "memberCount")) { o_guildInfo.memberCount = CorgiJson.ParseInt(jaGuild, "memberCount"); }
                if (CorgiJson.IsValidString(jaGuild, "ct")) { o_guildInfo.ct = CorgiJson.ParseString(jaGuild, "ct"); }
                if (CorgiJson.IsValidString(jaGuild, "notice")) { o_guildInfo.notice = CorgiJson.ParseString(jaGuild, "notice"); }
                if (CorgiJson.IsValidString(jaGuild, "captainNickname")) { o_guildInfo.captain = CorgiJson.ParseString(jaGuild, "captainNickname"); }
                if (CorgiJson.IsValidInt(jaGuild, "rankingPoint")) { o_guildInfo.rankingPoint = CorgiJson.ParseInt(jaGuild, "rankingPoint"); }
                if (CorgiJson.IsValidLong(jaGuild, "guildGold")) { o_guildInfo.guildGold = CorgiJson.ParseLong(jaGuild, "guildGold"); }
                if (CorgiJson.IsValidLong(jaGuild, "guildGoldCollectAmount")) { o_guildInfo.guildGoldCollectAmount = CorgiJson.ParseLong(jaGuild, "guildGoldCollectAmount"); }
                if (CorgiJson.IsValidLong(jaGuild, "guildGoldLimitTimestamp")) { o_guildInfo.guildGoldLimitTimestamp = CorgiJson.ParseLong(jaGuild, "guildGoldLimitTimestamp"); }
                // The member cap comes from the local level table, looked up before level 0 is
                // raised to 1, so level 0 looks up row 0 and usually yields 0.
                o_guildInfo.memberMaxCount = GetMaxGuildMemberCount(o_guildInfo.level);
                // A missing or zero level is shown as level 1.
                if (o_guildInfo.level == 0) { o_guildInfo.level = 1; }
                // guildRank is read from the outer object, not from the guild block.
                if (CorgiJson.IsValidInt(json, "guildRank")) { o_guildInfo.guildRank = CorgiJson.ParseInt(json, "guildRank"); }
                if (CorgiJson.IsValidString(jaGuild, "lang")) { o_guildInfo.lang = CorgiJson.ParseString(jaGuild, "lang"); }
	        }
            // Logs the resulting guild info.
            o_guildInfo.Print();
        }

        /// <summary>
        /// Replaces the member list only when "members" is present; otherwise the cached list is
        /// kept as it was. The new list is sorted with OnComparison.
        /// </summary>
        void OnLoadGuildMemberInfo(JSONObject json, ref GuildMemberInfo o_guildMemberInfo)
        {
            List<JSONObject> jaGuildMember = null;
        	JSONObject jo = json["members"];
	        if( null != jo )
	        {
		        jaGuildMember = CorgiJson.ParseArray(json, "members");
	        }

            if (null != jaGuildMember)
	        {
                List<GuildMember> lstAdd = new List<GuildMember>();
                foreach (JSONObject joMember in jaGuildMember)
                {
                    GuildMember member = new GuildMember();
			        member.Load( joMember );
                    lstAdd.Add(member);
                    // Whichever member list is loaded, own or other, sets m_eAuth when it contains
                    // the player's id.
                    if (member.Id == Singleton<Player>.Instance.Id) { m_eAuth = member.Auth; }
		        }
                lstAdd.Sort(OnComparison);

                o_guildMemberInfo.count = lstAdd.Count;
                o_guildMemberInfo.aGuildMember = lstAdd.ToArray();
	        }
            o_guildMemberInfo.Print();
        }

        /// <summary>
        /// Lets GuildAchievement parse its own keys from the same result object.
        /// </summary>
        void OnLoadAchievementInfo(JSONObject json, ref GuildAchievement o_guildAchievement)
        {
            o_guildAchievement.Load(json);
        }

        void OnLoadGuildBlessingInfo(JSONObject json, ref GuildBlessing o_GuildBlessing)
        {
            o_GuildBlessing.Load(json);
        }

        /// <summary>
        /// Finds a member's role by nickname using a case-sensitive comparison and returns the
        /// first match. It returns Unknown when no member list is loaded or no member matches.
        /// </summary>
        public GuildMember.eAuth GetGuildAuth(string nickName)
        {
            if (m_GuildMemberInfo.aGuildMember == null ) { return GuildMember.eAuth.Unknown; }
            foreach (GuildMember member in m_GuildMemberInfo.aGuildMember)
            {
                if (member.Name.Equals(nickName))
                {
                    return member.Auth;
                }
            }
            return GuildMember.eAuth.Unknown;
        }

        /// <summary>
        /// Formats a nickname for a normal chat line, without a system-message type.
        /// </summary>
        public string GetColoredNickname(string nickName)
        {
            return GetColoredNickname(nickName, eChatingSystemMessageType.Unknown);
        }

        /// <summary>
        /// Builds the colored chat prefix for a nickname. Example: officer "Player1", not the
        /// player, gives light grey + "Player1" + "[-]" + purple + "(label)[-]" + " " + light grey
        /// + ":[-] ". Each [-] closes the color span opened before it.
        /// </summary>
        public string GetColoredNickname(string nickName, eChatingSystemMessageType eType)
	    {
		    GuildMember.eAuth eAuth = Singleton<GuildManager>.Instance.GetGuildAuth(nickName);
		    // The player is recognized by nickname, not by user id.
		    bool isMe = (Singleton<Player>.Instance.Nickname == nickName);
		    string strAuthColor = string.Empty;
		    string strAuth = string.Empty;

		    switch(eAuth)
		    {
		    case GuildMember.eAuth.Captain:	
			    strAuthColor = CorgiColor.BBC_COLOR_LIGHT_GREY; 
			    strAuth = CorgiString.Format("{0}({1})[-]", CorgiColor.BBC_COLOR_ORANGE,  Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, GuildMember.eAuth.Captain.ToString() ));
			    break;
		    case GuildMember.eAuth.Officer:		
			    strAuthColor = CorgiColor.BBC_COLOR_LIGHT_GREY; 
			    strAuth = CorgiString.Format("{0}({1})[-]", CorgiColor.BBC_COLOR_LIGHT_PURPLE,  Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, GuildMember.eAuth.Officer.ToString() ));
			    break;
		    case GuildMember.eAuth.Member:		
			    strAuthColor = CorgiColor.BBC_COLOR_LIGHT_GREY; 
			    strAuth = string.Empty;
			    break;
		    // Names not found in the member list, including "System", get plain grey and no role
		    // label.
		    default: strAuthColor = CorgiColor.BBC_COLOR_GREY; break;
		    }

		    // The player's own name is yellow but keeps the role label built above.
		    if (isMe) 
		    {
                strAuthColor = CorgiColor.BBC_COLOR_YELLOW;
		    }
		    else if("System" == nickName)
		    {
			    switch(eType)
			    {
                    case eChatingSystemMessageType.GuildChatStartRaid:
                    case eChatingSystemMessageType.GuildChatEndRaid:
                    case eChatingSystemMessageType.GuildChatGiveupRaid:
                        strAuthColor = CorgiColor.BBC_COLOR_LIGHT_RED; 
				        break;

			        case eChatingSystemMessageType.GuildChatDelegateCaptain:
				        strAuthColor = CorgiColor.BBC_COLOR_SEMI_LIGHT_GREY; 
				        break;

			        default:
				        strAuthColor = CorgiColor.BBC_COLOR_LIGHT_GREEN; 
				        break;
			    }

			    return CorgiString.Format("{0}{1} [-]", strAuthColor,  Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "systemText" ));
		    }
            // Common result: name in the role color, the optional colored role label, then a grey
            // colon and a trailing space.
            return CorgiString.Format("{0}{1}[-]{2} {3}:[-] ", strAuthColor, nickName, strAuth, CorgiColor.BBC_COLOR_LIGHT_GREY);
	    }
        #endregion
        #region GuildInvite
        public delegate void CB_OnCallbackGuildInvite( CodeType resultCode );
        public event CB_OnCallbackGuildInvite H_OnCallbackGuildInvite;
        /// <summary>
        /// Sends an invitation to userId. No cached state changes on the response.
        /// </summary>
        public void RequestGuildInvite(string userId, string message, CB_OnCallbackGuildInvite cb)
        {
            H_OnCallbackGuildInvite = cb;
            Client.Request(new GuildInvite(userId, message, OnCallbackGuildInvite));
        }
        void OnCallbackGuildInvite( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
            }
            OnCallbackGuildInvite(req.ResultCode);
        }

        void OnCallbackGuildInvite(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildInvite) { H_OnCallbackGuildInvite(resultCode); }
        }
        #endregion
        #region GuildInviteAccept
        public delegate void CB_OnCallbackGuildInviteAccept( CodeType resultCode );
        public event CB_OnCallbackGuildInviteAccept H_OnCallbackGuildInviteAccept;
        /// <summary>
        /// Accepts the invitation from guildId. The id is kept in m_currentGuildID, which is shared
        /// with RequestGuildInviteDeny.
        /// </summary>
        public void RequestGuildInviteAccept(string guildId, CB_OnCallbackGuildInviteAccept cb)
        {
            H_OnCallbackGuildInviteAccept = cb;
            Client.Request(new GuildInviteAccept(guildId, OnCallbackGuildInviteAccept ));
            m_currentGuildID = guildId;
        }
        string m_currentGuildID = null;
        /// <summary>
        /// On success, the accepted invitation is dropped from the cached invite list and the
        /// joined guild's info is loaded. ERROR_GUILD_NO_INVITE also drops the invitation locally.
        /// </summary>
        void OnCallbackGuildInviteAccept( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnRemoveInvite(m_currentGuildID, ref m_GuildInviteListInfo);
                OnLoadGuildInfo(json, ref m_GuildInfo);
            }
            else if (req.ResultCode == CodeType.ERROR_GUILD_NO_INVITE)
            {
                OnRemoveInvite(m_currentGuildID, ref m_GuildInviteListInfo);
            }
            OnCallbackGuildInviteAccept(req.ResultCode);
        }

        void OnCallbackGuildInviteAccept(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildInviteAccept) { H_OnCallbackGuildInviteAccept(resultCode); }
        }
        #endregion
        #region GuildInviteDeny
        public delegate void CB_OnCallbackGuildInviteDeny( CodeType resultCode );
        public event CB_OnCallbackGuildInviteDeny H_OnCallbackGuildInviteDeny;
        /// <summary>
        /// Declines the invitation from guildId, kept in the same shared m_currentGuildID field.
        /// </summary>
        public void RequestGuildInviteDeny(string guildId, CB_OnCallbackGuildInviteDeny cb)
        {
            H_OnCallbackGuildInviteDeny = cb;
            Client.Request(new GuildInviteDeny(guildId, OnCallbackGuildInviteDeny ));
            m_currentGuildID = guildId;
        }

        /// <summary>
        /// Removes every invitation from the given guild and keeps the remaining order without
        /// sorting. A null array or an empty id leaves the list untouched.
        /// </summary>
        void OnRemoveInvite(string i_currentGuildID, ref GuildInviteListInfo i_Invites )
        {
            if (null == i_Invites.aInviateInfo || string.IsNullOrEmpty(i_currentGuildID)) { return; }

            List<GuildInviteInfo> lst = new List<GuildInviteInfo>();
            foreach (GuildInviteInfo info in i_Invites.aInviateInfo)
            {
                if (info.guildId != i_currentGuildID)
	            {
                    lst.Add(info);
	            }
            }
            i_Invites.count = lst.Count;
            i_Invites.aInviateInfo = lst.ToArray();
        }

        /// <summary>
        /// Drops the declined invitation on success and also on ERROR_GUILD_NO_INVITE; other
        /// failures keep it.
        /// </summary>
        void OnCallbackGuildInviteDeny( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnRemoveInvite(m_currentGuildID, ref m_GuildInviteListInfo);
            }
            else if (req.ResultCode == CodeType.ERROR_GUILD_NO_INVITE)
            {
                OnRemoveInvite(m_currentGuildID, ref m_GuildInviteListInfo);
            }
            OnCallbackGuildInviteDeny(req.ResultCode);
        }

        void OnCallbackGuildInviteDeny(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildInviteDeny) { H_OnCallbackGuildInviteDeny(resultCode); }
        }
        #endregion
        #region GuildInviteList

        GuildInviteListInfo m_GuildInviteListInfo;
        public GuildInviteListInfo MyGuildInviteListInfo { get { return m_GuildInviteListInfo; } }

        public delegate void CB_OnCallbackGuildInviteList(CodeType resultCode, GuildInviteListInfo info );
        public event CB_OnCallbackGuildInviteList H_OnCallbackGuildInviteList;
        /// <summary>
        /// Fetches the invitations the player has received.
        /// </summary>
        public void RequestGuildInviteList(CB_OnCallbackGuildInviteList cb)
        {
            H_OnCallbackGuildInviteList = cb;
            Client.Request(new GuildInviteList(OnCallbackGuildInviteList));
        }

        /// <summary>
        /// Replaces the cached invite list on success and keeps it on failure. Either way the list
        /// is logged and reported.
        /// </summary>
        void OnCallbackGuildInviteList(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                List<JSONObject> jaInviteList = CorgiJson.ParseArray(json, "guildInvites");
                List<GuildInviteInfo> lstInvites = new List<GuildInviteInfo>();
                foreach (JSONObject joInviteInfo in jaInviteList )
                {
                    GuildInviteInfo info = OnLoadInviteInfo(joInviteInfo);
                    lstInvites.Add(info);
                }
                m_GuildInviteListInfo.count = lstInvites.Count;
                m_GuildInviteListInfo.aInviateInfo = lstInvites.ToArray();
            }
            m_GuildInviteListInfo.Print();
            OnCallbackGuildInviteList(req.ResultCode, MyGuildInviteListInfo);
        }

        /// <summary>
        /// Builds one invitation from JSON. A null object gives an invitation with default fields,
        /// and each field is set only when its key holds a valid value.
        /// </summary>
        public GuildInviteInfo OnLoadInviteInfo(JSONObject json)
        {
            GuildInviteInfo info = new GuildInviteInfo();
            if (null == json) return info;
            if (CorgiJson.IsValidInt(json, "id")) { info.id = CorgiJson.ParseInt(json, "id"); }
            if (CorgiJson.IsValidString(json, "guildId")) { info.guildId = CorgiJson.ParseString(json, "guildId"); }
            if (CorgiJson.IsValidString(json, "guildName")) { info.guildName = CorgiJson.ParseString(json, "guildName"); }
            if (CorgiJson.IsValidInt(json, "iconCode")) { info.iconCode = CorgiJson.ParseInt(json, "iconCode"); }
            if (CorgiJson.IsValidString(json, "state")) { info.state = CorgiJson.ParseString(json, "state"); }
            if (CorgiJson.IsValidString(json, "message")) { info.message = CorgiJson.ParseString(json, "message"); }
            if (CorgiJson.IsValidString(json, "ct")) { info.ct = CorgiJson.ParseString(json, "ct"); }
            // inviteTimestamp is kept as text, not converted to a number.
            if (CorgiJson.IsValidString(json, "inviteTimestamp")) { info.inviteTimestamp = CorgiJson.ParseString(json, "inviteTimestamp"); }
            if (CorgiJson.IsValidString(json, "captainId")) { info.captainId = CorgiJson.ParseString(json, "captainId"); }
            if (CorgiJson.IsValidString(json, "captainNickname")) { info.captainNickname = CorgiJson.ParseString(json, "captainNickname"); }
            return info;
        }

        void OnCallbackGuildInviteList(CodeType resultCode, GuildInviteListInfo info)
        {
            if (null != H_OnCallbackGuildInviteList) { H_OnCallbackGuildInviteList(resultCode, info); }
        }
        #endregion
        #region GuildRankingList

        /// <summary>
        /// All guild mark codes in sheet order, filled by OnLoadGuildMark.
        /// </summary>
        long[] m_aGuildMarkCodes = null;

        /// <summary>
        /// Marks available without any achievement, meaning their achievementStepCode is 0.
        /// </summary>
        long[] m_aGuildBaseMarkCodes = null;

        /// <summary>
        /// Guild policy codes in sheet order, filled by OnLoadGuildPolicy.
        /// </summary>
        long[] m_aGuildPolicyCode = null;

        /// <summary>
        /// Cached ranking page. The requested range is written when the request is sent, and the
        /// entries when the response arrives.
        /// </summary>
        GuildRankingInfoList m_GuildRankingInfoList;

        /// <summary>
        /// 구단 랭킹 데이터
        /// </summary>
        public delegate void CB_OnCallbackGuildRankingList(CodeType resultCode, GuildRankingInfoList info);
        public event CB_OnCallbackGuildRankingList H_OnCallbackGuildRankingList;
        /// <summary>
        /// Stores min and max in the cached list at send time, so they change even when the request
        /// then fails.
        /// </summary>
        public void RequestGuildRankingList(int min, int max, CB_OnCallbackGuildRankingList cb)
        {
            H_OnCallbackGuildRankingList = cb;
            Client.Request(new GuildRankingList( min, max, OnCallbackGuildRankingList));
            m_GuildRankingInfoList.minRank = min;
            m_GuildRankingInfoList.maxRank = max;
        }

        /// <summary>
        /// Rebuilds the ranking entries only when "guildRanking" is present. The player's own entry
        /// comes from the cached MyGuildInfo, not from the ranking response.
        /// </summary>
        void OnCallbackGuildRankingList(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                if (CorgiJson.IsValid(json, "guildRanking"))
                {
                    List<JSONObject> lstGuildRankingInfo = CorgiJson.ParseArray(json, "guildRanking");

                    List<GuildRankingInfo> lstRankingInfo = new List<GuildRankingInfo>();
                    foreach (JSONObject joGuildRankingInfo in lstGuildRankingInfo)
                    {
                        GuildRankingInfo info = new GuildRankingInfo();

                        info.Load(joGuildRankingInfo);

                        lstRankingInfo.Add(info);
                    }
                    m_GuildRankingInfoList.count = lstRankingInfo.Count;
                    m_GuildRankingInfoList.aGuildRankingInfo = lstRankingInfo.ToArray();
                    m_GuildRankingInfoList.myGuildRankingInfo = new GuildRankingInfo();
                    m_GuildRankingInfoList.myGuildRankingInfo.Load(MyGuildInfo);                   
                }
            }
            OnCallbackGuildRankingList(req.ResultCode, m_GuildRankingInfoList);
        }

        void OnCallbackGuildRankingList(CodeType resultCode, GuildRankingInfoList info)
        {
            if (null != H_OnCallbackGuildRankingList) { H_OnCallbackGuildRankingList(resultCode, info); }
        }
        #endregion
        #region GuildRequest
        public delegate void CB_OnCallbackGuildRequest(CodeType resultCode );
        public event CB_OnCallbackGuildRequest H_OnCallbackGuildRequest;
        /// <summary>
        /// Sends a join request with a message to guildId. No cached state changes on the response.
        /// </summary>
        public void RequestGuildRequest(string guildId, string message, CB_OnCallbackGuildRequest cb)
        {
            H_OnCallbackGuildRequest = cb;
            Client.Request(new GuildRequest(guildId, message, OnCallbackGuildRequest));
        }

        void OnCallbackGuildRequest( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
            }
            OnCallbackGuildRequest(req.ResultCode);
        }

        void OnCallbackGuildRequest(CodeType resultCode)
        {
            if (null != H_OnCallbackGuildRequest) { H_OnCallbackGuildRequest(resultCode); }
        }
        #endregion
        #region GuildRequestAccept
        public delegate void CB_OnCallbackGuildRequestAccept(CodeType resultCode, string userId);
        public event CB_OnCallbackGuildRequestAccept H_OnCallbackGuildRequestAccept;
        /// <summary>
        /// Accepts userId's join request and remembers the user for the response.
        /// </summary>
        public void RequestGuildRequestAccept(string userId, CB_OnCallbackGuildRequestAccept cb)
        {
            H_OnCallbackGuildRequestAccept = cb;
            Client.Request(new GuildRequestAccept(MyGuildID, userId, OnCallbackGuildRequestAccept ));
            m_currentUserId = userId;
        }

        /// <summary>
        /// On success, adds the new member to the cached member list and connects chat if the
        /// result names a server. The user is removed from the pending request list whatever the
        /// result code.
        /// </summary>
        void OnCallbackGuildRequestAccept( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnAddGuildMember(json, ref m_GuildMemberInfo);
                OnLoadChatingServer(json);
            }
            OnRemoveMember(m_currentUserId, ref m_GuildRequestInfo);
            OnCallbackGuildRequestAccept(req.ResultCode, m_currentUserId);
        }

        /// <summary>
        /// Puts the member from "guildMember" first, followed by the existing members read from
        /// m_GuildMemberInfo, without re-sorting, so the new member stays at index 0 until the next
        /// sort. Nothing changes when "guildMember" is absent.
        /// </summary>
        void OnAddGuildMember(JSONObject json, ref GuildMemberInfo o_guildMemberInfo)
        {
            if (null != json["guildMember"])
            {
                List<GuildMember> lstMember = new List<GuildMember>();

                GuildMember member = new GuildMember();
                member.Load(json["guildMember"]);
                lstMember.Add(member);

                foreach (GuildMember item in m_GuildMemberInfo.aGuildMember)
                {
                    lstMember.Add(item); 
                }

                o_guildMemberInfo.count = lstMember.Count;
                o_guildMemberInfo.aGuildMember = lstMember.ToArray();
            }
            o_guildMemberInfo.Print();
        }

        void OnCallbackGuildRequestAccept(CodeType resultCode, string userId)
        {
            if (null != H_OnCallbackGuildRequestAccept) { H_OnCallbackGuildRequestAccept(resultCode, userId); }
        }
        #endregion
        #region GuildRequestDeny
        public delegate void CB_OnCallbackGuildRequestDeny(CodeType resultCode, string userId);
        public event CB_OnCallbackGuildRequestDeny H_OnCallbackGuildRequestDeny;
        /// <summary>
        /// Rejects userId's join request and remembers the user for the response.
        /// </summary>
        public void RequestGuildRequestDeny(string userId, CB_OnCallbackGuildRequestDeny cb)
        {
            H_OnCallbackGuildRequestDeny = cb;
            Client.Request(new GuildRequestDeny( MyGuildID, userId, OnCallbackGuildRequestDeny));
            m_currentUserId = userId;
        }

        /// <summary>
        /// The user is dropped from the pending request list only on success.
        /// </summary>
        void OnCallbackGuildRequestDeny( CorgiRequest req )
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnRemoveMember(m_currentUserId, ref m_GuildRequestInfo);
            }
            OnCallbackGuildRequestDeny(req.ResultCode, m_currentUserId);
        }

        void OnCallbackGuildRequestDeny(CodeType resultCode, string userId)
        {
            if (null != H_OnCallbackGuildRequestDeny) { H_OnCallbackGuildRequestDeny(resultCode, userId); }
        }
        #endregion
        #region GuildRequestList

        /// <summary>
        /// Pending join requests, stored in the same GuildMemberInfo shape as members so that
        /// OnRemoveMember works on both.
        /// </summary>
        GuildMemberInfo m_GuildRequestInfo;
        public GuildMemberInfo MyGuildRequestInfo { get { return m_GuildRequestInfo; } }

        public delegate void CB_OnCallbackGuildRequestList(CodeType resultCode, GuildMemberInfo info);
        public event CB_OnCallbackGuildRequestList H_OnCallbackGuildRequestList;
        /// <summary>
        /// Fetches pending join requests for the player's guild.
        /// </summary>
        public void RequestGuildRequestList(CB_OnCallbackGuildRequestList cb)
        {
            H_OnCallbackGuildRequestList = cb;
            Client.Request(new GuildRequestList(MyGuildID, OnCallbackGuildRequestList ));
        }

        /// <summary>
        /// Replaces the cached requests on success, in response order, with no sorting.
        /// </summary>
        void OnCallbackGuildRequestList(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                List<JSONObject> jaGuildRequests = CorgiJson.ParseArray(json, "guildRequests");
                List<GuildMember> lstRequests = new List<GuildMember>();
                foreach (JSONObject jo in jaGuildRequests )
                {
                    GuildMember member = new GuildMember();
                    member.Load(jo);
                    lstRequests.Add(member);
                }
                m_GuildRequestInfo.count = lstRequests.Count;
                m_GuildRequestInfo.aGuildMember = lstRequests.ToArray();
            }
            m_GuildRequestInfo.Print();
            OnCallbackGuildRequestList(req.ResultCode, MyGuildRequestInfo);
        }

        void OnCallbackGuildRequestList(CodeType resultCode, GuildMemberInfo info)
        {
            if (null != H_OnCallbackGuildRequestList) { H_OnCallbackGuildRequestList(resultCode, info); }
        }
        #endregion
        #region GuildSearchByName
        public delegate void CB_OnCallbackGuildSearchByName(CodeType resultCode, GuildInfoSearchGuildList info);
        public event CB_OnCallbackGuildSearchByName H_OnCallbackGuildSearchByName;
        /// <summary>
        /// Searches guilds by name. Each response builds a new list, so a failure reports an empty
        /// one.
        /// </summary>
        public void RequestGuildSearchByName(string query, CB_OnCallbackGuildSearchByName cb)
        {
            H_OnCallbackGuildSearchByName = cb;
            Client.Request(new GuildSearchByName(query, OnCallbackGuildSearchByName));
        }

        void OnCallbackGuildSearchByName(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            GuildInfoSearchGuildList info = new GuildInfoSearchGuildList();
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildList(json, ref info);
            }
            OnCallbackGuildSearchByName(req.ResultCode, info );
        }

        void OnCallbackGuildSearchByName(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            if (null != H_OnCallbackGuildSearchByName) { H_OnCallbackGuildSearchByName(resultCode, info); }
        }
        #endregion
        #region GuildSearchByPolicy
        public delegate void CB_OnCallbackGuildSearchByPolicy(CodeType resultCode, GuildInfoSearchGuildList info);
        public event CB_OnCallbackGuildSearchByPolicy H_OnCallbackGuildSearchByPolicy;
        /// <summary>
        /// Searches guilds by policy code. The result is a new list per response and is empty on
        /// failure.
        /// </summary>
        public void RequestGuildSearchByPolicy(long policyCode, CB_OnCallbackGuildSearchByPolicy cb)
        {
            H_OnCallbackGuildSearchByPolicy = cb;
            Client.Request(new GuildSearchByPolicy(policyCode, OnCallbackGuildSearchByPolicy));
        }
        void OnCallbackGuildSearchByPolicy(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            GuildInfoSearchGuildList info = new GuildInfoSearchGuildList();
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildList(json, ref info);
            }
            OnCallbackGuildSearchByPolicy(req.ResultCode, info);
        }

        void OnCallbackGuildSearchByPolicy(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            if (null != H_OnCallbackGuildSearchByPolicy) { H_OnCallbackGuildSearchByPolicy(resultCode, info); }
        }
        #endregion
        #region GuildSearchByLang
        public delegate void CB_OnCallbackGuildSearchByLang(CodeType resultCode, GuildInfoSearchGuildList info);
        public event CB_OnCallbackGuildSearchByLang H_OnCallbackGuildSearchByLang;
        /// <summary>
        /// Searches guilds by language. The result is a new list per response and is empty on
        /// failure.
        /// </summary>
        public void RequestGuildSearchByLang(string lang, CB_OnCallbackGuildSearchByLang cb)
        {
            H_OnCallbackGuildSearchByLang = cb;
            Client.Request(new GuildSearchByLang(lang, OnCallbackGuildSearchByLang));
        }
        void OnCallbackGuildSearchByLang(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            GuildInfoSearchGuildList info = new GuildInfoSearchGuildList();
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildList(json, ref info);
            }
            OnCallbackGuildSearchByLang(req.ResultCode, info);
        }

        void OnCallbackGuildSearchByLang(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            if (null != H_OnCallbackGuildSearchByLang) { H_OnCallbackGuildSearchByLang(resultCode, info); }
        }
        #endregion
        #region SpecGuild

#region Config
        /// <summary>
        /// Guild config values by name, filled by OnLoadGuildConfig.
        /// </summary>
        Dictionary<string, int> m_dicGuildConfig = new Dictionary<string, int>();
        /// <summary>
        /// Returns 0 for a missing key, so callers cannot tell a missing key from a stored 0.
        /// </summary>
        public int GetGuildConfig( string key )
        {
            if (!m_dicGuildConfig.ContainsKey(key)) return 0;
            return m_dicGuildConfig[key];
        }
#endregion
#region Mark
        /// <summary>
        /// Guild mark specs keyed by mark code.
        /// </summary>
        Dictionary<long, SpecGuildMark> m_dicSpecGuildMark = new Dictionary<long, SpecGuildMark>();
        /// <summary>
        /// Narrows the category and sub-category matches to one level, the code modulo 100.
        /// Example: 20307 belongs to level 7.
        /// </summary>
        public int[] GetGuildMarkCodes(GuildAchievementCategory i_category, int i_nSubCategory, int i_level)
        {
            int[] aCodes = GetGuildMarkCodes(i_category, i_nSubCategory);
            List<int>   lstResult = new List<int>();
            foreach (int nCode in aCodes)
            {
                int subCategory = nCode % 100;
                if (subCategory == i_level) { lstResult.Add(nCode); }
            }
            return lstResult.ToArray();
        }

        /// <summary>
        /// Keeps codes of the category whose sub-category, the hundreds pair, matches. Example:
        /// 20307 gives (20307 / 100) % 100 = 3.
        /// </summary>
        public int[] GetGuildMarkCodes(GuildAchievementCategory i_category, int i_nSubCategory )
        {
            int[] aCodes = GetGuildMarkCodes(i_category);
            List<int> lstResult = new List<int>();
            foreach (int nCode in aCodes)
            {
                int subCategory = (nCode / 100) % 100;
                if (subCategory == i_nSubCategory) { lstResult.Add(nCode); }
            }
            return lstResult.ToArray();
        }
        /// <summary>
        /// Keeps codes whose value divided by 10000 equals the category. Example: 20307 gives
        /// category 2. Each long code is cast to int first.
        /// </summary>
        public int[] GetGuildMarkCodes(GuildAchievementCategory i_category)
        {
            List<int> lstResult = new List<int>();

            int nValue;
            foreach (long nCode in m_aGuildMarkCodes)
            {
                nValue = (int)nCode;
                GuildAchievementCategory category = (GuildAchievementCategory)(nValue / 10000);
                if (category == i_category) { lstResult.Add(nValue); }
            }
            return lstResult.ToArray();
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to it also change the cached
        /// codes.
        /// </summary>
        public long[] GetGuildMarkCodes()
        {
            return m_aGuildMarkCodes;
        }

        public long[] GetGuildBaseMarkCodes()
        {
            return m_aGuildBaseMarkCodes;
        }

        /// <summary>
        /// Starts with every base mark, then adds the mark of each accomplished achievement step
        /// that has a spec. Duplicates are not removed.
        /// </summary>
        public long[] GetMyGuildMarkCodes()
        {
            List<long> lstResult = new List<long>();
            int nCodeCount = m_aGuildBaseMarkCodes.Length;
            // 기본 적용 마크
            for (int i = 0; i < nCodeCount; i++)
            {
                lstResult.Add(m_aGuildBaseMarkCodes[i]);
            }
            if (null == GuildAchievement.aGuildAchievementInfo) { return lstResult.ToArray(); }
            int nCount = GuildAchievement.aGuildAchievementInfo.Length;
            // 길드 성과 달성으로 획득한 마크
            for (int i = 0; i < nCount; i++)
            {
                GuildAchievementInfo info = GuildAchievement.aGuildAchievementInfo[i];
                if (null == info) continue;
                if (!info.accomplished) continue;
                SpecGuildAchievementStepInfo stepInfo = GetSpecAchievementStep(info.achievementStepCode);
                if (null == stepInfo) continue;
                lstResult.Add(stepInfo.guildMarkCode);
            }
            return lstResult.ToArray();
        }

        /// <summary>
        /// Returns an empty string when the code has no mark spec.
        /// </summary>
        public string GetGuildMarkIconName(long code)
        {
            SpecGuildMark spec = GetSpecGuildMark(code);
            if (null != spec) { return spec.iconName; }
            return string.Empty;
        }

        public SpecGuildMark GetSpecGuildMark(long code)
        {
            if (!m_dicSpecGuildMark.ContainsKey(code)) { return null; }
            return m_dicSpecGuildMark[code];
        }
#endregion
#region Policy
        /// <summary>
        /// Returns the stored policy code array itself.
        /// </summary>
        public long[] GetGuildPolicyCodes()
        {
            return m_aGuildPolicyCode;
        }
        /// <summary>
        /// Example: code 3 looks up "guildPolicy_name_3" in the guild system strings.
        /// </summary>
        public string GetGuildPolicyString(long code)
        {
            string key = CorgiString.Format("guildPolicy_name_{0}", code);
            return Singleton<CorgiStaticStringData>.Instance.GetGuildSystemString(key);
        }
        /// <summary>
        /// Example: code 3 looks up "guildFeat_mark_3" in the guildSystem string table.
        /// </summary>
        public string GetGuildFeatString(long code)
        {
            string key = CorgiString.Format("guildFeat_mark_{0}", code);
            return Singleton<CorgiStaticStringData>.Instance.GetString( LangStringType.guildSystem, key);
        }
#endregion
#region Exp
        /// <summary>
        /// Guild level rows keyed by level. Each row gives the experience threshold, member and
        /// officer caps, and the benefit codes the level permits.
        /// </summary>
        Dictionary<int, SpecGuildEXP> m_dicExp = new Dictionary<int, SpecGuildEXP>();
        /// <summary>
        /// Uses the cached level and experience of the player's guild.
        /// </summary>
        public GuildExpInfo GetGuildExpInfo()
        {
            return GetGuildExpInfo(MyGuildInfo.level, MyGuildInfo.exp);
        }
        /// <summary>
        /// Example: level 3 with row 2 at 200 and row 3 at 500, and exp 350, gives exp 150, maxExp
        /// 500 and percent 100 * 150 / 300 = 50.
        /// </summary>
        public GuildExpInfo GetGuildExpInfo(int level, int exp )
        {
            // Levels of 0 or below are treated as level 1.
            if( level <= 0 ) level = 1;
            int prevExp = m_dicExp.ContainsKey( level - 1 ) ? m_dicExp[level - 1].exp : 0;
            // When the level has no row, maxExp falls back to the previous threshold. The step
            // size is then 0 and percent stays 0.
            int maxExp = m_dicExp.ContainsKey(level) ? m_dicExp[level].exp : prevExp;
            
            m_GuildExpInfo.level = level;
            m_GuildExpInfo.exp = exp - prevExp;
            m_GuildExpInfo.maxExp = maxExp;

            float  nPercent = 0;
            // Both differences must be positive, which avoids dividing by zero and gives 0 for
            // negative progress.
            if (((exp - prevExp) > 0) && ((maxExp - prevExp) > 0))
            {
                nPercent = 100.0f * (exp - prevExp) / (maxExp - prevExp);
            }
            Debug.LogWarning(">>> GetGuildExpInfo : " + prevExp + " < " + exp + " < " + maxExp + " : " + nPercent );
            m_GuildExpInfo.percent = nPercent;

            // GuildExpInfo is a struct, so the caller gets a copy of the shared scratch value,
            // which the next call overwrites.
            return m_GuildExpInfo;
        }
#endregion

        /// <summary>
        /// Scratch value reused by every GetGuildExpInfo call.
        /// </summary>
        GuildExpInfo m_GuildExpInfo;

#region Guild

        #region Member
        /// <summary>
        /// Returns the index of the first Captain in the sorted member array, or -1 if there is
        /// none. The index is only valid until the list is re-sorted or rebuilt.
        /// </summary>
        public int GetGuildCaptainIndex()
        {
            for (int i = 0; i < m_GuildMemberInfo.count; i++)
            {
                GuildMember info = m_GuildMemberInfo.aGuildMember[i];
                if (GuildMember.eAuth.Captain == info.Auth) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// Indexes of all Officers in the current sorted member array.
        /// </summary>
        public int[] GetGuildOfficerIndex()
        {
            List<int> lstIndex = new List<int>();
            for (int i = 0; i < m_GuildMemberInfo.count; i++)
            {
                GuildMember info = m_GuildMemberInfo.aGuildMember[i];
                if (GuildMember.eAuth.Officer == info.Auth) { lstIndex.Add(i); }
            }
            return lstIndex.ToArray();
        }

        /// <summary>
        /// Indexes of all plain Members in the current sorted member array.
        /// </summary>
        public int[] GetGuildMemberIndex()
        {
            List<int> lstIndex = new List<int>();
            for (int i = 0; i < m_GuildMemberInfo.count; i++)
            {
                GuildMember info = m_GuildMemberInfo.aGuildMember[i];
                if (GuildMember.eAuth.Member == info.Auth) { lstIndex.Add(i); }
            }
            return lstIndex.ToArray();
        }

        /// <summary>
        /// Returns 0 when the level has no row in the level table.
        /// </summary>
        public int GetMaxGuildMemberCount(int nLevel)
        {
            if (!m_dicExp.ContainsKey(nLevel)) { return 0; }
            return m_dicExp[nLevel].memberCount;
        }

        /// <summary>
        /// Returns 0 when the level has no row in the level table.
        /// </summary>
        public int GetMaxGuildOfficerCount(int nLevel)
        {
            if (!m_dicExp.ContainsKey(nLevel)) { return 0; }
            return m_dicExp[nLevel].officerCount;
        }
        #endregion
        #region Found
        /// <summary>
        /// The dungeon to clear comes from config. A missing key gives dungeon code 0.
        /// </summary>
        public bool IsClearGuildFoundConditionDungeon()
        {
            int nDungeonCode = GetGuildConfig("guildFoundConditionDungeonCode");
            bool isClearDungeon = Singleton<Player>.Instance.IsClearNormalDungeon(nDungeonCode);
            return isClearDungeon;
        }
        /// <summary>
        /// Reads the dungeon spec for the configured code and returns "Unknown" when none is found.
        /// The explicit cast throws if the stored data is of another type.
        /// </summary>
        public string GetClearGuildFoundConditionDungeonName()
        {
            int nDungeonCode = GetGuildConfig("guildFoundConditionDungeonCode");
            SpecDungeonInfo spec = (SpecDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", (long)nDungeonCode);
            if (null != spec)
            {
                return spec.name;
            }
            return "Unknown";
        }
        /// <summary>
        /// Compares the player's gold with the config value. A missing config key reads as 0, so
        /// any non-negative gold passes.
        /// </summary>
        public bool IsGuildPromotionGold()
        {
            long nGold = Singleton<Player>.Instance.Gold;
            int nConditionGold = GetGuildConfig("guildPromotionGold");
            return (nGold >= nConditionGold);
        }

        #endregion
#region Auth
        /// <summary>
        /// Checks the player's own role held in m_eAuth.
        /// </summary>
        public bool IsMyGuildAuth(eAuthType i_eType) { return IsGuildAuth(MyAuth, i_eType); }
        /// <summary>
        /// Permission rows keyed by role, filled by OnLoadGuildAuth.
        /// </summary>
        Dictionary<GuildMember.eAuth, SpecGuildAuthority> m_dicSpecGuildAuthority = new Dictionary<GuildMember.eAuth, SpecGuildAuthority>();
        /// <summary>
        /// Looks up the role's permission row and returns the flag for the requested action. Roles
        /// without a row, null rows and eUnknown all give false.
        /// </summary>
        public bool IsGuildAuth(GuildMember.eAuth i_eAuth, eAuthType i_eType)
        {
            if (m_dicSpecGuildAuthority.ContainsKey(i_eAuth))
            {
                SpecGuildAuthority spec = m_dicSpecGuildAuthority[i_eAuth];
                if (null != spec)
                {
                    switch (i_eType)
                    {
                        case eAuthType.eEditInfo: return spec.infoModification;
                        case eAuthType.eGuildManagement: return spec.management;
                        case eAuthType.eRaid: return spec.raid;
                        case eAuthType.eExileOfficer: return spec.banishmentOfficial;
                        case eAuthType.eExileMember: return spec.banishmentOfficial;
                        case eAuthType.eAppointment: return spec.appointment;
                        case eAuthType.eDelegate: return spec.mandate;
                        case eAuthType.eChatingNoticeModification: return spec.noticeModification;
                        case eAuthType.eGuildShopGuild: return spec.guildShopGuild;
                        default:
                            Debug.LogWarning("Can not find Guild Auth Type : " + i_eType);
                            return false;
                    }
                }
            }
            return false;
        }
#endregion
#region Mission
        /// <summary>
        /// Guild mission codes in sheet order and their specs by code.
        /// </summary>
        long[] m_aGuildMissionCodes = null;
        Dictionary<long, SpecGuildMissionInfo> m_dicSpecGuildMissionInfo = new Dictionary<long, SpecGuildMissionInfo>();
        public long[] GetSpecGuildMissionCodes() { return m_aGuildMissionCodes; }
        public SpecGuildMissionInfo GetSpecGuildMission(long code)
        {
            if (!m_dicSpecGuildMissionInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildMissionInfo[code];
        }

        long[] m_aGuildMissionStepCodes = null;
        Dictionary<long, SpecGuildMissionStepInfo> m_dicSpecGuildMissionStepInfo = new Dictionary<long, SpecGuildMissionStepInfo>();
        public long[] GetSpecGuildMissionStepCodes() { return m_aGuildMissionStepCodes; }
        public SpecGuildMissionStepInfo GetSpecGuildMissionStep(long code)
        {
            if (!m_dicSpecGuildMissionStepInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildMissionStepInfo[code];
        }
        /// <summary>
        /// Returns the mission's step codes as a new array, or null when the mission or its step
        /// list is missing.
        /// </summary>
        public long[] GetGuildMissionStepCodes(long codeGuildMission)
        {
            SpecGuildMissionInfo guildMission = GetSpecGuildMission(codeGuildMission);
            if (null == guildMission || null == guildMission.steps) { return null; }
            return guildMission.steps.ToArray();
        }
#endregion
#region PersonalMission
        /// <summary>
        /// Personal mission codes in sheet order and their specs by code.
        /// </summary>
        long[] m_aGuildPersonalMissionInfoCodes = null;
        Dictionary<long, SpecGuildPersonalMissionInfo> m_dicSpecGuildPersonalMissionInfo = new Dictionary<long, SpecGuildPersonalMissionInfo>();
        public long[] GetSpecGuildPersonalMissionCodes() { return m_aGuildPersonalMissionInfoCodes; }
        public SpecGuildPersonalMissionInfo GetSpecGuildPersonalMission(long code)
        {
            if (!m_dicSpecGuildPersonalMissionInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildPersonalMissionInfo[code];
        }

        long[] m_aGuildPersonalMissionStepInfoCodes = null;
        Dictionary<long, SpecGuildPersonalMissionStepInfo> m_dicSpecGuildPersonalMissionStepInfo = new Dictionary<long, SpecGuildPersonalMissionStepInfo>();
        public long[] GetSpecGuildPersonalMissionStepCodes() { return m_aGuildPersonalMissionStepInfoCodes; }
        public SpecGuildPersonalMissionStepInfo GetSpecGuildPersonalMissionStep(long code)
        {
            if (!m_dicSpecGuildPersonalMissionStepInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildPersonalMissionStepInfo[code];
        }
        /// <summary>
        /// Returns the personal mission's step codes as a new array, or null when the mission or
        /// its step list is missing.
        /// </summary>
        public long[] GetGuildPersonalMissionStepCodes(long codeGuildPersonalMission)
        {
            SpecGuildPersonalMissionInfo guildMission = GetSpecGuildPersonalMission(codeGuildPersonalMission);
            if (null == guildMission || null == guildMission.steps) { return null; }
            return guildMission.steps.ToArray();
        }

#endregion
#region Contribution
        /// <summary>
        /// Benefit specs by code. The code array is sorted by requestGuildLevel at load time, so
        /// the filters below return codes in that order.
        /// </summary>
        Dictionary<long, SpecGuildBenefit> m_dicSpecGuildBenefit = new Dictionary<long, SpecGuildBenefit>();
        long[] m_aSpecGuildBenefitCodes = null;
        public long[] GetSpecGuildBenefitCodes() { return m_aSpecGuildBenefitCodes; }
        public SpecGuildBenefit GetSpecGuildBenefit(long code)
        {
            if (!m_dicSpecGuildBenefit.ContainsKey(code)) { return null; }
            return m_dicSpecGuildBenefit[code];
        }
        /// <summary>
        /// Returns null before the benefit table is loaded. Codes without a spec are skipped.
        /// </summary>
        public long[] GetSpecGuildBenefitCodes(GuildBenefitType benefitType)
        {
            if (null == m_aSpecGuildBenefitCodes) return null;
            List<long> lstCodes = new List<long>();
            for (int i = 0; i < m_aSpecGuildBenefitCodes.Length; i++)
            {
                long code = m_aSpecGuildBenefitCodes[i];
                if (!m_dicSpecGuildBenefit.ContainsKey(code)) { continue; }
                SpecGuildBenefit spec = m_dicSpecGuildBenefit[code];
                if (spec.benefitType == benefitType) lstCodes.Add(code);
            }
            return lstCodes.ToArray();
        }
        /// <summary>
        /// Keeps codes of the type whose required guild level is at most the given level. Example:
        /// level 4 includes benefits requiring levels 1 to 4.
        /// </summary>
        public long[] GetSpecGuildBenefitCodes(GuildBenefitType benefitType, int requestGuildLevel )
        {
            if (null == m_aSpecGuildBenefitCodes) return null;
            List<long> lstCodes = new List<long>();
            for (int i = 0; i < m_aSpecGuildBenefitCodes.Length; i++)
            {
                long code = m_aSpecGuildBenefitCodes[i];
                if (!m_dicSpecGuildBenefit.ContainsKey(code)) { continue; }
                SpecGuildBenefit spec = m_dicSpecGuildBenefit[code];
                if ((spec.benefitType == benefitType) && (spec.requestGuildLevel <= requestGuildLevel))
                {
                    lstCodes.Add(code);
                }
            }
            return lstCodes.ToArray();
        }

        /// <summary>
        /// Keeps every code whose required guild level is at most the given level, whatever its
        /// type.
        /// </summary>
        public long[] GetSpecGuildBenefitCodes(int requestGuildLevel)
        {
            if (null == m_aSpecGuildBenefitCodes) return null;
            List<long> lstCodes = new List<long>();
            for (int i = 0; i < m_aSpecGuildBenefitCodes.Length; i++)
            {
                long code = m_aSpecGuildBenefitCodes[i];
                if (!m_dicSpecGuildBenefit.ContainsKey(code)) { continue; }
                SpecGuildBenefit spec = m_dicSpecGuildBenefit[code];
                if ((spec.requestGuildLevel <= requestGuildLevel))
                {
                    lstCodes.Add(code);
                }
            }
            return lstCodes.ToArray();
        }

        /// <summary>
        /// Returns the benefit codes permitted by a level row, using the lower of the contribution
        /// row's benefitOpenGuildLevel and the guild level. It returns null when the benefit table
        /// was never loaded, and an empty array when the contribution row, level row or permitted
        /// list is missing.
        /// </summary>
        public long[] GetMySpecGuildBenefitCodes()
        {
            if (null == m_aSpecGuildBenefitCodes) return null;
            List<long> lstCodes = new List<long>();
            int contributeLevel = MyGuildInfo.contributeLevel;
            SpecGuildContribution specGuildContribution = GetSpecGuildContrbution(contributeLevel);
            if (null == specGuildContribution) { return new long[0]; }
            // Example: benefitOpenGuildLevel 3 with guild level 5 uses row 3; with guild level 2
            // it uses row 2.
            int nMinLevel = Mathf.Min(specGuildContribution.benefitOpenGuildLevel, MyGuildInfo.level);
            if (!m_dicExp.ContainsKey(nMinLevel)) { return new long[0]; }
            if (null == m_dicExp[nMinLevel].permissionBenefitCode) { return new long[0]; }
            return m_dicExp[nMinLevel].permissionBenefitCode.ToArray();
        }
#endregion
#region Achievement
        /// <summary>
        /// Achievement specs by code, with codes in sheet order.
        /// </summary>
        long[] m_aSpecGuildAchievementInfoCodes = null;
        Dictionary<long, SpecGuildAchievementInfo> m_dicSpecGuildAchievementInfo = new Dictionary<long, SpecGuildAchievementInfo>();
        public long[] GetSpecGuildAchievementCodes() { return m_aSpecGuildAchievementInfoCodes; }
        public SpecGuildAchievementInfo GetSpecAchievement(long code)
        {
            if (!m_dicSpecGuildAchievementInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildAchievementInfo[code];
        }

        /// <summary>
        /// Achievement step specs by code, with codes in sheet order.
        /// </summary>
        long[] m_aSpecGuildAchievementInfoStepCodes = null;
        Dictionary<long, SpecGuildAchievementStepInfo> m_dicSpecGuildAchievementStepInfo = new Dictionary<long, SpecGuildAchievementStepInfo>();
        public long[] GetSpecGuildAchievementStepCodes() { return m_aSpecGuildAchievementInfoStepCodes; }
        public SpecGuildAchievementStepInfo GetSpecAchievementStep(long code)
        {
            if (!m_dicSpecGuildAchievementStepInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildAchievementStepInfo[code];
        }

        /// <summary>
        /// Returns step codes of one category in sheet order, or null before the step table is
        /// loaded.
        /// </summary>
        public long[] GetSpecGuildAchievementStepCodes(GuildAchievementCategory category)
        {
            if (null == m_aSpecGuildAchievementInfoStepCodes) { return null; }
            List<long> lstResult = new List<long>();
            for (int i = 0; i < m_aSpecGuildAchievementInfoStepCodes.Length; i++)
            {
                long code = m_aSpecGuildAchievementInfoStepCodes[i];
                if (!m_dicSpecGuildAchievementStepInfo.ContainsKey(code)) { continue; }
                SpecGuildAchievementStepInfo stepSpec = m_dicSpecGuildAchievementStepInfo[code];
                if (stepSpec.category == category) lstResult.Add(code);
            }
            return lstResult.ToArray();
        }
#endregion

#region Shop
        /// <summary>
        /// Shop specs by code. The codes are sorted by priority at load, so both filters return
        /// codes in priority order.
        /// </summary>
        long[] m_aSpecGuildShopCodes = null;
        Dictionary<long, SpecGuildShop> m_dicSpecGuildShop = new Dictionary<long, SpecGuildShop>();
        public long[] GetSpecGuildShopCodes() { return m_aSpecGuildShopCodes; }
        /// <summary>
        /// Returns codes of one shop category, or null before the shop table is loaded.
        /// </summary>
        public long[] GetSpecGuildShopCodes(GuildShopCategory category)
        {
            if (null == m_aSpecGuildShopCodes) { return null; }
            List<long> lstResult = new List<long>();
            for (int i = 0; i < m_aSpecGuildShopCodes.Length; i++)
            {
                long code = m_aSpecGuildShopCodes[i];
                if (!m_dicSpecGuildShop.ContainsKey(code)) { continue; }
                SpecGuildShop spec = m_dicSpecGuildShop[code];
                if (spec.category == category) lstResult.Add(code);
            }
            return lstResult.ToArray();
        }

        /// <summary>
        /// Returns codes of one item type, or null before the shop table is loaded.
        /// </summary>
        public long[] GetSpecGuildShopCodes(GuildShopItemType itemType)
        {
            if (null == m_aSpecGuildShopCodes) { return null; }
            List<long> lstResult = new List<long>();
            for (int i = 0; i < m_aSpecGuildShopCodes.Length; i++)
            {
                long code = m_aSpecGuildShopCodes[i];
                if (!m_dicSpecGuildShop.ContainsKey(code)) { continue; }
                SpecGuildShop spec = m_dicSpecGuildShop[code];
                if (spec.itemType == itemType) lstResult.Add(code);
            }
            return lstResult.ToArray();
        }

        public SpecGuildShop GetSpecGuildShop(long code)
        {
            if (!m_dicSpecGuildShop.ContainsKey(code)) { return null; }
            return m_dicSpecGuildShop[code];
        }
#endregion
#endregion
#region Blessing
        /// <summary>
        /// Blessing specs by code, with codes in sheet order.
        /// </summary>
        Dictionary<long, SpecBlessingInfo> m_dicSpecBlessingInfo = new Dictionary<long, SpecBlessingInfo>();
        long[] m_aSpecBlessingInfoCodes = null;
        public long[] GetSpecBlessingInfoCodes() { return m_aSpecBlessingInfoCodes; }
        public SpecBlessingInfo GetSpecBlessingInfo(long code)
        {
            if (!m_dicSpecBlessingInfo.ContainsKey(code)) { return null; }
            return m_dicSpecBlessingInfo[code];
        }

        /// <summary>
        /// Guild blessing specs by code, with codes in sheet order.
        /// </summary>
        Dictionary<long, SpecGuildBlessingInfo> m_dicSpecGuildBlessingInfo = new Dictionary<long, SpecGuildBlessingInfo>();
        long[] m_aSpecGuildBlessingInfoCodes = null;
        public long[] GetSpecGuildBlessingInfoCodes() { return m_aSpecGuildBlessingInfoCodes; }
        public SpecGuildBlessingInfo GetSpecGuildBlessingInfo(long code)
        {
            if (!m_dicSpecGuildBlessingInfo.ContainsKey(code)) { return null; }
            return m_dicSpecGuildBlessingInfo[code];
        }
#endregion
#region Language
        /// <summary>
        /// Guild language specs by code, with codes in sheet order.
        /// </summary>
        Dictionary<long, SpecGuildLanguage> m_dicSpecGuildLanguage = new Dictionary<long, SpecGuildLanguage>();
        long[] m_aGuildLanguageCode = null;
        public SpecGuildLanguage GetSpecGuildLanguage(long code) 
        { 
            if (!m_dicSpecGuildLanguage.ContainsKey(code)) { return null; }
            return m_dicSpecGuildLanguage[code];
        }

        /// <summary>
        /// Scans the language codes in sheet order and returns the first spec whose contryCode
        /// matches exactly, or null when none does.
        /// </summary>
        public SpecGuildLanguage GetSpecGuildLanguage(string contryCode)
        {
            for (int i = 0; i < m_aGuildLanguageCode.Length; i++)
            {
                long code = m_aGuildLanguageCode[i];
                SpecGuildLanguage spec = GetSpecGuildLanguage(code);
                if (null != spec)
                {
                    if (spec.contryCode == contryCode) { return spec; }
                }
            }
            return null;
        }

        public long[] GetSpecGuildLanguageCodes(){ return m_aGuildLanguageCode; }
#endregion

#region OnLoad
        /// <summary>
        /// Builds the config dictionary by name. For duplicate names the first row wins.
        /// </summary>
        void OnLoadGuildConfig()
        {
            m_dicGuildConfig.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_CONFIG);
            if( null == lstStaticSpecData ) { return; }
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildConfig spec = staticSpec as SpecGuildConfig;
                if (null != spec)
                {
                    if (!m_dicGuildConfig.ContainsKey(spec.name))
                    {
                        m_dicGuildConfig.Add( spec.name, spec.value );
                    }
                }
            }

        }

        /// <summary>
        /// Builds the mark dictionary and the all-marks and base-marks arrays. A missing sheet
        /// clears the dictionary but leaves the arrays from any earlier load, and a duplicate code
        /// makes Dictionary.Add throw.
        /// </summary>
        void OnLoadGuildMark()
        {
            m_dicSpecGuildMark.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_MARK);
            if( null == lstStaticSpecData ) { return; }
            List<long> lstGuildMarkCodes = new List<long>();
            List<long> lstGuildBaseMarkCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildMark spec = staticSpec as SpecGuildMark;
                if (null == spec) { continue; }
                lstGuildMarkCodes.Add(spec.code);
                // Marks with no achievement step are base marks, which every guild shows.
                if (spec.achievementStepCode == 0) { lstGuildBaseMarkCodes.Add(spec.code); }
                m_dicSpecGuildMark.Add(spec.code, spec);
            }
            m_aGuildMarkCodes = lstGuildMarkCodes.ToArray();
            m_aGuildBaseMarkCodes = lstGuildBaseMarkCodes.ToArray();
        }
        /// <summary>
        /// Replaces the policy code array only when the sheet exists; there is no dictionary to
        /// clear.
        /// </summary>
        void OnLoadGuildPolicy()
        {
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_POLICY);
            if( null == lstStaticSpecData ) { return; }
            List<long> lstGuildPolicyCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildPolicy spec = staticSpec as SpecGuildPolicy;
                if (null == spec) { continue; }
                lstGuildPolicyCodes.Add(spec.code);
            }
            m_aGuildPolicyCode = lstGuildPolicyCodes.ToArray();
        }
        /// <summary>
        /// Builds the level table. For duplicate levels the first row wins.
        /// </summary>
        void OnLoadGuildEXP()
        {
            m_dicExp.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_EXP);
            if( null == lstStaticSpecData ) { return; }
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildEXP spec = staticSpec as SpecGuildEXP;
                if (null == spec) { continue; }
                if (!m_dicExp.ContainsKey(spec.level))
                {
                    m_dicExp.Add(spec.level, spec);
                }
            }
        }
        /// <summary>
        /// Converts each row's auth text to a GuildMember.eAuth value and keys the row by it. For
        /// duplicate roles the first row is kept and a warning is logged.
        /// </summary>
        void OnLoadGuildAuth()
        {
            m_dicSpecGuildAuthority.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_AUTHORITY);
            if( null == lstStaticSpecData ) { return; }
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildAuthority spec = staticSpec as SpecGuildAuthority;
                if (null == spec) { continue; }
                GuildMember.eAuth eAuth = (GuildMember.eAuth)(int)CorgiSpecHelper.ParseEnum(typeof(GuildMember.eAuth), spec.auth);
                Debug.LogWarning(spec.auth + "/" + eAuth + ":" + spec.raid);
		        if( false == m_dicSpecGuildAuthority.ContainsKey( eAuth ) )
		        {
			        m_dicSpecGuildAuthority.Add( eAuth, spec );
		        }
		        else
		        {
                    Debug.LogWarning("Authority with the same key already exists in the dictionary. : " + eAuth);
		        }
            }
        }
        /// <summary>
        /// Loads four sheets in turn: mission info, mission steps, personal missions and personal
        /// mission steps. A missing sheet returns at once, so the dictionaries and arrays of the
        /// later sheets keep their earlier contents. A duplicate code makes Dictionary.Add throw.
        /// </summary>
        void OnLoadGuildMission()
        {
            m_dicSpecGuildMissionInfo.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_MISSION_INFO);
            if (null == lstStaticSpecData) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildMissionInfo spec = staticSpec as SpecGuildMissionInfo;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecGuildMissionInfo.Add(spec.code, spec);
            }
            m_aGuildMissionCodes = lstCodes.ToArray();

            m_dicSpecGuildMissionStepInfo.Clear();
            List<StaticSpecData> lstSpecGuildMissionStepInfo = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_MISSION_STEP_INFO);
            if (null == lstSpecGuildMissionStepInfo) { return; }
            List<long> lstStepCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecGuildMissionStepInfo)
            {
                SpecGuildMissionStepInfo spec = staticSpec as SpecGuildMissionStepInfo;
                if (null == spec) { continue; }
                lstStepCodes.Add(spec.code);
                m_dicSpecGuildMissionStepInfo.Add(spec.code, spec);
            }
            m_aGuildMissionStepCodes = lstStepCodes.ToArray();
    
            m_dicSpecGuildPersonalMissionInfo.Clear();
            List<StaticSpecData> lstSpecPersonalMissionInfo = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_PERSONAL_MISSION_INFO);
            if (null == lstSpecPersonalMissionInfo) { return; }
            List<long> lstPersonalCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecPersonalMissionInfo)
            {
                SpecGuildPersonalMissionInfo spec = staticSpec as SpecGuildPersonalMissionInfo;
                if (null == spec) { continue; }
                lstPersonalCodes.Add(spec.code);
                m_dicSpecGuildPersonalMissionInfo.Add(spec.code, spec);
            }
            m_aGuildPersonalMissionInfoCodes = lstPersonalCodes.ToArray();

            m_dicSpecGuildPersonalMissionStepInfo.Clear();
            List<StaticSpecData> lstSpecPersonalMissionStepInfo = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_PERSONAL_MISSION_STEP_INFO);
            if (null == lstSpecPersonalMissionStepInfo) { return; }
            List<long> lstPersonalStepCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecPersonalMissionStepInfo)
            {
                SpecGuildPersonalMissionStepInfo spec = staticSpec as SpecGuildPersonalMissionStepInfo;
                if (null == spec) { continue; }
                lstPersonalStepCodes.Add(spec.code);
                m_dicSpecGuildPersonalMissionStepInfo.Add(spec.code, spec);
            }
            m_aGuildPersonalMissionStepInfoCodes = lstPersonalStepCodes.ToArray();
        }
        /// <summary>
        /// Builds the benefit dictionary, then sorts the codes by required guild level. List.Sort
        /// is not stable, so codes with equal levels may not keep sheet order.
        /// </summary>
        void OnLoadGuildBenefit()
        {
            m_dicSpecGuildBenefit.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_BENEFIT);
            if (null == lstStaticSpecData) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildBenefit spec = staticSpec as SpecGuildBenefit;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecGuildBenefit.Add(spec.code, spec);
            }

            lstCodes.Sort(OnComparisonGuildBenefitCode);
            m_aSpecGuildBenefitCodes = lstCodes.ToArray();
        }

        /// <summary>
        /// Orders benefit codes by required guild level. A code without a spec compares equal to
        /// anything.
        /// </summary>
        int OnComparisonGuildBenefitCode(long a, long b)
        {
            SpecGuildBenefit aSpec = GetSpecGuildBenefit(a);
            SpecGuildBenefit bSpec = GetSpecGuildBenefit(b);
            if (null == aSpec || null == bSpec) return 0;
            if (aSpec.requestGuildLevel < bSpec.requestGuildLevel) { return -1; }
            else if (aSpec.requestGuildLevel > bSpec.requestGuildLevel) { return 1; }
            return 0;
        }

        /// <summary>
        /// Contribution rows keyed by contribution level.
        /// </summary>
        Dictionary<long, SpecGuildContribution> m_dicSpecGuildContribution = new Dictionary<long, SpecGuildContribution>();
        /// <summary>
        /// Returns null when the level has no row.
        /// </summary>
        public SpecGuildContribution GetSpecGuildContrbution( int contributeLevel )
        {
            if( m_dicSpecGuildContribution.ContainsKey(contributeLevel)) 
            { 
                return m_dicSpecGuildContribution[contributeLevel]; 
            }
            return null;
        }

        GuildContrbutionInfo m_GuildContributionInfo;
        public GuildContrbutionInfo GetGuildContrbutionInfo(int level, int contributePoint)
        {
            // Level 0 is treated as level 1, and level 1 always has a baseline of 0, even when a
            // row for level 0 exists.
            if (level == 0) { level = 1; }
            // The baseline is read from the contribution table row for level - 1. A missing row
            // gives a baseline of 0.
            long normalContributePoint = (level != 1 && m_dicSpecGuildContribution.ContainsKey(level - 1)) ? m_dicSpecGuildContribution[level - 1].contributePoint : 0;
            // When the current level has no row, the maximum falls back to the baseline.
            long upContributePoint = m_dicSpecGuildContribution.ContainsKey(level) ? m_dicSpecGuildContribution[level].contributePoint : normalContributePoint;
            m_GuildContributionInfo.level = level;
            m_GuildContributionInfo.contributePoint = contributePoint - normalContributePoint;
            m_GuildContributionInfo.maxContributePoint = upContributePoint;
            // Example: level 2, contribution table level 1 = 500, level 2 = 1000, player
            // points 750. That gives contributePoint 250, maxContributePoint 1000 and percent 25.
            // A zero relative point count gives 0 without dividing.
            m_GuildContributionInfo.percent = (m_GuildContributionInfo.contributePoint != 0) ? (float)m_GuildContributionInfo.contributePoint / (float)m_GuildContributionInfo.maxContributePoint * 100f : 0;
            // GuildContrbutionInfo is a struct, so the caller gets a copy of the shared scratch
            // value.
            return m_GuildContributionInfo;
        }

        /// <summary>
        /// Contribution levels in sheet order, filled by OnLoadGuildContribution.
        /// </summary>
        long[] m_aSpecGuildContributionCodes = null;
        /// <summary>
        /// Keys contribution rows by their level. A duplicate level makes Dictionary.Add throw.
        /// </summary>
        void OnLoadGuildContribution()
        {
            m_dicSpecGuildContribution.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_CONTRIBUTION);
            if (null == lstStaticSpecData) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildContribution spec = staticSpec as SpecGuildContribution;
                if (null == spec) { continue; }
                lstCodes.Add(spec.level);
                m_dicSpecGuildContribution.Add(spec.level, spec);
            }
            m_aSpecGuildContributionCodes = lstCodes.ToArray();
        }

        /// <summary>
        /// Loads achievement info and then achievement steps. A missing info sheet returns before
        /// the step table is touched.
        /// </summary>
        void OnLoadGuildAchievement()
        {
            m_dicSpecGuildAchievementInfo.Clear();
            List<StaticSpecData> lstSpecAchievment = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_ACHIEVEMENT_INFO);
            if (null == lstSpecAchievment) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecAchievment)
            {
                SpecGuildAchievementInfo spec = staticSpec as SpecGuildAchievementInfo;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecGuildAchievementInfo.Add(spec.code, spec);
            }
            m_aSpecGuildAchievementInfoCodes = lstCodes.ToArray();
            m_dicSpecGuildAchievementStepInfo.Clear();
            List<StaticSpecData> lstSpecAchievmentStep = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_ACHIEVEMENT_STEP_INFO);
            if (null == lstSpecAchievmentStep) { return; }
            List<long> lstCodesStep = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecAchievmentStep)
            {
                SpecGuildAchievementStepInfo spec = staticSpec as SpecGuildAchievementStepInfo;
                if (null == spec) { continue; }
                lstCodesStep.Add(spec.code);
                m_dicSpecGuildAchievementStepInfo.Add(spec.code, spec);
            }
            m_aSpecGuildAchievementInfoStepCodes = lstCodesStep.ToArray();

        }

        /// <summary>
        /// Builds the shop dictionary and sorts the codes by priority, with the same instability
        /// for equal priorities as the benefit sort.
        /// </summary>
        void OnLoadGuildShop()
        {
            m_dicSpecGuildShop.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_SHOP);
            if (null == lstStaticSpecData) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildShop spec = staticSpec as SpecGuildShop;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecGuildShop.Add(spec.code, spec);
            }
            lstCodes.Sort(OnComparisonGuildShopCode);
            m_aSpecGuildShopCodes = lstCodes.ToArray(); 
        }

        /// <summary>
        /// Orders shop codes by ascending priority. A missing spec compares equal.
        /// </summary>
        int OnComparisonGuildShopCode(long a, long b)
        {
            SpecGuildShop aSpec = GetSpecGuildShop(a);
            SpecGuildShop bSpec = GetSpecGuildShop(b);
            if (null == aSpec || null == bSpec) return 0;
            if (aSpec.priority < bSpec.priority) { return -1; }
            else if (aSpec.priority > bSpec.priority) { return 1; }
            return 0;
        }

        /// <summary>
        /// Loads blessing info, then guild blessing info. A missing first sheet leaves the guild
        /// blessing data from any earlier load.
        /// </summary>
        void OnLoadBlessing()
        {
            m_dicSpecBlessingInfo.Clear();
            List<StaticSpecData> lstSpecBlessing = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.BLESSING_INFO);
            if (null == lstSpecBlessing) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecBlessing)
            {
                SpecBlessingInfo spec = staticSpec as SpecBlessingInfo;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecBlessingInfo.Add(spec.code, spec);
            }
            m_aSpecBlessingInfoCodes = lstCodes.ToArray();

            m_dicSpecGuildBlessingInfo.Clear();
            List<StaticSpecData> lstSpecGuildBlessing = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_BLESSING_INFO);
            if (null == lstSpecGuildBlessing) { return; }
            List<long> lstGuildCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstSpecGuildBlessing)
            {
                SpecGuildBlessingInfo spec = staticSpec as SpecGuildBlessingInfo;
                if (null == spec) { continue; }
                lstGuildCodes.Add(spec.code);
                m_dicSpecGuildBlessingInfo.Add(spec.code, spec);
            }
            m_aSpecGuildBlessingInfoCodes = lstGuildCodes.ToArray();
        }

        /// <summary>
        /// Builds the language dictionary and code array. A duplicate code makes Dictionary.Add
        /// throw.
        /// </summary>
        void OnLoadGuildLanguage()
        {
            m_dicSpecGuildLanguage.Clear();
            List<StaticSpecData> lstStaticSpecData = (List<StaticSpecData>)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.GUILD_LANGUAGE);
            if (null == lstStaticSpecData) { return; }
            List<long> lstCodes = new List<long>();
            foreach (StaticSpecData staticSpec in lstStaticSpecData)
            {
                SpecGuildLanguage spec = staticSpec as SpecGuildLanguage;
                if (null == spec) { continue; }
                lstCodes.Add(spec.code);
                m_dicSpecGuildLanguage.Add(spec.code, spec);
            }
            m_aGuildLanguageCode = lstCodes.ToArray();
        }

        /// <summary>
        /// Rebuilds every static guild table from CorgiStaticData. Load calls this each time it
        /// runs, before any login data is applied.
        /// </summary>
        void OnLoadGuildStaticData()
        {
            OnLoadGuildConfig();
            OnLoadGuildMark();
            OnLoadGuildPolicy();
            OnLoadGuildEXP();
            OnLoadGuildAuth();
            OnLoadGuildMission();
            OnLoadGuildBenefit();
            OnLoadGuildContribution();
            OnLoadGuildAchievement();
            OnLoadGuildShop();
            OnLoadBlessing();
            OnLoadGuildLanguage();
        }
#endregion

        void OnTest()
        {
            Debug.LogWarning("GetGuildMarkCodes : " + GetGuildMarkCodes().Length );
            Debug.LogWarning("GetGuildBaseMarkCodes : " + GetGuildBaseMarkCodes().Length );
        }
        #endregion
#region ItemChanges
        /// <summary>
        /// Item changes from the most recent successful store purchase that carried "itemChanges".
        /// </summary>
        ItemChanges m_itemChanges;
        public ItemChanges itemChanges { get { return m_itemChanges; } }
#endregion
#region GuildStoreInfo
        /// <summary>
        /// Store state object created once; responses load into it in place.
        /// </summary>
        GuildStoreInfo m_GuildStoreInfo = new GuildStoreInfo();
        public GuildStoreInfo GuildStoreInfo { get { return m_GuildStoreInfo; } }
        
        public delegate void CB_OnCallbackGuildGetGuildStoreInfo(CodeType resultCode, GuildStoreInfo store);
        public event CB_OnCallbackGuildGetGuildStoreInfo H_OnCallbackGuildGetGuildStoreInfo;
        /// <summary>
        /// Fetches the guild store contents.
        /// </summary>
        public void RequestGuildGetGuildStoreInfo(CB_OnCallbackGuildGetGuildStoreInfo cb)
        {
            H_OnCallbackGuildGetGuildStoreInfo = cb;
            Client.Request(new GuildGetGuildStoreInfo(OnCallbackGuildGetGuildStoreInfo));
        }
        /// <summary>
        /// Loads the store lists on success and reports the cached store either way.
        /// </summary>
        void OnCallbackGuildGetGuildStoreInfo(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildShopInfo(json, ref m_GuildStoreInfo );
            }
            OnCallbackGuildGetGuildStoreInfo(req.ResultCode, m_GuildStoreInfo );
        }

        void OnCallbackGuildGetGuildStoreInfo(CodeType resultCode, GuildStoreInfo store)
        {
            if (null != H_OnCallbackGuildGetGuildStoreInfo) { H_OnCallbackGuildGetGuildStoreInfo(resultCode, store); }
        }

        /// <summary>
        /// Handles both a full store list and a single changed item, separately for guild items and
        /// personal items. A full list reuses the existing array and item objects when the length
        /// matches; otherwise it allocates a new array. A single item replaces the entry with the
        /// same guildStoreCode or is appended.
        /// </summary>
        void OnLoadGuildShopInfo(JSONObject json, ref GuildStoreInfo info)
        {
            if (CorgiJson.IsValid(json, "guildItems"))
            {
                List<JSONObject> lstJoGuildItem = CorgiJson.ParseArray(json, "guildItems");
                int nCount = lstJoGuildItem.Count;
                // Example: a cached array of 3 and a response of 3 loads into the same objects; a
                // response of 4 allocates a new array of 4.
                if (null == info.guildItems || info.guildItems.Length != nCount) { info.guildItems = new GuildItem[nCount]; }
                for (int i = 0; i < nCount; i++)
                {
                    JSONObject joGuildItem = lstJoGuildItem[i];
                    if (null == info.guildItems[i]) { info.guildItems[i] = new GuildItem(); }
                    info.guildItems[i].Load(joGuildItem);
                    info.guildItems[i].Print();
                }
            }
            else if (CorgiJson.IsValid(json, "guildItem"))
            {
                // Example: cached codes 11, 12 and 13 with an incoming code 12 replace index 1; an
                // incoming code 14 builds a new array of 4 with it last.
                JSONObject joGuildItem = CorgiJson.ParseObject(json, "guildItem");
                GuildItem item = new GuildItem();
                item.Load(joGuildItem);
                int nCount = info.guildItems.Length;
                int nIndex = -1;
                for (int i = 0; i < nCount; i++)
                {
                    if (null == info.guildItems[i]) { continue; }
                    if (info.guildItems[i].guildStoreCode == item.guildStoreCode)
                    {
                        nIndex = i;
                        break;
                    }
                }
                if (nIndex != -1)
                {
                    info.guildItems[nIndex] = item;
                }
                else if (nIndex == -1)
                {
                    // Appending copies the old entries into an array one element longer.
                    GuildItem[] aItem = new GuildItem[nCount + 1];
                    for (int i = 0; i < nCount; i++)
                    {
                        aItem[i] = info.guildItems[i];
                    }
                    aItem[nCount] = item;
                    info.guildItems = aItem;
                }
            }

            // Personal items are checked independently of guild items, so one response can update
            // both lists.
            if (CorgiJson.IsValid(json, "guildPersonalItems"))
            {
                List<JSONObject> lstJoGuildPersonalItem = CorgiJson.ParseArray(json, "guildPersonalItems");
                int nCount = lstJoGuildPersonalItem.Count;
                if (null == info.guildPersonalItem || info.guildPersonalItem.Length != nCount) { info.guildPersonalItem = new GuildPersonalItem[nCount]; }
                for (int i = 0; i < nCount; i++)
                {
                    JSONObject joGuildItem = lstJoGuildPersonalItem[i];
                    if (null == info.guildPersonalItem[i]) { info.guildPersonalItem[i] = new GuildPersonalItem(); }
                    info.guildPersonalItem[i].Load(joGuildItem);
                    info.guildPersonalItem[i].Print();
                }
            }
            else if (CorgiJson.IsValid(json, "guildPersonalItem"))
            {
                JSONObject joGuildItem = CorgiJson.ParseObject(json, "guildPersonalItem");
                GuildPersonalItem item = new GuildPersonalItem();
                item.Load(joGuildItem);
                int nCount = info.guildPersonalItem.Length;
                int nIndex = -1;
                for (int i = 0; i < nCount; i++)
                {
                    if (null == info.guildPersonalItem[i]) { continue; }
                    if (info.guildPersonalItem[i].guildStoreCode == item.guildStoreCode)
                    {
                        nIndex = i;
                        break;
                    }
                }
                if (nIndex != -1)
                {
                    info.guildPersonalItem[nIndex] = item;
                }
                else if (nIndex == -1)
                {
                    GuildPersonalItem[] aItem = new GuildPersonalItem[nCount + 1];
                    for (int i = 0; i < nCount; i++)
                    {
                        aItem[i] = info.guildPersonalItem[i];
                    }
                    aItem[nCount] = item;
                    info.guildPersonalItem = aItem;
                }
            }
        }


        #region GuildBuyGuildItem
        public delegate void CB_OnCallbackGuildBuyGuildItem(CodeType resultCode, GuildStoreInfo store, BlessingInfo blessing);
        public event CB_OnCallbackGuildBuyGuildItem H_OnCallbackGuildBuyGuildItem;
        /// <summary>
        /// Buys a guild-wide store item.
        /// </summary>
        public void RequestGuildBuyGuildItem(long storeCode, CB_OnCallbackGuildBuyGuildItem cb)
        {
            H_OnCallbackGuildBuyGuildItem = cb;
            Client.Request(new GuildBuyGuildItem(storeCode, OnCallbackGuildBuyGuildItem));
        }

        /// <summary>
        /// On success, reloads the user and guild sections, applies spent resources and gained
        /// items, marks resources and inventory for refresh, and finally updates the store lists
        /// from the same result. The callback passes the cached store and blessing in every case.
        /// </summary>
        void OnCallbackGuildBuyGuildItem(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                // Both loaders read the same result object. The user section supplies contribution
                // and user blessing, and the guild section supplies guild info, members,
                // achievements and guild blessing.
                OnLoadUserGuild(json);
                OnLoadMyGuildInfo(json);

                if (CorgiJson.IsValid(json, "consumeResult"))
                {
                    JSONObject joConsumeResult = CorgiJson.ParseObject(json, "consumeResult");
                    Singleton<Player>.Instance.UpdateConsumeResult(joConsumeResult); // 사용 수량
                }
                if (CorgiJson.IsValid(json, "itemChanges"))
                {
                    JSONObject joItemChanges = CorgiJson.ParseObject(json, "itemChanges");
                    m_itemChanges = ApiPostProcessor.UpdateItemChanges(joItemChanges); // 흭득 수량
                }
                // These flags tell GamePhaseManager that the resource and inventory displays need
                // refreshing after the purchase.
                Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
                Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
                OnLoadGuildShopInfo(json, ref m_GuildStoreInfo);
            }
            OnCallbackGuildBuyGuildItem(req.ResultCode, m_GuildStoreInfo, m_BlessingInfo );
        }

        void OnCallbackGuildBuyGuildItem(CodeType resultCode, GuildStoreInfo store, BlessingInfo blessing)
        {
            if (null != H_OnCallbackGuildBuyGuildItem) { H_OnCallbackGuildBuyGuildItem(resultCode, store, blessing); }
        }
        #endregion
        #region GuildBuyGuildPersonalItem
        public delegate void CB_OnCallbackGuildBuyGuildPersonalItem(CodeType resultCode, GuildStoreInfo store, BlessingInfo blessing);
        public event CB_OnCallbackGuildBuyGuildPersonalItem H_OnCallbackGuildBuyGuildPersonalItem;
        /// <summary>
        /// Buys a personal store item; the response is handled the same way as a guild item
        /// purchase.
        /// </summary>
        public void RequestGuildBuyGuildPersonalItem(long storeCode, CB_OnCallbackGuildBuyGuildPersonalItem cb)
        {
            H_OnCallbackGuildBuyGuildPersonalItem = cb;
            Client.Request(new GuildBuyGuildPersonalItem(storeCode, OnCallbackGuildBuyGuildPersonalItem));
        }

        /// <summary>
        /// Same flow as OnCallbackGuildBuyGuildItem: user and guild sections, spent and gained
        /// amounts, refresh flags, then the store lists.
        /// </summary>
        void OnCallbackGuildBuyGuildPersonalItem(CorgiRequest req)
        {
            JSONObject json = req.Response["result"];

            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadUserGuild(json);
                OnLoadMyGuildInfo(json);

                if (CorgiJson.IsValid(json, "consumeResult"))
                {
                    JSONObject joConsumeResult = CorgiJson.ParseObject(json, "consumeResult");
                    Singleton<Player>.Instance.UpdateConsumeResult(joConsumeResult); // 사용 수량
                }
                if (CorgiJson.IsValid(json, "itemChanges"))
                {
                    JSONObject joItemChanges = CorgiJson.ParseObject(json, "itemChanges");
                    m_itemChanges = ApiPostProcessor.UpdateItemChanges(joItemChanges); // 흭득 수량
                }
                Singleton<GamePhaseManager>.Instance.InvalidateResource = true;
                Singleton<GamePhaseManager>.Instance.InvalidateInventory = true;
                OnLoadGuildShopInfo(json, ref m_GuildStoreInfo);
            }
            OnCallbackGuildBuyGuildPersonalItem(req.ResultCode, m_GuildStoreInfo, m_BlessingInfo );
        }

        void OnCallbackGuildBuyGuildPersonalItem(CodeType resultCode, GuildStoreInfo store, BlessingInfo blessing)
        {
            if (null != H_OnCallbackGuildBuyGuildPersonalItem) { H_OnCallbackGuildBuyGuildPersonalItem(resultCode, store, blessing); }
        }
        #endregion
        #region GuildSuggestGuildList
        public delegate void CB_OnCallbackGuildSuggestGuildList(CodeType resultCode, GuildInfoSearchGuildList info);
        public event CB_OnCallbackGuildSuggestGuildList H_OnCallbackGuildSuggestGuildList;
        /// <summary>
        /// Asks the server for up to count suggested guilds.
        /// </summary>
        public void RequestGuildSuggestGuildList(int count, CB_OnCallbackGuildSuggestGuildList cb)
        {
            H_OnCallbackGuildSuggestGuildList = cb;
            Client.Request(new GuildSuggestGuildList(count, OnCallbackGuildSuggestGuildList));
        }

        /// <summary>
        /// A new list is built per response, so a failure reports an empty list.
        /// </summary>
        void OnCallbackGuildSuggestGuildList(CorgiRequest req)
        {
            GuildInfoSearchGuildList info = new GuildInfoSearchGuildList();

            JSONObject json = req.Response["result"];
            if (req.ResultCode == CodeType.Ok && json != null)
            {
                OnLoadGuildList(json, ref info);
            }
            OnCallbackGuildSuggestGuildList(req.ResultCode, info );
        }

        /// <summary>
        /// Parses each "guildList" entry into a new GuildInfo through OnLoadGuildInfo. Each entry's
        /// member cap therefore comes from the local level table and its guildRank from the entry
        /// itself. A missing list leaves info unchanged.
        /// </summary>
        void OnLoadGuildList(JSONObject json, ref GuildInfoSearchGuildList info)
        {
            List<JSONObject> jaGuildList = CorgiJson.ParseArray(json, "guildList");
            if (null != jaGuildList)
            {
                List<GuildInfo> lstGuildInfo = new List<GuildInfo>();
                foreach (JSONObject joGuild in jaGuildList)
                {
                    GuildInfo useGuildInfo = new GuildInfo();
                    OnLoadGuildInfo(joGuild, ref useGuildInfo);
                    lstGuildInfo.Add(useGuildInfo);
                }

                info.count = lstGuildInfo.Count;
                info.aGuildInfo = lstGuildInfo.ToArray();
            }
        }

        void OnCallbackGuildSuggestGuildList(CodeType resultCode, GuildInfoSearchGuildList info)
        {
            if (null != H_OnCallbackGuildSuggestGuildList) { H_OnCallbackGuildSuggestGuildList(resultCode, info); }
        }
        #endregion
    }
#endregion
}

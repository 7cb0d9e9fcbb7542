/*
 * Holds another player's social profile parsed from a server JSON object. Friend.Load always reads
 * the ids, nickname, character code, score and level. Optional fields such as times, relation,
 * status, skin, title and guild data are overwritten only when the JSON carries a valid value.
 * Load also resolves the character spec from the character code and collects the positive skill
 * codes, which GetSkillIcon and GetSkillSpec later resolve by position. GuildMember runs
 * Friend.Load first and then adds guild authority, request and connection times, and contribution
 * values.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Corgi.Spec;



namespace Corgi.GameLogic
{
    public class Friend : GameObject<SpecCharacterInfo>, ISocialSortingMember
    {
        #region private fields
        // **************************************************
        // private fields
        // **************************************************
        public bool isSelected = false;
        public bool isHaveSignTime = false;
        #endregion // private fields

        // **************************************************
        // protected fields
        // **************************************************                
        protected string _nickname = null;
        protected string _statusMsg = null;
        protected string _charId = null;
        protected long _charCode;
        protected int _level;
        protected long _lastDungeonClearTimestamp;
        /// <summary>
        /// Stays at DateTime's default value unless the JSON carried a sign-in time.
        /// </summary>
        protected DateTime _lastSignInTime;
        protected long _lastActiveTimestamp;
		protected int _titleCode = 0; 
		protected int _characterScore = 0;

		protected FriendRelationType    _relation;
        private DateTime                _friendtime;
        protected Character             _character = null;      
		protected long                  _skinCode = 0;
        /// <summary>
        /// Shows "Unknown" when the JSON has no guild name. The other guild fields default to null
        /// or 0.
        /// </summary>
        private string m_guildName = "Unknown";
        private string m_guildId;
        private int m_guildIconCode = 0;
        private int m_guildRank;
        private int m_characterGrade;

        /// <summary>
        /// Only positive skill codes are stored, so positions shift. If skill0Code is 0 and
        /// skill1Code is 55, index 0 refers to 55.
        /// </summary>
        protected List<long> _skills = new List<long>();
        

        public Friend()
        {
        }

		public long SkinCode
		{
			get { return _skinCode; }
		}

        public string CharId
        {
            get { return _charId; }
        }

        public long CharCode
        {
            get { return _charCode; }
        }

        public string Name
        {
			get { return _nickname; }
        }

        public string StatusMsg
        {
            get { return _statusMsg; }
        }

        public Character Character
        {
            get { return _character; }
        }

		public int TitleCode
		{
			get{ return _titleCode;}
			set { _titleCode = value;}
		}

        public int Level
        {
            get { return _level; }
        }

        public SpecCharacterInfo CharacterInfo
        {
            get { return _spec; }
        }
        
        public FriendRelationType Relation
        {
            get { return _relation; }
            set { _relation = value; }
        }

        public string ModelName
        {
            get { return _spec.modelName; }
        }

        public DateTime FriendTime
        {
            get { return _friendtime; }
        }

        public DateTime LastSignInTime
        {
            get
            {
                return _lastSignInTime;
            }
        }

        /// <summary>
        /// Converted from the stored timestamp on every read, so it reflects the last Load that
        /// carried an active timestamp.
        /// </summary>
        public DateTime LastConnectionTime
        {
            get
            {
                DateTime ct = CorgiTime.ConvertToDatetime(_lastActiveTimestamp);
                return ct;
            }
        }

		public int CharacterScore
		{
			get { return _characterScore; }
		}

        public long CharacterCode
        {
            get { return CharCode; }
        }

        #region Guild

        public string GuildId
        {
            get { return m_guildId; }
        }

        public string guildName
        {
            get { return m_guildName; }
        }

        public int guildIconCode
        {
            get { return m_guildIconCode; }
        }

        public int guildRank
        {
            get { return m_guildRank; }
        }

        public int characterGrade
        {
            get { return m_characterGrade; }
        }

        #endregion Guild
        
        /// <summary>
        /// Returns true whatever the JSON holds. Because optional keys only overwrite when valid,
        /// reloading the same object with a sparser JSON keeps the earlier values for those fields.
        /// </summary>
        override public bool Load(JSONObject json)
        {
            _id = CorgiJson.ParseString(json, Key.USER_ID);
            _nickname = CorgiJson.ParseString(json, Key.NICKNAME);

            //친구일 경우
            if (CorgiJson.IsValidString(json, Key.FRIEND_TIME))
            {
                string time = CorgiJson.ParseString(json, Key.FRIEND_TIME);
                if (time != null)
                {
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it cannot read.
                    _friendtime = DateTime.Parse(time);
                }
            }
            
            if (CorgiJson.IsValidString(json, Key.LAST_SIGN_IN_TIME))
            {
                string time = CorgiJson.ParseString(json, Key.LAST_SIGN_IN_TIME);
                if (time != null)
                {
                    isHaveSignTime = true;
                    _lastSignInTime = DateTime.Parse(time);
                }
            }
            else
            {
                isHaveSignTime = false;
            }

            //친구가 아닐 경우
            if(CorgiJson.IsValidString(json, Key.REQUEST_STATE))
            {
                string state = CorgiJson.ParseString(json, Key.REQUEST_STATE);
                // The relation is only set when a request state is present, which the local note
                // ties to non-friends.
                _relation = (FriendRelationType)CorgiSpecHelper.ParseEnum(typeof(FriendRelationType), state);
            }

            if (CorgiJson.IsValidString(json, Key.STATUS_MSG))
            {                
                _statusMsg = CorgiJson.ParseString(json, Key.STATUS_MSG);
            }

            if (CorgiJson.IsValidLong(json, Key.LAST_DUNGEON_CLEAR_TIMESTAMP))
            {
                _lastDungeonClearTimestamp = CorgiJson.ParseLong(json, Key.LAST_DUNGEON_CLEAR_TIMESTAMP);
            }

            if (CorgiJson.IsValidLong(json, Key.LAST_ACTIVE_TIMESTAMP))
            {
                _lastActiveTimestamp = CorgiJson.ParseLong(json, Key.LAST_ACTIVE_TIMESTAMP);
            }

            _charId = CorgiJson.ParseString(json, "characterId");
            _charCode = CorgiJson.ParseLong(json, "characterCode");
            _characterScore = CorgiJson.ParseInt(json, Key.CHARACTER_SCORE);

			// _spec is null when the character code is missing from the sheet. ModelName
			// dereferences it without a check.
			_spec = (SpecCharacterInfo)Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.CHARACTER_INFO, _charCode);
            
            _level = CorgiJson.ParseInt(json, "level");
            

            // Cleared first so that reloading replaces the skill list instead of appending to it.
            _skills.Clear();
            long code = CorgiJson.ParseLong(json, "skill0Code");
            if (code > 0)
            {
                _skills.Add(code);
            }

            code = CorgiJson.ParseLong(json, "skill1Code");
            if (code > 0)
            {
                _skills.Add(code);
            }

            code = CorgiJson.ParseLong(json, "skill2Code");
            if (code > 0)
            {
                _skills.Add(code);
            }
			
			if(CorgiJson.IsValidLong(json, "skinCode"))
			{
				_skinCode = CorgiJson.ParseLong(json, "skinCode");	
			}
			
			if(CorgiJson.IsValidInt(json, "titleCode"))
			{
				_titleCode = CorgiJson.ParseInt(json, "titleCode");
			}

            #region Guild

            if (CorgiJson.IsValidString(json, Key.GUILD_NAME))
            {
                m_guildName = CorgiJson.ParseString(json, Key.GUILD_NAME);
            }

            if (CorgiJson.IsValidInt(json, Key.GUILD_ICON_CODE))
            {
                m_guildIconCode = CorgiJson.ParseInt(json, Key.GUILD_ICON_CODE);
            }

            if (CorgiJson.IsValidString(json, Key.GUILD_ID))
            {
                m_guildId = CorgiJson.ParseString(json, Key.GUILD_ID);
            }

			// When both keys are present, the guild rank takes precedence over the ranker guild
			// rank.
			if(CorgiJson.IsValidInt(json, "guildRank" ))
			{
                m_guildRank = CorgiJson.ParseInt(json, Key.GUILD_RANK);
			}
			else if(CorgiJson.IsValidInt(json, "rankerGuildRank" ))
			{
                m_guildRank = CorgiJson.ParseInt(json, Key.RANKER_GUILD_RANK);
			}

            if (CorgiJson.IsValidInt(json, Key.CHARACTER_GRADE))
            {
                m_characterGrade = CorgiJson.ParseInt(json, Key.CHARACTER_GRADE);
            }

            #endregion Guild

            return true;
        }
        
        /// <summary>
        /// An index outside the stored skills triggers a debug assert and returns null. A missing
        /// skillInfo row also yields null.
        /// </summary>
        public string GetSkillIcon(int index)
        {
            if (index < 0 || index >= _skills.Count)
            {
                DebugUtils.Assert(false);
                return null;
            }

            if (_skills[index] <= 0)
            {
                return null;
            }

            SpecSkillInfo info =
                (SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", _skills[index]);

            if (info == null)
            {
                return null;
            }

            return info.iconName;
        }

        /// <summary>
        /// Follows the same index rules as GetSkillIcon but returns the whole skill spec.
        /// </summary>
        public SpecSkillInfo GetSkillSpec(int index)
        {
            if (index < 0 || index >= _skills.Count)
            {
                DebugUtils.Assert(false);
                return null;
            }

            if (_skills[index] <= 0)
            {
                return null;
            }

            SpecSkillInfo info =
                (SpecSkillInfo)Singleton<CorgiStaticData>.Instance.GetData("skillInfo", _skills[index]);

            if (info == null)
            {
                return null;
            }

            return info;
        }
    }

    /// <summary>
    /// A Friend entry in a guild roster or request list, with authority, timestamps and
    /// contribution fields layered on the base profile.
    /// </summary>
    public class GuildMember : Friend
    {
        #region Enum Auth
        public enum eAuth
        {
            Unknown = -1,
            Captain = 0,
            Officer = 1,
            Member = 2,
        }
        #endregion Enum Auth

        #region private fields
        /// <summary>
        /// Stays Unknown (-1) until Load finds an auth value.
        /// </summary>
        private eAuth m_eAuth = eAuth.Unknown;
        private long m_requestTimestamp;
        private DateTime m_ct;
        private long m_lastConnectCheckTimestamp;
        private long m_contributePoint;
        private int m_contributeLevel;
        #endregion private fields

        #region block fields

        public eAuth Auth
        {
            get { return m_eAuth; }
            set { m_eAuth = value; }
        }

        public long RequestTime
        {
            get { return m_requestTimestamp; }
        }

        public DateTime ct
        {
            get { return m_ct; }
        }

        public long lastConnectCheckTimestamp
        {
            get { return m_lastConnectCheckTimestamp; }
        }

        public long contributePoint
        {
            get { return m_contributePoint; }
        }

        public int contributeLevel
        {
            get { return m_contributeLevel; }
        }
        #endregion block fields
        
        public GuildMember()
        {            
        }

        /// <summary>
        /// The base profile is parsed first, and its result is not checked. Guild-only fields are
        /// then read, each only when valid.
        /// </summary>
        override public bool Load(JSONObject json)
        {
            base.Load(json);

            if (CorgiJson.IsValidString(json, "auth"))
            {
                string auth = CorgiJson.ParseString(json, "auth");
                m_eAuth = (eAuth)CorgiSpecHelper.ParseEnum(typeof(eAuth), auth);
            }

            if (CorgiJson.IsValidLong(json, "requestTimestamp"))
            {
                m_requestTimestamp = CorgiJson.ParseLong(json, "requestTimestamp");
            }

            // This check is IsValid rather than IsValidString, and the value then goes through
            // DateTime.Parse, which throws on text that is not a date.
            if (CorgiJson.IsValid(json, "ct"))
            {
                string ct = CorgiJson.ParseString(json, "ct");
                m_ct = DateTime.Parse(ct);
            }

            if (CorgiJson.IsValidLong(json, "lastConnectCheckTimestamp"))
            {
                m_lastConnectCheckTimestamp = CorgiJson.ParseLong(json, "lastConnectCheckTimestamp");
            }

            if (CorgiJson.IsValidLong(json, "contributePoint"))
            {
                m_contributePoint = CorgiJson.ParseLong(json, "contributePoint");
            }

            if (CorgiJson.IsValidInt(json, "contributeLevel"))
            {
                m_contributeLevel = CorgiJson.ParseInt(json, "contributeLevel");
            }
            

            return true;
        }

        

    }
}

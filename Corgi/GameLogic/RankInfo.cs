/*
 * Holds ranking entries parsed from server JSON for display. RankListInfo reads a fixed set of
 * fields unconditionally. RankInfo reads core fields unconditionally, takes optional ones only
 * when present, and accepts guild data under plain or "ranker"-prefixed keys. Both Load methods
 * catch any exception and return false, keeping whatever fields were already assigned before the
 * failure.
 */
using System;
using Corgi;

namespace Corgi.GameLogic
{
    public sealed class RankListInfo
    {
        private int _rank;
        private string _userId;
        private int _score;
        private string _nickName;
        private string _statusMessage;
        /// <summary>
        /// Load assigns these unconditionally, so -1 remains only when Load is never called or
        /// throws before reaching them.
        /// </summary>
        private long _characterCode = -1;
        private int _characterLevel = -1;

        public RankListInfo()
        {
        }

        public int Rank
        {
            get { return _rank; }
        }

        public string UserId
        {
            get { return _userId; }
        }

        public string NickName
        {
            get { return _nickName; }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
        }

        public int Score
        {
            get { return _score; }
        }

        public long CharacterCode
        {
            get { return _characterCode; }
        }

        public int CharacterLevel
        {
            get { return _characterLevel; }
        }

        /// <summary>
        /// Any parse exception is swallowed and reported as false; fields set before the throw keep
        /// their new values.
        /// </summary>
        public bool Load(JSONObject json)
        {
            try
            {
                _rank = CorgiJson.ParseInt(json, "rank");
                _userId = CorgiJson.ParseString(json, "userId");
                _score = CorgiJson.ParseInt(json, "score");
                _nickName = CorgiJson.ParseString(json, "nickname");
                _statusMessage = CorgiJson.ParseString(json, "statusMsg");
                _characterCode = CorgiJson.ParseLong(json, "characterCode");
                _characterLevel = CorgiJson.ParseInt(json, "characterLevel");
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
	
	public class RankInfo
	{
		protected int _rank;
        protected string _userId;
		protected long _score;
		protected string _nickName;
		protected string _statusMessage;
        protected string _ct;
        protected bool _isMyRank;
        protected bool _isLegend;
        protected string _guildName;
        protected int _guildIconCode;
        private string _guildId;
        private int m_guildRank;

		/// <summary>
		/// -1 defaults. _skinCode keeps it whenever the payload lacks a valid skinCode.
		/// </summary>
		protected long _characterCode = -1;
		protected long _skinCode = -1;
		
        protected int _characterLevel = -1;
        protected int _characterGrade = -1;

        public string guildName {
            get { return _guildName; }
        }

        public int guildIconCode {
            get { return _guildIconCode; }
        }
		
        public string GuildId {
            get { return _guildId; }
        }

        public int guildRank
        {
            get { return m_guildRank; }
        }

        public int Rank
        {
            get { return _rank; }
        }

        /// <summary>
        /// The setter lets callers fill the id when the payload has none, since Load touches it
        /// only if "userId" is present.
        /// </summary>
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string NickName
        {
            get { return _nickName; }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
        }

        public long Score
        {
            get { return _score; }
        }

        public long CharacterCode
        {
            get { return _characterCode; }
        }
        public int CharacterLevel
        {
            get { return _characterLevel; }
        }
        public int CharacterGrade
        {
            get { return _characterGrade; }
        }

		public long SkinCode
		{
            get { return _skinCode; }
		}
		
		/// <summary>
		/// Never set by Load; callers mark their own entry.
		/// </summary>
		public bool IsMyRank{
			get { return _isMyRank; }
            set { _isMyRank = value; }
			}


        public bool IsLegend
        {
            get { return _isLegend; }
            set { _isLegend = value; }
        }

        /// <summary>
        /// Parses _ct on every read and joins year, month and day with dots. DateTime.Parse throws
        /// here on malformed text, outside Load's catch.
        /// </summary>
        public string DateTime
        {
            get
            {
                if (_ct != null)
                {
                    DateTime _tempcreatedTime = System.DateTime.Parse(_ct);
                    return CorgiString.Format("{0}.{1}.{2}", _tempcreatedTime.Year, _tempcreatedTime.Month, _tempcreatedTime.Day);
                }
                else
                    return null;
            }
        }

		public bool Load(JSONObject json)
        {
            try
            {
                // These five fields are always overwritten. userId, score, rank and ct below
                // change only when present, so a reused object keeps earlier values for missing
                // keys.
                _nickName = CorgiJson.ParseString(json, "nickname");
                _statusMessage = CorgiJson.ParseString(json, "statusMsg");
				_characterCode = CorgiJson.ParseLong(json, "characterCode" );
                _characterLevel = CorgiJson.ParseInt(json, "characterLevel" );
				_characterGrade = CorgiJson.ParseInt(json, "characterGrade");
                
                if (CorgiJson.IsValid(json, "userId"))
                {
                    _userId = CorgiJson.ParseString(json, "userId");
                }

                if (CorgiJson.IsValid(json, "score"))
                {
                    _score = CorgiJson.ParseLong(json, "score");
                }

                if (CorgiJson.IsValid(json, "rank"))
                {
                    _rank = CorgiJson.ParseInt(json, "rank");
                }

                if (CorgiJson.IsValid(json, "ct"))
                {
                    _ct = CorgiJson.ParseString(json, "ct");
                }
		

				// The plain key wins over the ranker-prefixed one; guild icon and guild rank
				// follow the same order.
				if( CorgiJson.IsValidString(json, "guildName" ) )
				{
					_guildName = CorgiJson.ParseString(json, "guildName");
				}
				else if( CorgiJson.IsValidString(json, "rankerGuildName" ) )
				{
					_guildName = CorgiJson.ParseString(json, "rankerGuildName");
				}

				if( CorgiJson.IsValidInt(json, "guildIconCode" ) )
				{
					_guildIconCode = CorgiJson.ParseInt(json, "guildIconCode");
				}
				else if( CorgiJson.IsValidInt(json, "rankerGuildIconCode" ) )
				{
					_guildIconCode = CorgiJson.ParseInt(json, "rankerGuildIconCode");
				}

                // Unlike the name, icon and rank, both id keys are checked independently, so
                // rankerGuildId wins when both are present.
                if (CorgiJson.IsValidString(json, "guildId"))
                {
                    _guildId = CorgiJson.ParseString(json, "guildId");
                }
                if (CorgiJson.IsValidString(json, "rankerGuildId"))
                {
                    _guildId = CorgiJson.ParseString(json, "rankerGuildId");
                }
                if (CorgiJson.IsValidInt(json, "guildRank"))
                {
                    m_guildRank = CorgiJson.ParseInt(json, "guildRank");
                }
                else if (CorgiJson.IsValidInt(json, "rankerGuildRank"))
                {
                    m_guildRank = CorgiJson.ParseInt(json, "rankerGuildRank");
                }

                if (CorgiJson.IsValidLong(json, "skinCode"))
				{
					_skinCode = CorgiJson.ParseLong(json, "skinCode" );
				}
            }
            catch
            {
                return false;
            }
            return true;
        }
	}
}

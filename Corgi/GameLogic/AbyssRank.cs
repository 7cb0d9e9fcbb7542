/*
 * Parses abyss ranking rows from server JSON into two record shapes. AbyssRankInfo reads
 * "ranker"-prefixed keys, and for guild name, icon and rank it prefers the plain key and falls
 * back to the prefixed one. AbyssRankInfo2 fills the fields it inherits from RankInfo from
 * unprefixed keys and adds a floor value. Optional fields are assigned only when their key is
 * present, so they otherwise keep their defaults.
 */
using UnityEngine;

namespace Corgi.GameLogic
{
	public class AbyssRankInfo
	{
		public string rankerID = string.Empty; 
		public string rankerNickName = string.Empty;
		public int rankerFloor;
		public long rankerCharacterCode;
		public int rankerCharacterGrade;
		public int rankerCharacterLevel;

		/// <summary>
		/// Read from the same JSON object as the ranker fields above.
		/// </summary>
		public int userRank;
        public int userFloor;

		/// <summary>
		/// Stays 0 when "rankerSkinCode" is absent.
		/// </summary>
		private long skinCode = 0;

        protected string _guildName;
        protected int _guildIconCode;
		private string _guildId;

        public string guildName { get { return _guildName; } }
        public int guildIconCode { get { return _guildIconCode; } }
        public string GuildId {
			get { return _guildId; }
		}

		private int m_guildRank = 0;
		public int guildRank { get { return m_guildRank; } }
		public long SkinCode{ get{ return skinCode;} }

		public AbyssRankInfo( )
		{
		}

		/// <summary>
		/// The core ranker and user fields are parsed unconditionally. The guild and skin fields
		/// are written only when their keys validate.
		/// </summary>
		public bool Load( JSONObject json )
		{
			rankerID = CorgiJson.ParseString( json, "rankerId" );
			rankerNickName = CorgiJson.ParseString( json, "rankerNickname" );

			rankerFloor = CorgiJson.ParseInt( json, "rankerFloor" );

			rankerCharacterCode = CorgiJson.ParseLong( json, "rankerCharacterCode" );

			rankerCharacterGrade = CorgiJson.ParseInt( json, "rankerCharacterGrade" );
			rankerCharacterLevel = CorgiJson.ParseInt( json, "rankerCharacterLevel" );

			userRank = CorgiJson.ParseInt( json, "userRank" );
            userFloor = CorgiJson.ParseInt(json, "userFloor");

            // When both keys are present, "guildName" wins. When neither is present, _guildName
            // keeps its earlier value, which is null for a new object.
            if ( CorgiJson.IsValidString( json, "guildName" ) )
                _guildName = CorgiJson.ParseString( json, "guildName" );
            else if ( CorgiJson.IsValidString( json, "rankerGuildName" ) )
                _guildName = CorgiJson.ParseString( json, "rankerGuildName" );

            if ( CorgiJson.IsValidInt( json, "guildIconCode" ) )
                _guildIconCode = CorgiJson.ParseInt( json, "guildIconCode" );
            else if ( CorgiJson.IsValidInt( json, "rankerGuildIconCode" ) )
                _guildIconCode = CorgiJson.ParseInt( json, "rankerGuildIconCode" );

            // These two checks are independent, unlike the else-if pairs around them. When both
            // keys are present, "rankerGuildId" is read second and overwrites "guildId".
            if (CorgiJson.IsValidString(json, "guildId"))
				_guildId = CorgiJson.ParseString(json, "guildId");

			if (CorgiJson.IsValidString(json, "rankerGuildId"))
				_guildId = CorgiJson.ParseString(json, "rankerGuildId");

			if (CorgiJson.IsValidInt( json, "guildRank" ) )
				m_guildRank = CorgiJson.ParseInt( json, "guildRank" );
			else if ( CorgiJson.IsValidInt( json, "rankerGuildRank" ) )
				m_guildRank = CorgiJson.ParseInt( json, "rankerGuildRank" );

			if( CorgiJson.IsValidLong( json, "rankerSkinCode" ) )
				skinCode = CorgiJson.ParseLong( json, "rankerSkinCode" );

			// The only failure is a null rankerID. Every other field is kept as parsed.
			if( rankerID == null ) return false;

			return true;
		}
	}

	public class AbyssRankInfo2 : RankInfo
	{
		/// <summary>
		/// Ranked floor, taken from the "floor" key by Load.
		/// </summary>
		public  int _floor;
		/// <summary>
		/// Load never sets this, so the caller must fill it.
		/// </summary>
		public bool IsMyRank;

		public AbyssRankInfo2( )
		{
		}

		/// <summary>
		/// Always returns true. Only the skin code is conditional, and its key keeps the "ranker"
		/// prefix while the other keys here do not.
		/// </summary>
		public bool Load( JSONObject json )
		{
			_rank = CorgiJson.ParseInt( json, "rank" );
			_userId = CorgiJson.ParseString( json, "userId" );
			_floor = CorgiJson.ParseInt( json, "floor" );

			//불러 오는 공통 정보
			_nickName = CorgiJson.ParseString( json, "nickname" );
			_statusMessage = CorgiJson.ParseString( json, "statusMsg" );

			_characterCode = CorgiJson.ParseLong( json, "characterCode" );
			_characterLevel = CorgiJson.ParseInt( json, "characterLevel" );
			_characterGrade = CorgiJson.ParseInt( json, "characterGrade" );

			if( CorgiJson.IsValidLong( json, "rankerSkinCode" ) )
				_skinCode = CorgiJson.ParseLong( json, "rankerSkinCode" );

			return true;
		}
	}

}

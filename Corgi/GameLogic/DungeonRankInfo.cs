/*
 * Holds one dungeon ranking entry. It covers the dungeon's code, group, type, ranking state and
 * rank type; the top ranker's id, nickname, score, character and skin; guild data; and the user's
 * own rank and score. Load is the only method that writes these fields, and every property is
 * read-only. For guild name, icon and rank, the plain key is tried first and the "ranker"-prefixed
 * key is the fallback.
 */
using System;

using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    public class DungeonRankInfo
    {
        #region - Fields -

        protected DungeonRankingState _dungeonRankingState;

        protected long _dungeonGroupCode;

        protected long _dungeonCode;

        protected DungeonType _dungeonType;

        protected DungeonRankingType _rankType;

        protected string _rankerId;

        protected string _rankerNickName;

        protected int _rankerScore;

        protected int _userRank;

        protected int _userScore;

        protected long _skinCode;

        protected long _rankerCharacterCode;

        protected int _rankerCharacterGrade;

        protected int _rankerCharacterLevel;

        protected string _guildName;

        protected int _guildIconCode;

        /// <summary>
        /// Unlike the other fields, this one is private and is set from either "guildId" or
        /// "rankerGuildId".
        /// </summary>
        string _guildId;

        int m_guildRank;

        #endregion

        #region - Properties -

        public string guildName { get { return this._guildName; } }
        public int guildIconCode { get { return this._guildIconCode; } }

        public string GuildId { get { return this._guildId; } }
        public int guildRank { get { return this.m_guildRank; } }

        public long SkinCode { get { return this._skinCode; } }
        public DungeonRankingState DungeonRankingState { get { return this._dungeonRankingState; } }
        public long DungeonCode { get { return this._dungeonCode; } }
        public long DungeonGroupCode { get { return this._dungeonGroupCode; } }
        public DungeonType DungeonType { get { return this._dungeonType; } }
        public DungeonRankingType RankType { get { return this._rankType; } }
        public string RankerId { get { return this._rankerId; } }
        public string RankerNickName { get { return this._rankerNickName; } }
        public int RankerScore { get { return this._rankerScore; } }
        public int UserRank { get { return this._userRank; } }
        public int UserScore { get { return this._userScore; } }

        public long CharacterCode { get { return this._rankerCharacterCode; } }

        public int CharacterGrade { get { return this._rankerCharacterGrade; } }

        public int CharacterLevel { get { return this._rankerCharacterLevel; } }

        #endregion

        #region - Functions -

        /// <summary>
        /// Always returns true. Keys read without a validity check take whatever CorgiJson returns.
        /// Optional keys that are absent leave the field with its previous value.
        /// </summary>
        public bool Load(JSONObject json)
        {
            // dungeonCode may arrive as a number or as a string. A non-numeric string makes
            // Convert.ToInt64 throw FormatException instead of making Load return false.
            if (CorgiJson.IsValidLong(json, "dungeonCode"))
                this._dungeonCode = CorgiJson.ParseLong(json, "dungeonCode");
            else this._dungeonCode = Convert.ToInt64(CorgiJson.ParseString(json, "dungeonCode"));

            // Optional: when the key is missing, the group code keeps its previous value, which is
            // 0 on a new instance.
            if (CorgiJson.IsValidLong(json, "dungeonGroupCode"))
                this._dungeonGroupCode = CorgiJson.ParseLong(json, "dungeonGroupCode");

            // State, dungeon type and rank type are sent as names and mapped to their enums
            // through CorgiSpecHelper.ParseEnum.
            this._dungeonRankingState = (DungeonRankingState)CorgiSpecHelper.ParseEnum(typeof(DungeonRankingState), CorgiJson.ParseString(json, "state"));
            this._dungeonType = (DungeonType)CorgiSpecHelper.ParseEnum(typeof(DungeonType), CorgiJson.ParseString(json, "dungeonType"));
            this._rankType = (DungeonRankingType)CorgiSpecHelper.ParseEnum(typeof(DungeonRankingType), CorgiJson.ParseString(json, "rankType"));
            this._rankerId = CorgiJson.ParseString(json, "rankerId");
            this._rankerNickName = CorgiJson.ParseString(json, "rankerNickname");
            this._rankerScore = CorgiJson.ParseInt(json, "rankerScore");
            this._userRank = CorgiJson.ParseInt(json, "userRank");
            this._userScore = CorgiJson.ParseInt(json, "userScore");
            this._rankerCharacterCode = CorgiJson.ParseLong(json, "rankerCharacterCode");
            this._rankerCharacterGrade = CorgiJson.ParseInt(json, "rankerCharacterGrade");
            this._rankerCharacterLevel = CorgiJson.ParseInt(json, "rankerCharacterLevel");

            // 주의: 미라클 던전에서 rankerGuildName 으로 내려와서 처리
            if (CorgiJson.IsValidString(json, "guildName"))
                this._guildName = CorgiJson.ParseString(json, "guildName");
            else if (CorgiJson.IsValidString(json, "rankerGuildName"))
                this._guildName = CorgiJson.ParseString(json, "rankerGuildName");

            // 주의: 미라클 던전에서 rankerGuildIconCode 으로 내려와서 처리
            if (CorgiJson.IsValidInt(json, "guildIconCode"))
                this._guildIconCode = CorgiJson.ParseInt(json, "guildIconCode");
            else if (CorgiJson.IsValidInt(json, "rankerGuildIconCode"))
                this._guildIconCode = CorgiJson.ParseInt(json, "rankerGuildIconCode");

            // Unlike the if/else pairs around it, these two checks run separately, so when both
            // keys are present "rankerGuildId" wins. For example, "guildId" A together with
            // "rankerGuildId" B gives B.
            if (CorgiJson.IsValidString(json, "guildId"))
                _guildId = CorgiJson.ParseString(json, "guildId");

            if (CorgiJson.IsValidString(json, "rankerGuildId"))
                _guildId = CorgiJson.ParseString(json, "rankerGuildId");

            // Here the plain key takes priority: "guildRank" 3 together with "rankerGuildRank" 5
            // gives 3.
            if (CorgiJson.IsValidInt(json, "guildRank"))
                m_guildRank = CorgiJson.ParseInt(json, "guildRank");
            else if (CorgiJson.IsValidInt(json, "rankerGuildRank"))
                m_guildRank = CorgiJson.ParseInt(json, "rankerGuildRank");

            // The skin is read only from "rankerSkinCode"; there is no plain-key fallback.
            if (CorgiJson.IsValidLong(json, "rankerSkinCode"))
                _skinCode = CorgiJson.ParseLong(json, "rankerSkinCode");

            return true;
        }

        #endregion
    }
}

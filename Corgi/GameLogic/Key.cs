/*
 * Gathers the JSON field names used for friend, partner and guild member records in one place, so
 * every reader uses the same spelling.
 */
namespace Corgi.GameLogic
{
    /// <summary>
    /// Field names of the friend, partner and guild member records of the server's replies.
    /// </summary>
    public static class Key
    {
        /// <summary>
        /// These are const, so their text is compiled into every caller; changing a value means
        /// those callers must be rebuilt as well.
        /// </summary>
        public const string USER_ID = "userId";
        public const string NICKNAME = "nickname";
        public const string STATUS_MSG = "statusMsg";
        public const string FRIEND_TIME = "friendTime";
        public const string LAST_SIGN_IN_TIME = "lastSignInTime";
        public const string LAST_ACTIVE_TIMESTAMP = "lastActiveTimestamp";
        public const string LAST_DUNGEON_CLEAR_TIMESTAMP = "lastDungeonClearTimestamp";
        public const string GUILD_ID = "guildId";
        public const string GUILD_NAME = "guildName";
        public const string GUILD_ICON_CODE = "guildIconCode";
        public const string GUILD_RANK = "guildRank";
        public const string RANKER_GUILD_RANK = "rankerGuildRank";
        public const string CHARACTER_GRADE = "characterGrade";
        public const string CHARACTER_SCORE = "characterScore";
        public const string REQUEST_STATE = "requestState";
    }
}

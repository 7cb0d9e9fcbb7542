namespace Corgi
{
    /// <summary>
    /// Values are the literal field names in packets, so each must match what the other side
    /// expects.
    /// </summary>
    public static class PacketKey
    {
        /// <summary>
        /// A CR LF pair marks the end of a protocol message.
        /// </summary>
        public const string PROTOCAL_END        = "\r\n";
        public const string PROTOCAL_KEY        = "type"; // 모든 프로토콜에 속함

        public const string TIME_STAMP          = "timestamp";
        public const string USER_ID             = "userId";
        public const string NICKNAME            = "nickname";
        public const string GUILD_ID            = "guildId";
        public const string AUTH                = "auth";
        public const string MESSAGE             = "message";    //채팅 메시지
        public const string CHAT_LIST           = "chatList";   //채팅 오브젝트 리스트 chat.
        /// <summary>
        /// CHAT_ID and LAST_CHAT_ID are different keys, "id" and "lastId".
        /// </summary>
        public const string CHAT_ID             = "id";         //채팅 개별 ID
        public const string TARGET_USER_ID      = "targetUserId";   //타겟 UserId
        public const string TARGET_NICKNAME     = "targetUserNickname"; //타겟 닉네임
        /// <summary>
        /// The key is the short form "ctype", not the constant's name.
        /// </summary>
        public const string CHATING_TYPE        = "ctype";
        public const string RAID_DUNGEON_CODE   = "raidDungeonCode"; //레이드 스테이지 코드
        public const string MISSION_STEP_CODE   = "missionStepCode"; //길드 미션 단계  코드
        public const string LEVEL               = "level"; //level upp.
        public const string GUILD_RAID_ID       = "guildRaidId";    //길드 레이드 아이디
        public const string LAST_CHAT_ID        = "lastId"; // 마지막 채팅 ID
        public const string ERROR_TYPE          = "errorType"; // 에러 타입
    }
}

namespace Corgi.GameLogic
{
    /// <summary>
    /// Numbered explicitly, and a default value reads as Unknown (0); give new kinds new numbers.
    /// </summary>
    public enum eChatingSystemMessageType
    {
        Unknown = 0,
        GuildChatExitGuild = 1, //길드 탈퇴
        GuildChatExile = 2, // 내보내기
        GuildChatAppointOfficer = 3, //간부로 임명
        GuildChatAppointMember = 4, //길드원으로 포용
        GuildChatNewMember = 5, //길드에 새로 가입했을때
        GuildChatChangeInfo = 6, //컨텐츠 인파 변화
        GuildChatStartRaid = 7, //레이드 신청 완료
        GuildChatDelegateCaptain = 8, //길드장 임명
        GuildChatEndRaid = 9, //레이드 종료 군단장 시스템 메세지
        GuildChatGiveupRaid = 10, //레이드 포기 시스템 메시지
        GuildChangeNotice = 11, // 공지 변경
        GuildChatMissionClear = 12, //길드 임무
        GuildLevelUp = 13, // 길드 levelup
        GuildChatApply = 14,
        GuildChatRecommandJoin = 15,
        BOSS_ON_SPAWN = 16,
        BOSS_DEFEATED = 17,
    }
}

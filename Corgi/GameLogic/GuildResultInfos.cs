/*
 * Plain result structs that carry guild server responses: a chat notice, success flags for a name
 * check and for a request, a searched guild list and a ranking page.
 */
namespace Corgi.GameLogic
{
    public struct GuildInfoChatingNotice
    {
        public string notice;
    }

    #region GuildInfo_CheckGuildName
    public struct GuildInfoCheckGuildName
    {
        public bool success;
    }
    #endregion

    #region GuildInfo_SearchGuildList
    public struct GuildInfoSearchGuildList
    {
        /// <summary>
        /// count is stored apart from aGuildInfo, and nothing in the struct ties the two together.
        /// </summary>
        public int count;
        public GuildInfo[] aGuildInfo;
    }
    #endregion

    public struct GuildRankingInfoList
    {
        /// <summary>
        /// minRank and maxRank sit beside the ranking array, and myGuildRankingInfo is held in its
        /// own field outside that array.
        /// </summary>
        public int minRank;
        public int maxRank;
        public int count;
        public GuildRankingInfo[] aGuildRankingInfo;
        public GuildRankingInfo myGuildRankingInfo;
    }

    #region GuildRequestResult

    public struct GuildRequestResult
    {
        public bool success;
    }

    #endregion
}

/*
 * Gathers the string key of each data sheet in one place, grouped loosely by feature, so other
 * code refers to a sheet through a shared field instead of repeating the literal.
 */
namespace Corgi 
{
    /// <summary>
    /// Sheet names used as table keys; the strings must match the table names exactly, including
    /// case.
    /// </summary>
    public static class CorgiSheet
    {
        /// <summary>
        /// Public static fields rather than constants, so any caller can reassign a name for the
        /// whole program.
        /// </summary>
        public static string TUTORIAL_INFO = "tutorialInfo";
        public static string INSTANT_TUTORIAL_INFO = "instantTutorialInfo";
        public static string DUNGEON_BG_INFO = "dungeonBGInfo";
        public static string GUIDE_INFO = "guideInfo";
        public static string BROADCAST_LIST_INFO = "broadcastListInfo";
        public static string STAGE_INFO = "stageInfo";
        public static string CHARACTER_INFO = "characterInfo";
        public static string CHAPTER_TITLE_INFO = "chapterTitleInfo";
        /// <summary>
        /// Unlike the other keys, this value does not end in "Info", so a key built from the field
        /// name would not match it.
        /// </summary>
        public static string DEFAULT_GRAPHIC_INFO = "defaultGraphicQuality";
        //guild
        public static string GUILD_CONFIG = "guildConfig";
        public static string GUILD_MARK = "guildMark";
        public static string GUILD_POLICY = "guildPolicy";
        /// <summary>
        /// This value keeps "EXP" in upper case, unlike the camelCase of its neighbours; writing
        /// "guildExp" instead would be a different key.
        /// </summary>
        public static string GUILD_EXP = "guildEXP";

        public static string GUILD_RAID_GROUP = "guildRaidGroup";
        public static string GUILD_RAID_DUNGEON = "guildRaidDungeon";
        public static string GUILD_RAID_STAGE_INFO = "guildRaidStageInfo";
        public static string GUILD_RAID_REWARD_INFO = "guildRaidRewardInfo";
        public static string GUILD_RANKING_REWARD_INFO = "guildRankingRewardInfo";

        public static string GUILD_AUTHORITY = "guildAuthority";
        public static string GUILD_CONTRIBUTION = "guildContribution";
        public static string GUILD_BENEFIT = "guildBenefit";

		//guild Mission
		public static string GUILD_MISSION_INFO = "guildMissionInfo";
		public static string GUILD_MISSION_STEP_INFO = "guildMissionStepInfo";

		/// <summary>
		/// The personal mission keys mirror the guild mission pair above, each pairing an info key
		/// with a step key.
		/// </summary>
		public static string GUILD_PERSONAL_MISSION_INFO = "guildPersonalMissionInfo";
		public static string GUILD_PERSONAL_MISSION_STEP_INFO = "guildPersonalMissionStepInfo";

        public static string GUILD_SHOP = "guildShop";
		public static string GUILD_ACHIEVEMENT_INFO = "guildAchievementInfo";
		public static string GUILD_ACHIEVEMENT_STEP_INFO = "guildAchievementStepInfo";

        //blessing
        public static string BLESSING_INFO = "blessingInfo";
        public static string GUILD_BLESSING_INFO = "guildBlessingInfo";
        public static string GUILD_LANGUAGE = "guildLanguage";
        /// <summary>
        /// The group headings are layout only: this equip gacha key sits under the blessing heading
        /// but shares no prefix or behaviour with the blessing keys.
        /// </summary>
        public static string EQUIP_GACHA_LEVEL_INFO = "equipGachaLevelInfo";
    }
}

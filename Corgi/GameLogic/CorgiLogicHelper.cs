/*
 * Reads rows from the spec tables held by the CorgiStaticData singleton and combines them into
 * game values, either by a keyed GetData(table, code) lookup or by scanning a whole table list in
 * order. Several lookups try a fixed chain of tables (dungeon, stage, raid) and return the first
 * hit, so a code present in two tables resolves to the earlier one. Derived values such as levels
 * from experience, selling prices, fuse dust, VIP tiers and explore time ratios mix these rows
 * with live state read from the Player and GuildManager singletons. Item-change helpers fold the
 * added, updated and deleted entries of an ItemChanges into display lists with summed stacks, and
 * preset rows are assembled into ready-made CharacterItem objects.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    /// <summary>
    /// All members are static and the class holds no fields of its own, so results are read fresh
    /// from the singletons on every call and change as soon as those tables or the player and guild
    /// state change.
    /// </summary>
    public static class CorgiLogicHelper
    {
        /// <summary>
        /// Totals filled by GetDustCountItemFuse: equipment dust is added per grade bucket, with
        /// Common and Rare sharing commonRare and every grade other than Common, Rare, Epic or
        /// Fabled landing in legeondary, while Taaffeite goes up by one per Jewel entry in the
        /// list, whatever that entry's stack.
        /// </summary>
        public class SamplingDustResult
        {
            public int commonRare = 0;
            public int epic = 0;
            public int fabled = 0;
            public int legeondary = 0;
            public int Taaffeite = 0;
        }

        /// <summary>
        /// Keyed lookup in achievementInfo; the as-cast gives null both when GetData returns
        /// nothing and when the row is of another type, so callers get null rather than an
        /// exception.
        /// </summary>
        public static SpecAchievementInfo GetSpecAchievementInfo(long code)
        {
            SpecAchievementInfo info = null;

            info = Singleton<CorgiStaticData>.Instance.GetData("achievementInfo", code) as SpecAchievementInfo;

            return info;
        }

        /// <summary>
        /// Same keyed pattern over achievementStepInfo, returning null through the as-cast when the
        /// row is missing or of another type.
        /// </summary>
        public static SpecAchievementStepInfo GetSpecAchievementStepInfo(long code)
        {
            SpecAchievementStepInfo stepInfo = null;

            stepInfo = Singleton<CorgiStaticData>.Instance.GetData("achievementStepInfo", code) as SpecAchievementStepInfo;

            return stepInfo;
        }

        /// <summary>
        /// Keyed lookup in rankingInfo with the same null-on-miss behaviour as the other as-cast
        /// lookups.
        /// </summary>
        public static SpecRankingInfo GetSpecRankingInfo(long rankCode)
        {
            SpecRankingInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("rankingInfo", rankCode) as SpecRankingInfo;

            return info;
        }

        /// <summary>
        /// Tries six dungeon tables in a fixed order and returns the first row found, so the order
        /// decides which table wins when a code appears in more than one. GetDungeonType walks the
        /// same tables in the same order, which keeps the type it reports matched to the table this
        /// method reads from; changing one order without the other would break that pairing.
        /// </summary>
        public static SpecDungeonInfo GetSpecDungeonInfo(long dungeonCode)
        {
            SpecDungeonInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            info = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            info = Singleton<CorgiStaticData>.Instance.GetData("termDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            info = Singleton<CorgiStaticData>.Instance.GetData("periodicDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            info = Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            info = Singleton<CorgiStaticData>.Instance.GetData("tierDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return info;

            return null;
        }

        /// <summary>
        /// Mirrors GetSpecDungeonInfo table by table and returns the enum of the first table
        /// holding the code, or Unknown when none does. Only the existence of a row matters here;
        /// its contents are never read.
        /// </summary>
        public static DungeonType GetDungeonType(long dungeonCode)
        {
            SpecDungeonInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("dungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.Normal;

            info = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.Heroic;

            info = Singleton<CorgiStaticData>.Instance.GetData("termDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.Term;

            info = Singleton<CorgiStaticData>.Instance.GetData("periodicDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.Periodic;

            info = Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.SubStory;

            info = Singleton<CorgiStaticData>.Instance.GetData("tierDungeonInfo", dungeonCode) as SpecDungeonInfo;
            if (info != null) return DungeonType.Tier;

            return DungeonType.Unknown;
        }


        /// <summary>
        /// Tries nine stage tables in turn, each only while nothing has been found: stage, term,
        /// periodic, heroic, raid, abyss, subStory, tier and bossRaid, an order that differs from
        /// the dungeon lookups. These are direct casts, so a null result passes through as null but
        /// a row of another type would throw InvalidCastException rather than being skipped.
        /// </summary>
        public static SpecStageInfo GetSpecStageInfo(long stageCode)
        {
            SpecStageInfo stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("stageInfo", stageCode);
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("termStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("periodicStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("heroicStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("raidStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("abyssStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("subStoryStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("tierStageInfo", stageCode);
            }
            if (stageInfo == null)
            {
                stageInfo = (SpecStageInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidStageInfo", stageCode);
            }
            return stageInfo;
        }

        /// <summary>
        /// Keyed lookup in the normal dungeon group table; heroic and tier groups live in separate
        /// tables with their own getters below.
        /// </summary>
        public static SpecDungeonGroupInfo GetSpecDungeonGroupInfo(long dungeonGroupCode)
        {
            SpecDungeonGroupInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("dungeonGroupInfo", dungeonGroupCode) as SpecDungeonGroupInfo;

            return info;
        }

        /// <summary>
        /// Heroic counterpart of GetSpecDungeonGroupInfo, returning the same row type from
        /// heroicDungeonGroupInfo.
        /// </summary>
        public static SpecDungeonGroupInfo GetSpecHeroicDungeonGroupInfo(long dungeonGroupCode)
        {
            SpecDungeonGroupInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonGroupInfo", dungeonGroupCode) as SpecDungeonGroupInfo;

            return info;
        }

        /// <summary>
        /// Tier counterpart, reading tierDungeonGroupInfo with the same null-on-miss as-cast.
        /// </summary>
        public static SpecDungeonGroupInfo GetSpecTierDungeonGroupInfo(long dungeonGroupCode)
        {
            SpecDungeonGroupInfo info = null;
            info = Singleton<CorgiStaticData>.Instance.GetData("tierDungeonGroupInfo", dungeonGroupCode) as SpecDungeonGroupInfo;

            return info;
        }

        /// <summary>
        /// Collects the distinct reward item codes a dungeon can drop by walking dungeon, then its
        /// stages, then each stage's monster presets, then each preset's reward set followed by its
        /// event reward set. The result keeps first-seen order; for rewards [5, 7] in one preset
        /// and [7, 9] in the next it is [5, 7, 9].
        /// </summary>
        public static List<long> GetDropItemCode(long dungeonInfoCode)
        {
            List<long> resultList = new List<long>();

            SpecDungeonInfo dungeonChapter = GetSpecDungeonInfo(dungeonInfoCode);

            // An unknown dungeon or one without stages yields an empty list, never null, so
            // callers can iterate the result without a null check.
            if (dungeonChapter == null || dungeonChapter.stages == null) return resultList;

            for (int i = 0; i < dungeonChapter.stages.Count; i++)
            {
                long stageCode = dungeonChapter.stages[i];
                SpecStageInfo stageInfo = GetSpecStageInfo(stageCode);
                // Stages missing from every stage table, or without presets, are skipped instead
                // of ending the walk.
                if (stageInfo == null || stageInfo.presetCode == null) continue;

                for (int j = 0; j < stageInfo.presetCode.Count; j++)
                {
                    // Preset rows come through a direct cast, so only a null row is tolerated; a
                    // preset without a reward set is skipped along with its event rewards.
                    SpecMonsterPresetInfo preSetInfo =
                        (SpecMonsterPresetInfo)
                            Singleton<CorgiStaticData>.Instance.GetData("monsterPresetInfo",
                                stageInfo.presetCode[j]);
                    if (preSetInfo == null || preSetInfo.rewardSet == null) continue;

                    for (int k = 0; k < preSetInfo.rewardSet.Count; k++)
                    {
                        long itemCode = preSetInfo.rewardSet[k];
                        bool isAdd = true;
                        if (itemCode == 100) continue;//골드는 제외
                        // Linear duplicate check against everything collected so far across all
                        // stages and both reward sets, so the cost grows with the square of the
                        // number of distinct codes.
                        for (int l = 0; l < resultList.Count; l++)
                        {
                            if (resultList[l] == itemCode)
                            {
                                isAdd = false;
                                break;
                            }
                        }

                        if (isAdd) resultList.Add(itemCode);
                    }


                    // The null test sits in the loop condition, so a preset without event rewards
                    // skips this loop while its normal rewards above still count; event codes get
                    // the same exclusion and duplicate check.
                    for (int k = 0; preSetInfo.eventRewardSet != null && k < preSetInfo.eventRewardSet.Count; k++)
                    {
                        long itemCode = preSetInfo.eventRewardSet[k];
                        bool isAdd = true;
                        if (itemCode == 100) continue;//골드는 제외
                        for (int l = 0; l < resultList.Count; l++)
                        {
                            if (resultList[l] == itemCode)
                            {
                                isAdd = false;
                                break;
                            }
                        }

                        if (isAdd) resultList.Add(itemCode);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Searches the normal group table first and the heroic group table second, then takes only
        /// the first entry of the group's exploreCode list. When neither table has the group or its
        /// list is empty, exploreCode stays 0 and GetExploreInfo is still called with 0, so the
        /// result then depends entirely on that method.
        /// </summary>
        public static SpecExploreInfo GetExploreInfoBySeason1DungeonGroupCode(long dungeonGroupCode)
        {
            long exploreCode = 0;
            SpecDungeonGroupInfo groupInfo = GetSpecDungeonGroupInfo(dungeonGroupCode);
            if (groupInfo == null)
            {
                groupInfo = GetSpecHeroicDungeonGroupInfo(dungeonGroupCode);
            }
            if (groupInfo != null)
            {
                if (groupInfo.exploreCode != null && groupInfo.exploreCode.Count > 0)
                {
                    exploreCode = groupInfo.exploreCode[0];
                }
            }

            return Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);
        }

        public static SpecDungeonGroupInfo FindSpecDungeonGroupInfoByDungeonCode(long dungeonCode)
        {
            // Each normal group's dungeonCodeList is walked in full until a match, so the cost is
            // proportional to the total number of codes across both tables; a code listed in two
            // groups resolves to the first group in table order.
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("dungeonGroupInfo");
            foreach (StaticSpecData data in list)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                foreach (long code in groupInfo.dungeonCodeList)
                {
                    if (dungeonCode == code)
                    {
                        return groupInfo;
                    }
                }
            }

            // Heroic groups are searched only after every normal group failed to match, so a code
            // present in both resolves to the normal group.
            List<StaticSpecData> listH = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonGroupInfo");
            foreach (StaticSpecData data in listH)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                foreach (long code in groupInfo.dungeonCodeList)
                {
                    if (dungeonCode == code)
                    {
                        return groupInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same first-match scan over the sub-story group table, returning null for a missing table
        /// and skipping rows that are not SpecSubStoryDungeonInfo groups or have no code list.
        /// </summary>
        public static SpecSubStoryDungeonGroupInfo FindSpecSubStoryDungeonGroupInfoByDungeonCode(long dungeonCode)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonGroupInfo");

            if (list == null) return null;

            foreach (StaticSpecData data in list)
            {
                SpecSubStoryDungeonGroupInfo groupInfo = data as SpecSubStoryDungeonGroupInfo;

                if (groupInfo == null || groupInfo.dungeonCodeList == null) continue;

                foreach (long code in groupInfo.dungeonCodeList)
                {
                    if (dungeonCode == code)
                    {
                        return groupInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// General form of the group search taking the table name, so any table whose rows are
        /// SpecDungeonGroupInfo can be scanned; the first group listing the code wins, and no match
        /// returns null.
        /// </summary>
        public static SpecDungeonGroupInfo FindSpecDungeonGroupInfoByDungeonCode(string name, long dungeonCode)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(name);
            foreach (StaticSpecData data in list)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                foreach (long code in groupInfo.dungeonCodeList)
                {
                    if (dungeonCode == code)
                    {
                        return groupInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Flattens every sub-story group into a list of its dungeon infos in table order, skipping
        /// codes under 10000 with the same threshold as GetMakeDungeonCodeList. The fetched info is
        /// added unchecked, so an entry is null when a listed code has no row in
        /// subStoryDungeonInfo.
        /// </summary>
        public static List<SpecSubStoryDungeonInfo> GetSubDungeonList()
        {
            List<SpecSubStoryDungeonInfo> resultList = new List<SpecSubStoryDungeonInfo>();
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonGroupInfo");

            foreach (StaticSpecData data in list)
            {
                SpecSubStoryDungeonGroupInfo groupInfo = data as SpecSubStoryDungeonGroupInfo;

                if (groupInfo == null || groupInfo.dungeonCodeList == null) continue;

                foreach (long code in groupInfo.dungeonCodeList)
                {
                    // Threshold shared with the make-dungeon lists: code 9999 is skipped while
                    // 10000 is kept.
                    if (10000 > code) continue;
                    SpecSubStoryDungeonInfo subStoryDungeonInfo = (SpecSubStoryDungeonInfo) Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo",code);
                    resultList.Add(subStoryDungeonInfo);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Collects every code of every normal group in table order, dropping codes under 10000 as
        /// the comment below states; duplicates across groups are kept, and no per-group
        /// de-duplication is done.
        /// </summary>
        public static List<long> GetMakeDungeonCodeList()
        {
            List<long> makeDungeonCodeList = new List<long>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("dungeonGroupInfo");
            foreach (StaticSpecData data in list)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                foreach (long code in groupInfo.dungeonCodeList)
                {
                    //signal dungeon stage code is  xxxxyxx form.
                    //so over 10000 > singal dungeon , under has multy dungeon
                    if (10000 > code) continue;

                    makeDungeonCodeList.Add(code);

                }
            }
            return makeDungeonCodeList;
        }

        /// <summary>
        /// Heroic variant with no 10000 threshold: every code of every heroic group is returned in
        /// table order, duplicates included.
        /// </summary>
        public static List<long> GetMakeHeroicDungeonCodeList()
        {
            List<long> makeDungeonCodeList = new List<long>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonGroupInfo");
            foreach (StaticSpecData data in list)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                foreach (long code in groupInfo.dungeonCodeList)
                {
                    makeDungeonCodeList.Add(code);
                }
            }
            return makeDungeonCodeList;
        }

        /// <summary>
        /// Takes only the last code of each normal group, then applies the 10000 threshold, so a
        /// group listing [10101, 10102, 10103] contributes 10103 and a group ending in 902
        /// contributes nothing. A missing table returns null rather than an empty list.
        /// </summary>
        public static List<long> GetMakeLastDungeonCodeList()
        {
            List<long> makeDungeonCodeList = new List<long>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("dungeonGroupInfo");

            if (list == null) return null;


            foreach (StaticSpecData data in list)
            {

                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                // Index Count - 1 is read directly, so each group needs at least one code; an
                // empty list would throw ArgumentOutOfRangeException here.
                long code = groupInfo.dungeonCodeList[groupInfo.dungeonCodeList.Count - 1];

                //signal dungeon stage code is  xxxxyxx form.
                //so over 10000 > singal dungeon , under has multy dungeon
                if (10000 > code) continue;

                makeDungeonCodeList.Add(code);

            }
            return makeDungeonCodeList;
        }

        /// <summary>
        /// Heroic counterpart of GetMakeLastDungeonCodeList: the last code of each heroic group
        /// with no threshold, null for a missing table, and the same need for a non-empty code list
        /// per group.
        /// </summary>
        public static List<long> GetMakeLastHeroicDungeonCodeList()
        {
            List<long> makeDungeonCodeList = new List<long>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("heroicDungeonGroupInfo");
            if (list == null) return null;
            foreach (StaticSpecData data in list)
            {
                SpecDungeonGroupInfo groupInfo = data as SpecDungeonGroupInfo;
                long code = groupInfo.dungeonCodeList[groupInfo.dungeonCodeList.Count - 1];

                makeDungeonCodeList.Add(code);

            }
            return makeDungeonCodeList;
        }

        /// <summary>
        /// Searches skill names in two tiers: names starting with the text first, then names
        /// containing it elsewhere, each tier in table order. For 'Fire', 'Fireball' comes before
        /// 'Greater Fire'. Null or empty text and a missing table give null, while no match gives
        /// an empty list.
        /// </summary>
        public static List<SpecSkillInfo> FindSkillInfoWithSkillName(string skillNamePrefix)
        {
            if (string.IsNullOrEmpty(skillNamePrefix)) return null;

            List<StaticSpecData> skillList = Singleton<CorgiStaticData>.Instance.GetData("skillInfo");
            if (skillList == null) return null;

            List<SpecSkillInfo> containsNameList = new List<SpecSkillInfo>();
            List<SpecSkillInfo> includeNameList = new List<SpecSkillInfo>();

            foreach (StaticSpecData data in skillList)
            {
                SpecSkillInfo skillInfo = data as SpecSkillInfo;
                if (skillInfo == null || skillInfo.name == null) continue;
                // The else-if keeps a name that starts with the text out of the second tier, so no
                // skill appears twice. String.StartsWith(string) compares with the current culture
                // while Contains compares ordinally, so the two tiers can differ on
                // culture-sensitive text.
                if (skillInfo.name.StartsWith(skillNamePrefix))
                {
                    containsNameList.Add(skillInfo);
                }
                else if (skillInfo.name.Contains(skillNamePrefix))
                {
                    includeNameList.Add(skillInfo);
                }
            }

            // The second tier is appended to the first list, and that first list is the one
            // returned.
            containsNameList.AddRange(includeNameList);

            return containsNameList;
        }

        /// <summary>
        /// Keyed lookup in skillInfo; the early null return and the as-cast both yield null, the
        /// latter when the row is of another type.
        /// </summary>
        public static SpecSkillInfo GetSpecSkillInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("skillInfo", code);
            if (data == null) return null;

            return data as SpecSkillInfo;
        }

        /// <summary>
        /// Keyed lookup in skillScrollInfo; the scroll row supplies maxSkillLevel, skillExpTable,
        /// baseSkillCode and skillGrade to the skill level and experience helpers below.
        /// </summary>
        public static SpecSkillScrollInfo GetSpecSkillScrollInfo(long code)
        {
            SpecSkillScrollInfo info = Singleton<CorgiStaticData>.Instance.GetData("skillScrollInfo", code) as SpecSkillScrollInfo;
            return info;
        }

        /// <summary>
        /// Keyed lookup in equipInfo, also used by GetRandomGachaSpecEquipInfo to resolve a
        /// randomly chosen code.
        /// </summary>
        public static SpecEquipInfo GetSpecEquipInfo(long code)
        {
            SpecEquipInfo info = Singleton<CorgiStaticData>.Instance.GetData("equipInfo", code) as SpecEquipInfo;
            return info;
        }

        /// <summary>
        /// Keyed lookup in relicInfo with null for a missing row or a row of another type.
        /// </summary>
        public static SpecRelicInfo GetSpecRelicInfo(long code)
        {
            SpecRelicInfo info = Singleton<CorgiStaticData>.Instance.GetData("relicInfo", code) as SpecRelicInfo;
            return info;
        }

        // 장비레벨 = 최대 레벨, exp =현재 누적 경험치
        // previousLevelMaxExp = 이전강화레벨까지 되는 누적 경험치
        // currentLevelMaxExp = 여기까지 모자른 경험치
        public static int GetSampleEquipLevelByExp(int maxLevel, int exp, out int previousLevelMaxExp, out int currentLevelMaxExp)
        {
            // Walks levels 1 to maxLevel in the season 2 enhance table, treating enhanceExp as
            // cumulative thresholds: the level is the last one whose threshold exp meets,
            // previousLevelMaxExp is that threshold, and currentLevelMaxExp is the first threshold
            // not met. For thresholds 100, 300, 600 and exp 350 the result is level 2, previous
            // 300, current 600.
            previousLevelMaxExp = 0;
            currentLevelMaxExp = 0;
            int level = 0;
            // If every threshold up to maxLevel is met, currentLevelMaxExp stays 0; if the first
            // is not met, level and previousLevelMaxExp both stay 0. A maxLevel of 0 or less skips
            // the loop and returns 0.
            for (int i = 1; i <= maxLevel; i++)
            {
                // Each step scans the whole season 2 table through GetEquipEnhanceInfoS2, so this
                // loop costs maxLevel times the table size; a level without a row is skipped
                // without stopping the walk.
                SpecEquipEnhanceInfoS2 enhaceInfo = GetEquipEnhanceInfoS2(i);
                if (enhaceInfo == null) continue;
                if (exp >= enhaceInfo.enhanceExp)
                {
                    level = i;
                    previousLevelMaxExp = enhaceInfo.enhanceExp;
                }
                else if (exp < enhaceInfo.enhanceExp)
                {
                    currentLevelMaxExp = enhaceInfo.enhanceExp;
                    break;
                }
                
            }

            return level;
        }

        /// <summary>
        /// Linear scan of skillExpTable for the row whose level and expType both match, expType by
        /// exact string equality; a missing table or no match gives null.
        /// </summary>
        public static SpecSkillExpInfo GetSkillBookExpInfo(string expTable,int level)
        {
            
            List<StaticSpecData> skillBookSet = Singleton<CorgiStaticData>.Instance.GetData("skillExpTable");
            if (skillBookSet == null) return null;

            foreach(StaticSpecData data in skillBookSet)
            {
                SpecSkillExpInfo info = data as SpecSkillExpInfo;

                if (info.level == level && info.expType == expTable)
                {
                    return info;
                }
            }

            return null;
        }
        /// <summary>
        /// Convenience overload that discards the previous and next thresholds and returns only the
        /// level.
        /// </summary>
        public static int GetSampleSkillLevelByExp(long skillCode, int exp)
        {
            int previousExp, currentExp;
            return GetSampleSkillLevelByExp(skillCode, exp, out previousExp, out currentExp);
        }

       
            
        // skillCode = 스크롤 Code
        // 스킬레벨 = 최대 레벨, exp =현재 누적 경험치
        // previousLevelMaxExp = 이전 레벨까지 되는 누적 경험치
        // currentLevelMaxExp = 여기까지 모자른 경험치
        public static int GetSampleSkillLevelByExp( long skillCode, int exp , out int previousLevelMaxExp, out int currentLevelMaxExp )
        {
            previousLevelMaxExp = 0;
            currentLevelMaxExp = 0;
            
            // The scroll's skillExpTable names which rows of skillExpTable apply; an unknown
            // scroll returns level 0, the only way this method returns less than 1.
            SpecSkillScrollInfo specScrollInfo = GetSpecSkillScrollInfo(skillCode);

            if (specScrollInfo == null) return 0;

            // Levels 1 to maxSkillLevel - 1 are checked and a met threshold at level i gives level
            // i + 1, so the result never exceeds maxSkillLevel. With maxSkillLevel 5 and
            // thresholds 10, 30, 60, 100, exp 45 gives level 3, previous 30, current 60; exp 150
            // gives level 5, previous 100, current 0.
            int level = 1;
            // maxSkillLevel 5 : A ( A 스킬은 총 5 레벨까지 존재)
            //maxLevel = 5 일 경우 B (레벨은 B  레벨이 되면 유저는 B + 1 인스턴스를 가진다.

            //레벨이 만랩이 아닐 떄
            for (int i = 1; i < specScrollInfo.maxSkillLevel; i++)
            {
                SpecSkillExpInfo expInfo = GetSkillBookExpInfo(specScrollInfo.skillExpTable, i);

                // A missing exp row is skipped, so a gap in the table neither raises the level nor
                // ends the search.
                if (expInfo == null)
                {
                    continue;
                }

                //현재 레벨의 경험치가 표 원하는 경험치 보다 높을 경우
                if (exp >= expInfo.exp)
                {
                    level = i + 1; //레벨이 이미 넘으면 도달한 레벨보다 내 레벨은 하나 높아야한다.
                    previousLevelMaxExp = expInfo.exp;
                }
                else if (exp < expInfo.exp)
                {
                    currentLevelMaxExp = expInfo.exp;//현재 레벨의 경험치를 표에 있는 경험치로 한다.
                    break;
                }
            }

            return level;
        }

        /// <summary>
        /// Sums experience across the grade chain of a scroll, where the scroll for grade i is
        /// computed as baseSkillCode + (i - 1) * 100. Lower grades contribute their threshold at
        /// maxSkillLevel - 1, the full amount needed for their top level; the scroll's own grade
        /// contributes the threshold at skillLevel - 1. With base 3000, grade 3 and skillLevel 2,
        /// codes 3000 and 3100 add their top thresholds and 3200 adds its level 1 threshold.
        /// </summary>
        public static int GetAllStackedSkillBookExp(long skillCode , int skillLevel )
        {
            int exp = 0;

            SpecSkillScrollInfo specScrollInfo = GetSpecSkillScrollInfo(skillCode);
            // An unknown scroll returns 0 before any summing; missing scroll or exp rows inside
            // the chain simply add nothing.
            if (specScrollInfo == null) return 0;

            long baseCode = specScrollInfo.baseSkillCode;
            // 하위 스킬들 먼저 계산
            for(int i = 1 ; i <= specScrollInfo.skillGrade; i++ )
            {
                long skillScrollCode = baseCode + (i - 1) * 100;
                SpecSkillScrollInfo specInfo = GetSpecSkillScrollInfo(skillScrollCode);

                if (specInfo != null)
                {
                    if (i < specScrollInfo.skillGrade)
                    {
                        SpecSkillExpInfo expInfo = GetSkillBookExpInfo(specInfo.skillExpTable, specInfo.maxSkillLevel - 1);
                        if (expInfo == null) continue;
                        exp += expInfo.exp;
                    }
                    else
                    {
                        // For skillLevel 1 this asks for level 0, which adds nothing unless the
                        // exp table has a level 0 row for that table name.
                        SpecSkillExpInfo expInfo = GetSkillBookExpInfo(specInfo.skillExpTable, skillLevel - 1);
                        if (expInfo == null) continue;
                        exp += expInfo.exp;
                    }
                }
            }

            return exp;
        }

        /// <summary>
        /// Maps payment type and item type to one of six gacha tables, then returns the first row
        /// whose itemCode equals the code. Combinations not listed, such as Gem with 'item' or Fp
        /// with 'equip', match no branch and GetData is then called with string.Empty.
        /// </summary>
        public static SpecShopGachaItemInfo GetGachaResultItemInfo(PaymentType payType, string itemType, long code)
        {
            string gachaInfoName = string.Empty;
            if (payType == PaymentType.Fp && itemType == "skill")
            {
                gachaInfoName = "shopFPointSkill";
            }
            else if (payType == PaymentType.Fp && itemType == "item")
            {
                gachaInfoName = "shopFPointItem";
            }
            else if (payType == PaymentType.Fp && itemType == "relic")
            {
                gachaInfoName = "shopFPointRelic";
            }
            else if (payType == PaymentType.Gem && itemType == "skill")
            {
                gachaInfoName = "shopGemSkill";
            }
            else if (payType == PaymentType.Gem && itemType == "equip")
            {
                gachaInfoName = "shopGemEquip";
            }
            else if (payType == PaymentType.Gem && itemType == "relic")
            {
                gachaInfoName = "shopGemRelic";
            }

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(gachaInfoName);

            // A missing table gives null before the scan; rows are matched on itemCode alone, so
            // the first row for a code wins.
            if (list == null) return null;

            foreach (StaticSpecData data in list)
            {
                SpecShopGachaItemInfo shopGachaItemInfo = data as SpecShopGachaItemInfo;
                if (shopGachaItemInfo.itemCode == code)
                    return shopGachaItemInfo;
            }

            return null;
        }

        public static SpecFeatInfo GetFeatInfo(long featCode)
        {
            // Codes of zero or below are rejected before any lookup and give null.
            if (featCode > 0)
            {
                SpecFeatInfo info = Singleton<CorgiStaticData>.Instance.GetData("featInfo", featCode) as SpecFeatInfo;
                return info;
            }
            return null;
        }

        /// <summary>
        /// Falls back to the localized DefaultFeatTitle string when the code is not positive or has
        /// no featInfo row; the int code widens to long for GetFeatInfo.
        /// </summary>
        public static string GetFeatTitle(int featCode)
        {
            SpecFeatInfo info = GetFeatInfo(featCode);
            if (info != null)
            {
                return info.title;
            }
            return GameDataString.GetString("DefaultFeatTitle");
        }

        /// <summary>
        /// Computes the sale price of an inventory entry: stackable kinds multiply unit
        /// SellingPrice by CurStack, while Equip and Skill use SellingPrice once. Types without a
        /// branch, such as Relic or SoulStone, start from 0. The total is then scaled by the guild
        /// selling bonus and rounded half up.
        /// </summary>
        public static int GetItemSellingPrice(IInventoryItem inventoryItem)
        {
            int totalPrice = 0;

            InventoryItemType i_curType = inventoryItem.ItemType;

            if (i_curType == InventoryItemType.Dust)
            {
                DustItem dustItem = inventoryItem as DustItem;
                // Price times stack is plain int arithmetic, so in an unchecked context a very
                // large product wraps around rather than throwing.
                totalPrice = dustItem.SellingPrice * dustItem.CurStack;
            }
            else if (i_curType == InventoryItemType.Enhancer)
            {
                EnhancerItem enhanceItem = inventoryItem as EnhancerItem;
                totalPrice = enhanceItem.SellingPrice * enhanceItem.CurStack;
            }
            else if (i_curType == InventoryItemType.Equip)
            {
                EquipItem equipItem = inventoryItem as EquipItem;
                totalPrice =  (int)(equipItem.SellingPrice);
            }
            else if (i_curType == InventoryItemType.Essence)
            {
                EssenceItem essenceItem = inventoryItem as EssenceItem;
                totalPrice = essenceItem.SellingPrice * essenceItem.CurStack;
            }
            else if (i_curType == InventoryItemType.Skill)
            {
                SkillItem skillItem = inventoryItem as SkillItem;
                totalPrice = skillItem.SellingPrice;
            }
            else if (i_curType == InventoryItemType.Summons)
            {
                SummonItem summonItem = inventoryItem as SummonItem;
                totalPrice = summonItem.SellingPrice * summonItem.CurStack;
            }
            else if (i_curType == InventoryItemType.Token)
            {
                TokenItem tokenItem = inventoryItem as TokenItem;
                totalPrice = tokenItem.SellingPrice * tokenItem.CurStack;
            }
            else if (i_curType == InventoryItemType.Jewel)
            {
                JewelItem item = inventoryItem as JewelItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.Luxury)
            {
                LuxuryItem item = inventoryItem as LuxuryItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.Boost)
            {
                BoostItem item = inventoryItem as BoostItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.Stamina)
            {
                StaminaItem item = inventoryItem as StaminaItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.FortuneCoin)
            {
                FortuneCoinItem item = inventoryItem as FortuneCoinItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.FortuneEquip)
            {
                FortuneEquipItem item = inventoryItem as FortuneEquipItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }
            else if (i_curType == InventoryItemType.SoulPiece)
            {
                SoulPieceItem item = inventoryItem as SoulPieceItem;
                totalPrice = item.SellingPrice * item.CurStack;
            }

            // Rounding half up through Floor(x + 0.5): price 33 with bonus 1.05 gives 34.65 + 0.5
            // = 35.15, floored to 35. The product is a float, so very large totals keep only about
            // seven significant digits.
            float tempGold = totalPrice* GetGuildSellBonusBenefit();
            tempGold += 0.5f;
            totalPrice = (int)Math.Floor(tempGold);
            return totalPrice;
        }

        /// <summary>
        /// Multiplier of 1 plus the conditionValue of the first SellingPriceBonus benefit among the
        /// player's guild benefits; a conditionValue of 0.05 gives 1.05.
        /// </summary>
        public static float GetGuildSellBonusBenefit()
        {
            // Without a guild the benefit codes are never fetched and the multiplier is exactly 1,
            // leaving prices unchanged.
            if (!Singleton<GuildManager>.Instance.HasGuild)
            {
                return 1.0f;
            }
            float returnValue = 1.0f;
            
            SpecGuildBenefit benefit = null;

            long[] benefitCodes = Singleton<GuildManager>.Instance.GetMySpecGuildBenefitCodes();
            for (int i = 0; i < benefitCodes.Length; i++)
            {
                benefit = Singleton<GuildManager>.Instance.GetSpecGuildBenefit(benefitCodes[i]);
                // The break means only the first matching benefit counts; further
                // SellingPriceBonus entries are ignored rather than added.
                if (benefit.benefitType == GuildBenefitType.SellingPriceBonus)
                {
                    returnValue += benefit.conditionValue;
                    break;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Estimates the dust each equip would yield if fused, summed per grade bucket. Per equip:
        /// levelEnhance = ceil(level × 0.1), gradeEnhance = ceil(levelEnhance × the grade's
        /// fuseItemValue), dust = round(gradeEnhance × the equip's DustRatio × sumRatio). An empty
        /// list returns null, not an empty result.
        /// </summary>
        public static SamplingDustResult GetDustCountItemFuse(List<IInventoryItem> items)
        {
            if (items.Count == 0) return null;

            SamplingDustResult returnResult = new SamplingDustResult();

            foreach( IInventoryItem item in items )
            {
                if(item.ItemType == InventoryItemType.Jewel)
                {
                    // Jewels count one each and then fall through to the Equip test below, which
                    // skips them, so they never add dust.
                    returnResult.Taaffeite++;
                }

                if( item.ItemType != InventoryItemType.Equip ) continue;

                EquipItem equip = item as EquipItem;

                SpecEquipGradeInfo gradeInfo = Singleton<CorgiStaticData>.Instance.GetEquipGradeInfo(equip.EquipGrade);
                // Equips whose grade has no grade row contribute nothing and are not counted in
                // any bucket.
                if( gradeInfo == null ) continue;

                int dustValue = 0;

                //레벨 증가에 따른 파편 증감치만 적용.

                double levelEnhance = Math.Ceiling(equip.EquipLevel * 0.1);

                // Example: level 35 gives ceil(3.5) = 4, and with fuseItemValue 2.5 that becomes
                // ceil(10.0) = 10.
                double gradeEnhance = Math.Ceiling(levelEnhance * gradeInfo.fuseItemValue);

                //강화증가 갑적용.
                float sumRatio = 1f;

                // An enhanced equip replaces the default ratio of 1 with the dustRatio of its
                // enhance row, taken from the season 1 or season 2 table depending on the equip,
                // keyed by the enhance count as row code.
                if (equip.IntensionCount > 0)
                {
                    if(equip.IsSeason1)
                    {
                        SpecEquipEnhanceInfo enhanceInfo = GetEquipEnhanceInfo(equip.IntensionCount);
                        sumRatio = enhanceInfo.dustRatio;
                    }
                    else
                    {
                        SpecEquipEnhanceInfoS2 enhanceInfo = GetEquipEnhanceInfoS2(equip.IntensionCount);
                        sumRatio = enhanceInfo.dustRatio;
                    }
                    
                }

                // Smelting adds its ratio's excess over 1 instead of multiplying: enhance 1.2 and
                // smelt 1.1 give 1.3, not 1.32. With no enhancement the base of 1 still applies,
                // so smelt 1.1 alone gives 1.1.
                if (equip.SmeltCount > 0)
                {
                    SpecSmeltInfo smeltInfo = Singleton<CorgiStaticData>.Instance.GetSmeltInfo(equip.SmeltCount);
                    sumRatio += smeltInfo.dustRatio - 1.0f;

                }
                
                // Math.Round on a double rounds midpoints to even by default, so 12.5 becomes 12
                // and 13.5 becomes 14. Continuing the example, gradeEnhance 10 with DustRatio 1
                // and sumRatio 1.3 yields 13.
                dustValue = (int)Math.Round(gradeEnhance * equip.DustRatio * sumRatio);

                if (equip.EquipGrade == EquipGrade.Common || equip.EquipGrade == EquipGrade.Rare)
                {
                    returnResult.commonRare += dustValue;
                }
                else if (equip.EquipGrade == EquipGrade.Epic)
                {
                    returnResult.epic += dustValue;
                }
                else if (equip.EquipGrade == EquipGrade.Fabled)
                {
                    returnResult.fabled += dustValue;
                }
                else
                {
                    returnResult.legeondary += dustValue;
                }

            }

            return returnResult;
        }

        /// <summary>
        /// Convenience overload that discards the point range of the tier.
        /// </summary>
        public static SpecVipBonusInfo GetVipBonusInfo(int vipPoint)
        {
            int minPoint = 0;
            int maxPoint = 0;
            return GetVipBonusInfo(vipPoint, ref minPoint, ref maxPoint);
        }

        /// <summary>
        /// Returns the first vipBonusInfo row whose vipRank equals the enum's integer value, or
        /// null when no row or no table matches.
        /// </summary>
        public static SpecVipBonusInfo GetVipBonusInfo(VipRankType vipRank)
        {
            string tableName = "vipBonusInfo";
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(tableName);
            if (list == null)
                return null;

            foreach (StaticSpecData data in list)
            {
                SpecVipBonusInfo info = data as SpecVipBonusInfo;
                if (info.vipRank == (int)vipRank)
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Treats rows as ascending by needVipPoint and returns the highest tier whose requirement
        /// the points meet, with that requirement as minPoint and the next tier's as maxPoint. For
        /// rows needing 0, 100 and 300 points and 150 points held, the 100-point row is returned
        /// with range 100 to 300.
        /// </summary>
        public static SpecVipBonusInfo GetVipBonusInfo(int vipPoint, ref int minPoint, ref int maxPoint)
        {
            string tableName = "vipBonusInfo";
            SpecVipBonusInfo info = null;
            // The range starts as 0 to int.MaxValue and keeps those values when the table is
            // missing, since that path returns before either is changed.
            minPoint = 0;
            maxPoint = int.MaxValue;
            bool bCanFind = false;

            SpecVipBonusInfo tempInfo = null;

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(tableName);
            if (list == null)
                return null;

            foreach (StaticSpecData data in list)
            {
                SpecVipBonusInfo curInfo = data as SpecVipBonusInfo;

                // The first row whose requirement exceeds the points ends the search; the row
                // before it, held in tempInfo, is the current tier.
                if (vipPoint < curInfo.needVipPoint)
                {
                    bCanFind = true;
                    info = tempInfo;
                    minPoint = tempInfo.needVipPoint;
                    maxPoint = curInfo.needVipPoint;
                    break;
                }

                tempInfo = curInfo;
            }

            // No row exceeded the points: with 500 points against the rows above, the last row is
            // returned with minPoint and maxPoint both 300; vipPoint 0 instead takes the first two
            // rows as the range, which needs at least two rows.
            if (bCanFind == false)
            {
                if (vipPoint == 0)
                {
                    SpecVipBonusInfo minInfo = list[0] as SpecVipBonusInfo;
                    SpecVipBonusInfo maxInfo = list[1] as SpecVipBonusInfo;
                    info = minInfo;
                    minPoint = minInfo.needVipPoint;
                    maxPoint = maxInfo.needVipPoint;
                }
                else
                {
                    int index = list.Count - 1;
                    SpecVipBonusInfo detailInfo = list[index] as SpecVipBonusInfo;
                    info = detailInfo;
                    minPoint = detailInfo.needVipPoint;
                    maxPoint = detailInfo.needVipPoint;
                }
            }

            return info;
        }

        /// <summary>
        /// Same rank match as GetVipBonusInfo by rank but over vipRewardInfo; first matching row or
        /// null.
        /// </summary>
        public static SpecVipRewardInfo GetVipRewardInfo(VipRankType vipRank)
        {
            string tableName = "vipRewardInfo";
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(tableName);
            if (list == null)
                return null;

            foreach (StaticSpecData data in list)
            {
                SpecVipRewardInfo info = data as SpecVipRewardInfo;
                if (info.vipRank == (int)vipRank)
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Linear scan of relicEnhanceInfo for the row whose level matches; rows are direct-cast,
        /// and an empty or missing table gives null.
        /// </summary>
        public static SpecRelicEnhanceInfo GetRelicEnhanceInfo(int level)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("relicEnhanceInfo");

            if (list != null && list.Count > 0)
            {
                foreach (StaticSpecData data in list)
                {
                    SpecRelicEnhanceInfo levelInfo = (SpecRelicEnhanceInfo)data;
                    if (levelInfo.level == level)
                    {
                        return levelInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// First itemInfo row that is a FortuneCoin of the given grade; 0 when none matches or the
        /// table is missing or empty, so 0 is the not-found value callers see.
        /// </summary>
        public static long GetFortuneCoinCode(EquipGrade grade)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("itemInfo");
            
            if( list != null && list.Count > 0 )
            {
                foreach (StaticSpecData data in list)
                {
                    SpecItemInfo info = (SpecItemInfo)data;
                    if( info.grade == grade && info.itemType == InventoryItemType.FortuneCoin)
                    {
                        return info.code;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Collects rows of the tutorial table for the chapter; only if none match does it read the
        /// instant tutorial table, so the two tables are never mixed in one result. The list is
        /// never null and is empty when neither table has the chapter.
        /// </summary>
        public static List<SpecTutorialInfo> GetSpecTutorialInfoList(int chapter)
        {
            List<SpecTutorialInfo> specTutorialInfoList = new List<SpecTutorialInfo>();

            List<StaticSpecData> dataList = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.TUTORIAL_INFO);
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; ++i)
                {
                    SpecTutorialInfo specTutorialInfo = dataList[i] as SpecTutorialInfo;
                    if (specTutorialInfo != null && specTutorialInfo.chapter == chapter)
                    {
                        specTutorialInfoList.Add(specTutorialInfo);
                    }
                }
            }

            if (specTutorialInfoList.Count == 0)
            {
                dataList = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.INSTANT_TUTORIAL_INFO);
                if (dataList != null)
                {
                    for (int i = 0; i < dataList.Count; ++i)
                    {
                        SpecTutorialInfo specTutorialInfo = dataList[i] as SpecTutorialInfo;
                        if (specTutorialInfo != null && specTutorialInfo.chapter == chapter)
                        {
                            specTutorialInfoList.Add(specTutorialInfo);
                        }
                    }
                }
            }

            return specTutorialInfoList;
        }

        /// <summary>
        /// Copies every row of the chapter title table that is a SpecChapterTitleInfo into a new
        /// list, skipping other types; a missing table gives an empty list.
        /// </summary>
        public static List<SpecChapterTitleInfo> GetSpecSpecChapterTitleInfoList()
        {
            List<SpecChapterTitleInfo> returnList = new List<SpecChapterTitleInfo>();
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.CHAPTER_TITLE_INFO);
            if (list == null)
            {
                return returnList;
            }

            foreach (StaticSpecData data in list)
            {
                var item = data as SpecChapterTitleInfo;
                if (item != null)
                {
                    returnList.Add(item);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Rebuilds the full chapter title list on every call, then returns the first entry whose
        /// listCurrentDungeonCode contains the code, or null.
        /// </summary>
        public static SpecChapterTitleInfo FindSpecChapterTitleInfo(long i_nFindDungeonCode)
        {
            List<SpecChapterTitleInfo> list = GetSpecSpecChapterTitleInfoList();
            foreach (SpecChapterTitleInfo info in list)
            {
                foreach (long nCode in info.listCurrentDungeonCode)
                {
                    if (nCode == i_nFindDungeonCode)
                    {
                        return info;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Copies every default graphic quality row into a new list; a missing table gives an empty
        /// list, never null.
        /// </summary>
        public static List<SpecDefaultGraphicQuality> GetSpecDefaultGraphicQuality()
        {
            List<SpecDefaultGraphicQuality> returnList = new List<SpecDefaultGraphicQuality>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.DEFAULT_GRAPHIC_INFO);
            if (list != null)
            {
                foreach (StaticSpecData data in list)
                {
                    var item = data as SpecDefaultGraphicQuality;
                    if (item != null)
                    {
                        returnList.Add(item);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Returns the itemInfo name, or the literal 'n/a' when the code has no row; the direct
        /// cast would throw if the row were of another type.
        /// </summary>
        public static string GetItemName(long code)
        {
            SpecItemInfo specItemInfo = (SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", code);
            if (specItemInfo != null)
            {
                return specItemInfo.name;
            }
            else
            {
                return "n/a";
            }
        }

        /// <summary>
        /// Reads the key from the characterInfo category of the localized string table.
        /// </summary>
        public static string GetPrologueText(string key)
        {
            return Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.characterInfo, key);
        }

        /// <summary>
        /// Fetches rows by consecutive code from 1 and stops at the first gap, so codes 1, 2, 3 and
        /// 5 return only rows 1 to 3. The result is in code order, not table order.
        /// </summary>
        public static List<SpecShopProductGemInfo> GetShopProductGemInfoList()
        {
            List<SpecShopProductGemInfo> returnList = new List<SpecShopProductGemInfo>();
            int nIndex = 1;
            while (true)
            {
                SpecShopProductGemInfo info = (SpecShopProductGemInfo)Singleton<CorgiStaticData>.Instance.GetData("shopProductGemInfo", nIndex);
                if (info == null) break;
                returnList.Add(info);
                ++nIndex;
            }
            return returnList;
        }

        /// <summary>
        /// Matches the productCode field by linear scan instead of the keyed lookup the list
        /// builder above uses; null when no row matches.
        /// </summary>
        public static SpecShopProductGemInfo GetShopProductGemInfo(int productCode)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("shopProductGemInfo");
            for (int i = 0; i < list.Count; i++)
            {
                SpecShopProductGemInfo info = list[i] as SpecShopProductGemInfo;
                if (info.productCode == productCode)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// First raidDungeonInfo row whose triggerItemCode equals the item code; the boss and guild
        /// raid tables are not searched here.
        /// </summary>
        public static SpecRaidDungeonInfo GetRaidDungeonInfoBySummonItem(long itemCode)
        {
            SpecRaidDungeonInfo bInfo = null;

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("raidDungeonInfo");
            foreach (StaticSpecData data in list)
            {
                SpecRaidDungeonInfo info = (SpecRaidDungeonInfo)data;
                if (info.triggerItemCode == itemCode)
                {
                    bInfo = info;
                    break;
                }
            }
            return bInfo;
        }

        //기본 레이드 인포를 검색
        public static SpecRaidDungeonInfo GetRaidDungeonInfo(long dungeonCode)
        {
            // Tries the raid table, then boss raid, then guild raid; the first non-null row wins,
            // so a code in more than one table resolves to the earlier one.
            SpecRaidDungeonInfo info = (SpecRaidDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("raidDungeonInfo", dungeonCode);
            if (info == null)
            {
                info = GetBossRaidDungeonInfo(dungeonCode);
            }
            if (info == null)
            {
                info = GetGuildRaidDungeonInfo(dungeonCode);
            }
            if (info == null)
            {
                return null;
            }
            return info;
        }

        //보스 레이드 중에 검색
        public static SpecRaidDungeonInfo GetBossRaidDungeonInfo(long dungeonCode)
        {
            // Keyed lookup in bossRaidDungeonInfo; the direct cast passes a null result through
            // unchanged.
            SpecRaidDungeonInfo info = (SpecRaidDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("bossRaidDungeonInfo", dungeonCode);
            if (info == null)
            {
                return null;
            }
            return info;
        }

        //길드 레이드 중에 검색
        public static SpecRaidDungeonInfo GetGuildRaidDungeonInfo(long dungeonCode)
        {
            // Keyed lookup in guildRaidDungeonInfo, the last table GetRaidDungeonInfo tries.
            SpecRaidDungeonInfo info = (SpecRaidDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("guildRaidDungeonInfo", dungeonCode);
            if (info == null)
            {
                return null;
            }
            return info;
        }

        /// <summary>
        /// Linear scan of equipEnhanceInfo comparing each row's Code with the enhance count, so
        /// enhance level n is the row with Code n; null when no row matches. GetDustCountItemFuse
        /// reads its dustRatio directly.
        /// </summary>
        public static SpecEquipEnhanceInfo GetEquipEnhanceInfo(int intensionCount)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("equipEnhanceInfo");

            for (int i = 0; i < list.Count; i++)
            {
                SpecEquipEnhanceInfo info = (SpecEquipEnhanceInfo)list[i];
                if (info.Code == intensionCount)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Season 2 counterpart over equipEnhanceInfoS2; GetSampleEquipLevelByExp calls it once per
        /// level, so that loop scans this table repeatedly.
        /// </summary>
        public static SpecEquipEnhanceInfoS2 GetEquipEnhanceInfoS2(int intensionCount)
        {

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("equipEnhanceInfoS2");

            for(int i =0; i < list.Count ; i++)
            {
                SpecEquipEnhanceInfoS2 info = ( SpecEquipEnhanceInfoS2 )list[i];
                if (info.Code == intensionCount)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every scrollSynthesis row of the grade in table order, of all types; no match
        /// gives an empty list.
        /// </summary>
        public static List<SpecScrollSynthesisInfo> GetScrollSynthesisList(int grade)
        {
            List<SpecScrollSynthesisInfo> retList = new List<SpecScrollSynthesisInfo>();
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("scrollSynthesis");
            for (int i = 0; i < list.Count; i++)
            {
                SpecScrollSynthesisInfo info = (SpecScrollSynthesisInfo)list[i];
                if (info.scrollGrade == grade)
                {
                    retList.Add(info);
                }
            }
            return retList;
        }

        /// <summary>
        /// Finds a jewel by scanning jewelInfo for a matching code instead of a keyed lookup; null
        /// when none matches.
        /// </summary>
        public static SpecJewelInfo GetSpecJewelInfo(long Code)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("jewelInfo");
            for(int i = 0; i< list.Count; i++)
            {
                SpecJewelInfo info = (SpecJewelInfo)list[i];
                if(info.code == Code)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Keyed lookup in soulStoneInfo; the direct cast only runs on a non-null row.
        /// </summary>
        public static SpecSoulStoneInfo GetSoulStoneInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("soulStoneInfo", code);
            if (data != null)
            {
                return (SpecSoulStoneInfo)data;
            }
            return null;
        }

        /// <summary>
        /// The level itself is the row key in soulStoneStackCountInfo.
        /// </summary>
        public static SpecSoulStoneStackCountInfo GetSoulStoneStackInfo(int level)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("soulStoneStackCountInfo", level);
            if (data != null)
            {
                return (SpecSoulStoneStackCountInfo)data;
            }
            return null;
        }

        /// <summary>
        /// raidType of the first raid row whose trigger item matches; null when none matches or the
        /// table is missing.
        /// </summary>
        public static string GetSummonItemType(long code)
        {
            List<StaticSpecData> aRaidInfoList =  Singleton<CorgiStaticData>.Instance.GetData("raidDungeonInfo");
            if (aRaidInfoList == null)
            {
                return null;
            }

            for (int i = 0; i < aRaidInfoList.Count; ++i)
            {
                SpecRaidDungeonInfo i_tSpecInfo = (SpecRaidDungeonInfo)aRaidInfoList[i];
                if (i_tSpecInfo != null && i_tSpecInfo.triggerItemCode == code)
                {
                    return i_tSpecInfo.raidType;
                }
            }

            return null;
        }
        /// <summary>
        /// Matches both grade and type, comparing the row's type string with the enum's name from
        /// ToString; 0 when none matches or the table is missing.
        /// </summary>
        public static int GetScrollSynthesisCost(int grade ,SkillType type)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("scrollSynthesis");
            if (list == null)
            {
                return 0;
            }

            for (int i = 0; i < list.Count; i++)
            {
                SpecScrollSynthesisInfo info = (SpecScrollSynthesisInfo)list[i];
                if (info != null && info.scrollGrade == grade && info.type == type.ToString())
                {
                    return info.synthesisCost;
                }
            }
            return 0;
        }
        /// <summary>
        /// Only the first row of the grade is consulted, whatever its type, and its scrollCount is
        /// returned; 0 when the grade has no row.
        /// </summary>
        public static int GetScrollSynthesisScrollCount(int grade)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("scrollSynthesis");
            for(int i = 0; i< list.Count; i++)
            {
                SpecScrollSynthesisInfo info = (SpecScrollSynthesisInfo)list[i];
                if(info.scrollGrade == grade)
                {
                    return info.scrollCount;
                }
            }
            return 0;
        }

        /// <summary>
        /// Filters rankingRewardInfo by exact rankingRewardSet string, keeping table order; a
        /// missing table gives an empty list.
        /// </summary>
        public static List<SpecRankingRewardInfo> GetRankingRewardInfoList(string rankingRewardSet)
        {
            List<SpecRankingRewardInfo> list = new List<SpecRankingRewardInfo>();

            List<StaticSpecData> aInfoList = Singleton<CorgiStaticData>.Instance.GetData("rankingRewardInfo");

            if (aInfoList == null)
            {
                return new List<SpecRankingRewardInfo>();
            }

            for (int i = 0; i < aInfoList.Count; ++i)
            {
                SpecRankingRewardInfo i_tSpecInfo = (SpecRankingRewardInfo)aInfoList[i];

                if (i_tSpecInfo == null)
                {
                    continue;
                }
                if (i_tSpecInfo.rankingRewardSet == rankingRewardSet)
                {
                    list.Add(i_tSpecInfo);
                }
            }

            return list;
        }

        /// <summary>
        /// Same filter over tRankingRewardInfo, returning term ranking reward rows.
        /// </summary>
        public static List<SpecTermRankingRewardInfo> GetWeeklyRankingRewardInfoList(string rankingRewardSet)
        {
            List<SpecTermRankingRewardInfo> list = new List<SpecTermRankingRewardInfo>();

            List<StaticSpecData> aInfoList = Singleton<CorgiStaticData>.Instance.GetData("tRankingRewardInfo");

            if (aInfoList == null)
            {
                return new List<SpecTermRankingRewardInfo>();
            }

            for (int i = 0; i < aInfoList.Count; ++i)
            {
                SpecTermRankingRewardInfo i_tSpecInfo = (SpecTermRankingRewardInfo)aInfoList[i];

                if (i_tSpecInfo == null)
                {
                    continue;
                }
                if (i_tSpecInfo.rankingRewardSet == rankingRewardSet)
                {
                    list.Add(i_tSpecInfo);
                }
            }

            return list;
        }

        /// <summary>
        /// Copies every row of abyssRankingRewardInfo with no filter, null rows included.
        /// </summary>
        public static List<SpecRankingRewardInfo> GetAbyssRankingRewardInfoList()
        {
            List<SpecRankingRewardInfo> list = new List<SpecRankingRewardInfo>();

            List<StaticSpecData> aInfoList = Singleton<CorgiStaticData>.Instance.GetData("abyssRankingRewardInfo");

            if (aInfoList == null)
            {
                return new List<SpecRankingRewardInfo>();
            }

            for (int i = 0; i < aInfoList.Count; ++i)
            {
                SpecRankingRewardInfo i_tSpecInfo = (SpecRankingRewardInfo)aInfoList[i];

                list.Add(i_tSpecInfo);
            }

            return list;
        }

        /// <summary>
        /// Keyed lookup in characterSoundInfo; null for a missing row or one of another type.
        /// </summary>
        public static SpecCharacterSoundInfo GetCharacterSoundInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("characterSoundInfo", code);
            if (data != null)
            {
                SpecCharacterSoundInfo soundInfo = data as SpecCharacterSoundInfo;
                return soundInfo;
            }
            return null;
        }

        /// <summary>
        /// First sound row whose name equals the character name exactly.
        /// </summary>
        public static SpecCharacterSoundInfo GetCharacterSoundInfo(string characterName)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("characterSoundInfo");
            foreach (StaticSpecData data in list)
            {
                SpecCharacterSoundInfo info = data as SpecCharacterSoundInfo;
                if (info.name == characterName)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// True when any shopCharacterSellInfo row's sellCharaID equals the enum's integer value.
        /// </summary>
        public static bool IsPurchasableCharacter(CharacterType charType)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("shopCharacterSellInfo");
            foreach(StaticSpecData data in list)
            {
                SpecShopCharacterSellInfo info = data as SpecShopCharacterSellInfo;
                if (null != info && info.sellCharaID == (int)charType)
                    return true;
            }
            return false;
        }

        public static List<SpecShopPackageInfo> GetShopPackageInfoList()
        {
            List<SpecShopPackageInfo> returnList = new List<SpecShopPackageInfo>();

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("shopPackageInfo");
            foreach (StaticSpecData data in list)
            {
                var item = data as SpecShopPackageInfo;
                if (item != null)
                {
                    returnList.Add(item);
                }
            }
            returnList.Sort(delegate(SpecShopPackageInfo s1, SpecShopPackageInfo s2)
            {
                // The comparer returns 1 whenever s1.priority is at least s2.priority, so lower
                // priority values come first; rows with equal priority have no defined relative
                // order.
                return (s1.priority >= s2.priority) ? 1 : -1;
            });

            return returnList;
        }

        /// <summary>
        /// Keyed lookup in shopPackageInfo, unsorted, returning null for a missing row.
        /// </summary>
        public static SpecShopPackageInfo GetShopPackageInfo(int code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("shopPackageInfo", code);
            if (data != null)
            {
                return data as SpecShopPackageInfo;
            }
            return null;
        }

        /// <summary>
        /// Linear scan of additionalGrinding for the row whose level matches; null for a missing
        /// table or no match.
        /// </summary>
        public static SpecAdditionalGrindingInfo GetAdditionalGrindingInfo(int additionalLevel)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("additionalGrinding");
            if (list == null) return null;

            foreach (StaticSpecData data in list)
            {
                SpecAdditionalGrindingInfo info = data as SpecAdditionalGrindingInfo;
                if (info == null) continue;

                if (info.level == additionalLevel)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds both caller lists from an ItemChanges: added skills, equips and soul stones go
        /// to skillEquipItemList one entry per item, while other added or updated items and relics
        /// become one DropItem per code and type, its stack summed over the whole change set.
        /// Either list null returns false and leaves both untouched.
        /// </summary>
        public static bool GetMergedItemChangeList(ItemChanges itemChanges,
            ref List<IInventoryItem> skillEquipItemList,
            ref List<DropItem> etcItemList)
        {
            if (skillEquipItemList == null ||
                etcItemList == null)
            {
                return false;
            }
            // Both lists are cleared before filling, so earlier contents are always discarded.
            skillEquipItemList.Clear();
            etcItemList.Clear();

            // The add pass runs first, so an item both added and updated keeps the DropItem made
            // here, whose stack already covers both.
            if (itemChanges.AddItems != null &&
                itemChanges.AddItems.Count > 0)
                {
                    foreach (IInventoryItem addItem in itemChanges.AddItems)
                    {
                        if (addItem != null)
                        {
                            if (addItem.ItemType == InventoryItemType.Skill ||
                                addItem.ItemType == InventoryItemType.Equip ||
                                addItem.ItemType == InventoryItemType.SoulStone)
                            {
                                skillEquipItemList.Add(addItem);
                            }
                            else if (addItem.ItemType != InventoryItemType.None)
                            {
                                // The existence check keys on code and type, but
                                // GetTotalStackCount sums by code alone, so two types sharing a
                                // code would each receive the combined count.
                                if (etcItemList.Exists(x => x.ItemCode == addItem.Code && x.ItemType == addItem.ItemType) == false)
                                {
                                    DropItem item = new DropItem();
                                    item.Item = addItem;
                                    item.ItemCode = addItem.Code;
                                    item.ItemType = addItem.ItemType;
                                    item.Stack = GetTotalStackCount(itemChanges, addItem.Code);
                                    etcItemList.Add(item);
                                }
                            }
                        }
                    }
                }

            if (itemChanges.UpdateItems != null &&
                itemChanges.UpdateItems.Count > 0)
            {
                foreach (IInventoryItem updateItem in itemChanges.UpdateItems)
                {
                    // Updated skills and equips are left out entirely; an updated SoulStone is not
                    // excluded here and becomes a DropItem.
                    if (updateItem != null && updateItem.ItemType != InventoryItemType.Skill &&
                        updateItem.ItemType != InventoryItemType.Equip && updateItem.ItemType != InventoryItemType.None)
                    {
                        if (etcItemList.Exists(x => x.ItemCode == updateItem.Code && x.ItemType == updateItem.ItemType) == false)
                        {
                            DropItem item = new DropItem();
                            item.Item = updateItem;
                            item.ItemCode = updateItem.Code;
                            item.ItemType = updateItem.ItemType;
                            item.Stack = GetTotalStackCount(itemChanges, updateItem.Code);
                            etcItemList.Add(item);
                        }
                    }
                }
            }

            if (itemChanges.AddRelics != null &&
                itemChanges.AddRelics.Count > 0)
            {
                foreach (IInventoryItem addRelic in itemChanges.AddRelics)
                {
                    // Added relics must carry the Relic type, and their stack comes from the
                    // relic-only counter rather than GetTotalStackCount.
                    if (addRelic != null && addRelic.ItemType == InventoryItemType.Relic)
                    {
                        if (etcItemList.Exists(x => x.ItemCode == addRelic.Code && x.ItemType == addRelic.ItemType) == false)
                        {
                            DropItem item = new DropItem();
                            item.Item = addRelic;
                            item.ItemCode = addRelic.Code;
                            item.ItemType = addRelic.ItemType;
                            item.Stack = GetTotalRelicStackCount(itemChanges, addRelic.Code);
                            etcItemList.Add(item);
                            Debug.LogWarning("AddRelic : " + addRelic.Code + " / " + item.Stack);
                        }
                    }
                }
            }

            if(itemChanges.UpdateRelics != null &&
                itemChanges.UpdateRelics.Count > 0)
            {
                foreach(IInventoryItem updateRelic in itemChanges.UpdateRelics)
                {
                    // Updated relics are taken without a type check, unlike added relics.
                    if(updateRelic != null)
                    {
                        if (etcItemList.Exists(x => x.ItemCode == updateRelic.Code && x.ItemType == updateRelic.ItemType) == false)
                        {
                            DropItem item = new DropItem();
                            item.Item = updateRelic;
                            item.ItemCode = updateRelic.Code;
                            item.ItemType = updateRelic.ItemType;
                            item.Stack = GetTotalRelicStackCount(itemChanges, updateRelic.Code);
                            etcItemList.Add(item);
                            Debug.LogWarning("updateRelic : " + updateRelic.Code + " / " + item.Stack);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Net stack change for a code: adds CurStack of added items, adds the per-index diffs of
        /// updated items, subtracts CurStack of deleted items, then clamps negatives to 0. For 3
        /// added, +2 updated and 1 deleted, the result is 4.
        /// </summary>
        private static int GetTotalStackCount(ItemChanges itemChanges, long itemCode)
        {
            int count = 0;

            if (itemChanges.AddItems != null && itemChanges.AddItems.Count > 0)
            {
                for (int i = 0; i < itemChanges.AddItems.Count; ++i)
                {
                    IInventoryItem item = itemChanges.AddItems[i];
                    if (item != null && item.Code == itemCode)
                    {
                        count += item.CurStack;
                    }
                }
            }

            if (itemChanges.UpdateItems != null && itemChanges.UpdateItemsStackDiff != null)
            {
                // UpdateItems and UpdateItemsStackDiff are paired by index; a length mismatch
                // abandons the whole count and returns 0, even after added items were counted.
                if (itemChanges.UpdateItems.Count != itemChanges.UpdateItemsStackDiff.Count)
                {
                    return 0;
                }

                for (int i = 0; i < itemChanges.UpdateItems.Count; ++i)
                {
                    IInventoryItem item = itemChanges.UpdateItems[i];
                    if (item != null && item.Code == itemCode)
                    {
                        count += itemChanges.UpdateItemsStackDiff[i];
                    }
                }
            }

            if (itemChanges.DeleteItems != null && itemChanges.DeleteItems.Count > 0)
            {
                for (int i = 0; i < itemChanges.DeleteItems.Count; ++i)
                {
                    IInventoryItem item = itemChanges.DeleteItems[i];
                    if (item != null && item.Code == itemCode)
                    {
                        count -= item.CurStack;
                    }
                }
            }

            // Negative totals, as when deletions outweigh additions, are reported as 0.
            if (count <= 0)
            {
                count = 0;
            }

            return count;
        }

        //Relic 아이템 전용 카운트 체크 함수 Debug 표기용.
        private static int GetTotalRelicStackCount(ItemChanges itemChanges, long itemCode)
        {
            // Relic version reads Stack on RelicItem rather than CurStack and has no delete pass;
            // entries that are not RelicItem are skipped by the as-cast.
            int count = 0;

            if (itemChanges.AddRelics != null && itemChanges.AddRelics.Count > 0)
            {
                for (int i = 0; i < itemChanges.AddRelics.Count; ++i)
                {
                    RelicItem item = itemChanges.AddRelics[i] as RelicItem;
                    if (item != null && item.Code == itemCode)
                    {
                        count += item.Stack;
                    }
                }
            }

            if (itemChanges.UpdateRelics != null && itemChanges.UpdateRelicsStackDiff != null)
            {
                // The same index pairing applies to UpdateRelics and UpdateRelicsStackDiff, with a
                // mismatch giving 0.
                if (itemChanges.UpdateRelics.Count != itemChanges.UpdateRelicsStackDiff.Count)
                {
                    return 0;
                }

                for (int i = 0; i < itemChanges.UpdateRelics.Count; ++i)
                {
                    RelicItem item = itemChanges.UpdateRelics[i] as RelicItem;
                    if (item != null && item.Code == itemCode)
                    {
                        count += itemChanges.UpdateRelicsStackDiff[i];
                    }
                }
            }

            if (count <= 0)
            {
                count = 0;
            }

            return count;
        }

        /// <summary>
        /// Keyed lookup in guildBlessingInfo; null when the row is missing.
        /// </summary>
        public static SpecGuildBlessingInfo GetGuildBlessingInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("guildBlessingInfo", code);
            if (data != null)
            {
                return (SpecGuildBlessingInfo)data;
            }
            return null;
        }
        /// <summary>
        /// Keyed lookup in blessingInfo, separate from the guild blessing table above.
        /// </summary>
        public static SpecBlessingInfo GetBlessingInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("blessingInfo", code);
            if (data != null)
            {
                return (SpecBlessingInfo)data;
            }
            return null;
        }

        /// <summary>
        /// Matches the code string against each statValue row's statType; null for a missing or
        /// empty table or no match.
        /// </summary>
        public static SpecStatValue GetEquipItemStatValue(string code)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("statValue");

            if (list != null && list.Count > 0)
            {
                foreach (StaticSpecData data in list)
                {
                    SpecStatValue statValue = (SpecStatValue)data;
                    if (statValue.statType == code)
                    {
                        return statValue;
                    }
                }
            }

            return null;
        }

        //서브스토리 던전 진행 체크하여 가능 여부 리턴. 
        public static bool CheckSubStoryDungeonProcessInfo(long dungeonCode)
        {
            // With a progress record, 'notClear' means playable, 'clear' not, and any other state
            // gives false. Without one, the dungeon's place in its sub-story group decides: the
            // first is playable, a later one is playable when the previous dungeon's record is
            // 'clear' or missing. A dungeon in no sub-story group gives false.
            bool m_bResult = false;

            DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetSubStoryDungeonProcess(dungeonCode);
            if (dungeonProcess != null)
            {
                if (dungeonProcess.clearState == "notClear")
                {
                    m_bResult = true;
                }
                else if (dungeonProcess.clearState == "clear")
                {
                    m_bResult = false;
                }
            }
            else
            {
                SpecSubStoryDungeonInfo dungeonInfo = (SpecSubStoryDungeonInfo)Singleton<CorgiStaticData>.Instance.GetData("subStoryDungeonInfo", dungeonCode);
                SpecSubStoryDungeonGroupInfo System = FindSpecSubStoryDungeonGroupInfoByDungeonCode(dungeonCode);

                if (System != null)
                {
                    long beforeDungeonCode = -1;
                    int count = 0;
                    // count tracks the index; the previous code is taken only when the match is
                    // not at index 0, so a first-in-group dungeon keeps -1 and is treated as open.
                    foreach (long code in System.dungeonCodeList)
                    {
                        if (dungeonCode == code && count != 0)
                        {
                            beforeDungeonCode = System.dungeonCodeList[count - 1];
                            break;
                        }
                        ++count;
                    }

                    // Only a positive previous code counts as a predecessor; zero or negative
                    // codes in the list are treated as no predecessor and the dungeon is open.
                    if (beforeDungeonCode > 0)
                    {
                        DungeonProcess dungeonBeforeProcess = Singleton<Player>.Instance.GetSubStoryDungeonProcess(beforeDungeonCode);
                        if (dungeonBeforeProcess != null)
                        {
                            // A previous record in any state other than 'clear' or 'notClear'
                            // leaves the result false.
                            if (dungeonBeforeProcess.clearState == "clear")
                            {
                                m_bResult = true;
                            }
                            else if (dungeonBeforeProcess.clearState == "notClear")
                            {
                                m_bResult = false;
                            }
                        }
                        else
                        {
                            m_bResult = true;
                        }
                    }
                    else
                    {
                       m_bResult = true;
                    }
                }
            }

            return m_bResult;
        }
        //파일로부터 내려받은 presetInfo를 토대로 유저가 소유하였다고 판단하여 캐릭터를 제공하는 코드
        public static CharacterItem MakeCharacterItemByPresetCode(long presetCode)
        {
            // Builds a CharacterItem from a presetCharaInfo row: level, grade, score and
            // experience from the preset, skills from its non-zero skill slots, and equipment for
            // each non-zero equip slot with per-slot stats and jewels. Returns null when the
            // preset or its character row is missing.
            SpecPresetCharaInfo presetCharInfo =
                (SpecPresetCharaInfo)Singleton<CorgiStaticData>.Instance.GetData("presetCharaInfo",
                    presetCode);

            if (presetCharInfo != null)
            {
                SpecCharacterInfo charSpecInfo = (SpecCharacterInfo)Singleton<CorgiStaticData>.Instance.GetData("characterInfo", presetCharInfo.charCode);
                if (charSpecInfo != null)
                {
                    // Load and InitState run before the preset fields are assigned, so the
                    // assignments that follow take effect last.
                    CharacterItem item = new CharacterItem(false);
                    item.Load(presetCharInfo.charCode, presetCharInfo.charLevel);
                    item.InitState();

                    item.CharacterScore = presetCharInfo.CS;
                    item.CharType = (CharacterType)presetCharInfo.charCode;
                    // Experience comes from a table named after the character's name, keyed by
                    // level minus one; for preset level 10 the row with code 9 supplies exp.
                    item.Exp = ((SpecCharacterLevelInfo)Singleton<CorgiStaticData>.Instance.GetData(charSpecInfo.name, (presetCharInfo.charLevel - 1))).exp;
                    item.AdditionalLevel = presetCharInfo.additionalLevel;
                    item.CharacterGrade = (CharacterGrade)(presetCharInfo.charGrade);


                    List<SkillBook> skillSlotList = new List<SkillBook>();
                    // skillLevel is read at the same index as skillSlots, so the two lists are
                    // parallel; zero and negative slots are skipped, and the 1 passed to Load is
                    // the same for every book.
                    for (int i = 0; i < presetCharInfo.skillSlots.Count; ++i)
                    {
                        if (presetCharInfo.skillSlots[i] > 0)
                        {
                            SkillBook book = new SkillBook();
                            book.Load(presetCharInfo.skillSlots[i], presetCharInfo.skillLevel[i], 1);
                            skillSlotList.Add(book);
                        }
                    }
                    item.Skills = skillSlotList;

                    // The slot index picks the stat lists: 0 weapon, 1 armor, 2 cloak, 3 trinket;
                    // any other index gets no stats but still gets an Equip. Jewel lists are read
                    // at the same index as equipSlots.
                    for (int i = 0; i < presetCharInfo.equipSlots.Count; ++i)
                    {
                        if (presetCharInfo.equipSlots[i] > 0)
                        {
                            //장비 생성.
                            EquipItem equip = new EquipItem();
                            equip.Load(presetCharInfo.equipSlots[i]);
                            equip.IntensionCount = presetCharInfo.equipEnhance[i];// 장비 강화 강도
                            
                            if (i == 0) //무기.
                            {
                                SetStatValue(equip,
                                    presetCharInfo.weaponStatNameList,
                                    presetCharInfo.weaponStatValueList,
                                    presetCharInfo.equipJewelCodeList[i],
                                    presetCharInfo.equipJewelConditionList[i]);
                            }
                            else if(i == 1) //갑옷.
                            {
                                SetStatValue(equip,
                                     presetCharInfo.armorStatNameList,
                                     presetCharInfo.armorStatValueList,
                                     presetCharInfo.equipJewelCodeList[i],
                                     presetCharInfo.equipJewelConditionList[i]);
                            }
                            else if(i == 2) // 망토.
                            {
                                SetStatValue(equip,
                                        presetCharInfo.cloakStatNameList,
                                        presetCharInfo.cloakStatValueList,
                                        presetCharInfo.equipJewelCodeList[i],
                                        presetCharInfo.equipJewelConditionList[i]);
                            }
                            else if(i ==3)//악세서리.
                            {
                                // The trinket passes -1 for both jewel values, which
                                // SetStatValue's positive checks ignore, so trinkets keep whatever
                                // jewel values loading gave them.
                                SetStatValue(equip,
                                            presetCharInfo.trinketStatNameList,
                                            presetCharInfo.trinketStatValueList,
                                            -1, //재블정보는없다.
                                            -1); //재블 효과(stat 가적용) 도없다.
                            }
                                   


                            // The Equip wraps the character and the item, is loaded by the item's
                            // code, and replaces entry i of EquipList, which must already hold at
                            // least i + 1 entries.
                            Equip item3 = new Equip(item, equip);
                            item3.Load(equip.Code);
                            item.EquipList[i] = item3;
                        }
                    }

                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies stat name and value pairs by index, so the value list must be at least as long
        /// as the name list; jewel code and jewel skill code are set only when positive, leaving
        /// earlier values otherwise.
        /// </summary>
        private static void SetStatValue(EquipItem item, List<string> statNamelist, List<int> statVallist,long jewelCode,long jewelSkillCode)
        {
            int size = statNamelist.Count;
            for (int i = 0; i < size; i++)
            {
                item.SetStatValue_ForSubStory(statNamelist[i], statVallist[i]);
            }

            if (jewelCode > 0)
                item.JewelCode = jewelCode;
            if (jewelSkillCode > 0)
                item.JewelSkillCode = jewelSkillCode;
        }



        /// <summary>
        /// Collects a character's model rows flagged onSkinShop; an empty list when none are, null
        /// only when the table is missing.
        /// </summary>
        private static List<SpecCharacterModelInfo> GetSpecModelInfo(long charCode)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (list == null)
            {
                return null;
            }

            List<SpecCharacterModelInfo> retList = new List<SpecCharacterModelInfo>();

            for (int i = 0; i < list.Count; i++)
            {
                SpecCharacterModelInfo modelInfo = list[i] as SpecCharacterModelInfo;
                if (modelInfo != null && modelInfo.characterCode == charCode && modelInfo.onSkinShop)
                {
                    retList.Add(modelInfo);
                }
            }

            return retList;
        }

        /// <summary>
        /// First model row whose model name matches exactly, with no onSkinShop filter.
        /// </summary>
        public static SpecCharacterModelInfo GetSpecModelInfo(string modelName)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (list == null)
            {
                return null;
            }

            for (int i = 0; i < list.Count; i++)
            {
                SpecCharacterModelInfo modelInfo = list[i] as SpecCharacterModelInfo;
                if (modelInfo != null && modelInfo.model == modelName)
                {
                    return modelInfo;
                }
            }

            return null;
        }

        public static bool CheckSkinAvailable(long characterCode)
        {
            List<SpecCharacterModelInfo> aInfoList = GetSpecModelInfo(characterCode);
            if (aInfoList == null)
            {
                return false;
            }

            // Only rows flagged onSkinShop are counted, through GetSpecModelInfo, so one flagged
            // row gives false.
            if (aInfoList.Count > 1) // 1개의 정보는 base 모델. 2개 이상이면 스킨 모델이 있다..
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear scan of characterModelInfo matching Code; null when none matches or the table is
        /// missing.
        /// </summary>
        public static SpecCharacterModelInfo GetCharacterModelInfo(long charModelCode)
        {
            List<StaticSpecData> aInfoList =
                Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (aInfoList != null)
            {
                List<SpecCharacterModelInfo> list = new List<SpecCharacterModelInfo>();
                for (int i = 0; i < aInfoList.Count; ++i)
                {
                    SpecCharacterModelInfo i_tSpecInfo = aInfoList[i] as SpecCharacterModelInfo;
                    if (i_tSpecInfo != null && i_tSpecInfo.Code == charModelCode)
                    {
                        return i_tSpecInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same Code comparison as GetCharacterModelInfo, so a skin code and a model code
        /// select rows by the same key.
        /// </summary>
        public static SpecCharacterModelInfo GetCharacterModelInfoBySkinCode(long skinCode)
        {
            List<StaticSpecData> aInfoList =
                Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (aInfoList != null)
            {
                List<SpecCharacterModelInfo> list = new List<SpecCharacterModelInfo>();
                for (int i = 0; i < aInfoList.Count; ++i)
                {
                    SpecCharacterModelInfo i_tSpecInfo = aInfoList[i] as SpecCharacterModelInfo;
                    if (i_tSpecInfo != null && i_tSpecInfo.Code == skinCode)
                    {
                        return i_tSpecInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the Code of the first row with that model name; -1 when none matches or the
        /// table is missing.
        /// </summary>
        public static long GetCharacterSkinCodeByModelName(string charModelName)
        {
            List<StaticSpecData> aInfoList =
                    Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (aInfoList != null)
            {
                for (int i = 0; i < aInfoList.Count; ++i)
                {
                    SpecCharacterModelInfo i_tSpecInfo = aInfoList[i] as SpecCharacterModelInfo;
                    if (i_tSpecInfo != null && i_tSpecInfo.model == charModelName)
                    {
                        return i_tSpecInfo.Code;
                    }
                }
            }

            return -1;
        }


        /// <summary>
        /// Same name match as GetSpecModelInfo by name, returning the first hit or null.
        /// </summary>
        public static SpecCharacterModelInfo GetCharacterModelInfo(string modelName)
        {
            List<StaticSpecData> aInfoList =
                Singleton<CorgiStaticData>.Instance.GetData("characterModelInfo");
            if (aInfoList != null)
            {
                List<SpecCharacterModelInfo> list = new List<SpecCharacterModelInfo>();
                for (int i = 0; i < aInfoList.Count; ++i)
                {
                    SpecCharacterModelInfo i_tSpecInfo = aInfoList[i] as SpecCharacterModelInfo;
                    if (i_tSpecInfo != null && i_tSpecInfo.model == modelName)
                    {
                        return i_tSpecInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First shopBossRaidInfo row whose productType equals the string; null rows are skipped.
        /// </summary>
        public static SpecShopBossRaidInfo GetSpecShopBossRaidInfo( string productType )
        {
            List<StaticSpecData> aInfoList = Singleton<CorgiStaticData>.Instance.GetData( "shopBossRaidInfo" );
            if (aInfoList != null)
            {
                for (int i = 0; i < aInfoList.Count; ++i)
                {
                    SpecShopBossRaidInfo bossRaid = aInfoList[i] as SpecShopBossRaidInfo;
                    if( bossRaid != null)
                    {
                        if( bossRaid.productType == productType)
                        {
                            return bossRaid;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the smeltStatInfo row for the level and returns its column for the stat type; a
        /// type with no case or a level with no row gives 0.
        /// </summary>
        public static int GetSmeltStatValue( int itemLevel, StatType type )
        {
            int statValue = 0;

            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("smeltStatInfo");

            if (list != null && list.Count > 0)
            {
                foreach (StaticSpecData data in list )
                {
                    SpecSmeltStatInfo info = ( SpecSmeltStatInfo ) data;

                    // The loop keeps going after a match, so if two rows share a level the last
                    // one's value is returned.
                    if( info.level == itemLevel )
                    {
                        switch (type)
                        {
                            case StatType.CritRating:
                                statValue =  info.critRating;
                                break;
                            case StatType.LuckRating:
                                statValue =  info.luckRating;
                                break;
                            case StatType.BitterRating:
                                statValue = info.bitterRating;
                                break;
                            case StatType.CounterRating:
                                statValue = info.counterRating;
                                break;
                            case StatType.PhysicalPenetrate:
                                statValue = info.physicalPenetrate;
                                break;
                            case StatType.MagicalPenetrate:
                                statValue = info.magicalPenetrate;
                                break;
                            case StatType.ParryRating:
                                statValue = info.parryRating;
                                break;
                            case StatType.PhysicalMastery:
                                statValue = info.physicalMastery;
                                break;
                            case StatType.ElementalMastery:
                                statValue = info.elementalMastery;
                                break;
                            case StatType.MarksmanshipMastery:
                                statValue = info.marksmanshipMastery;
                                break;
                            case StatType.NatureMastery:
                                statValue = info.natureMastery;
                                break;
                            case StatType.ShadowMastery:
                                statValue = info.shadowMastery;
                                break;
                            case StatType.HolyMastery:
                                statValue = info.holyMastery;
                                break;
                            case StatType.PrimalMastery:
                                statValue = info.primalMastery;
                                break;
                            case StatType.SpritMastery:
                                statValue = info.spritMastery;
                                break;
                            case StatType.HPRegen:
                                statValue = info.hpRegen;
                                break;
                            case StatType.PowerConsumption:
                                statValue = info.powerConsumption;
                                break;
                            case StatType.Toughness:
                                statValue = info.toughness;
                                break;
                            case StatType.MezResist:
                                statValue = info.mezResist;
                                break;
                            case StatType.EnhanceEarningGold:
                                statValue = info.enhanceEarningGold;
                                break;
                            case StatType.EnhanceEarningExp:
                                statValue = info.enhanceEarningExp;
                                break;
                        }
                    }
                   
                }
            }
            return statValue;
        }

        /// <summary>
        /// Scales the time by GetExploreTimeRatio and truncates toward zero, so a product of 2591.9
        /// becomes 2591.
        /// </summary>
        public static int CalcExploreTime(int exploreTime)
        {
            return (int)(exploreTime * GetExploreTimeRatio());
        }

        /// <summary>
        /// Combines the VIP explore discount, a percentage scaled by 0.01, with the first guild
        /// ExploreTimeDiscount benefit, already a fraction, by multiplying rather than adding. VIP
        /// 10 and guild 0.2 give (1 - 0.1) × (1 - 0.2) = 0.72 rather than 0.7. With neither
        /// discount the ratio stays exactly 1.
        /// </summary>
        public static float GetExploreTimeRatio()
        {
            float exploreTimeRatio = 1.0f;
            float vipDiscount = 0;
            float guildBenefit = 0;

            SpecVipBonusInfo bonusInfo = GetVipBonusInfo(Singleton<Player>.Instance.VipType);
            if (bonusInfo != null)
            {
                vipDiscount = bonusInfo.exploreTimeDiscount * 0.01f;
            }

            SpecGuildBenefit benefit = null;
            long[] benefitCodes = Singleton<GuildManager>.Instance.GetMySpecGuildBenefitCodes();
            for (int i = 0; i < benefitCodes.Length; i++)
            {
                benefit = Singleton<GuildManager>.Instance.GetSpecGuildBenefit(benefitCodes[i]);
                // Null benefits are skipped here, and the break keeps only the first matching
                // benefit.
                if (benefit != null && benefit.benefitType == GuildBenefitType.ExploreTimeDiscount)
                {
                    guildBenefit = benefit.conditionValue;
                    break;
                }
            }

            if (vipDiscount > 0 || guildBenefit > 0)
            {
                exploreTimeRatio = (1 - vipDiscount) * (1 - guildBenefit);
            }

            return exploreTimeRatio;
        }

        public static long GetExploreId(long exploreCode)
        {
            SpecExploreInfo i_SpecExploreInfo = Singleton<CorgiStaticData>.Instance.GetExploreInfo(exploreCode);
            if (i_SpecExploreInfo == null)
            {
                return -1;
            }

            // Packs three fields into one number: stamina in the low three decimal digits, level
            // times 1000, code times 1000000; code 12, level 30 and stamina 5 give 12030005.
            // Fields stay separable only while stamina and level are under 1000.
            long exploreId = i_SpecExploreInfo.exploreStamina + i_SpecExploreInfo.exploreLevel * 1000 + exploreCode * 1000000;
            return exploreId;
        }

        /// <summary>
        /// Keyed lookup in luxuryInfo; null when the row is missing.
        /// </summary>
        public static SpecLuxuryInfo GetLuxuryInfo(long code)
        {
            StaticSpecData data = Singleton<CorgiStaticData>.Instance.GetData("luxuryInfo", code);
            if (data != null)
            {
                return (SpecLuxuryInfo)data;
            }
            return null;
        }

        /// <summary>
        /// First luxuryAdvanceInfo row matching both luxury type and grade; null when none matches.
        /// </summary>
        public static SpecLuxuryAdvanceInfo GetLuxuryAdvanceInfo(int type, int grade)
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData("luxuryAdvanceInfo");
            foreach (StaticSpecData data in list)
            {
                SpecLuxuryAdvanceInfo info = (SpecLuxuryAdvanceInfo)data;
                if (info.luxuryType == type && info.luxuryGrade == grade)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Highest code in the equip gacha level table, never below 1, so an empty table gives 1.
        /// </summary>
        public static int GetShopMaxLevel()
        {
            int shopLevel = 1;
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.EQUIP_GACHA_LEVEL_INFO);

            foreach (StaticSpecData data in list )
            {
                SpecEquipGachaLevelInfo info = (SpecEquipGachaLevelInfo)data;
                if (info != null)
                {
                    shopLevel = Math.Max(shopLevel, (int)info.code);
                }
            }

            return shopLevel;
        }

        /// <summary>
        /// Linear scan matching the row's code against the level; null when none matches.
        /// </summary>
        public static SpecEquipGachaLevelInfo GetSpecEquipGachaLevelInfo( int level )
        {
            List<StaticSpecData> list = Singleton<CorgiStaticData>.Instance.GetData(CorgiSheet.EQUIP_GACHA_LEVEL_INFO);

            foreach (StaticSpecData data in list)
            {
                SpecEquipGachaLevelInfo info = (SpecEquipGachaLevelInfo)data;
                if ( info.code == level )
                {
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// Picks one commercialEquip code at random through CorgiRandom.Range with bounds 0 and
        /// Count, and returns that code's equip info.
        /// </summary>
        public static SpecEquipInfo GetRandomGachaSpecEquipInfo(int level)
        {
            SpecEquipGachaLevelInfo info = GetSpecEquipGachaLevelInfo(level);

            // A missing level row or a row without a commercialEquip list gives null before any
            // random draw.
            if (info == null || info.commercialEquip == null) return null;
            int index = CorgiRandom.Range( 0, info.commercialEquip.Count );
            return GetSpecEquipInfo( info.commercialEquip[ index ] );
        }

        public static int GetCharacterStatUpgradePossibleLevel()
        {
            // A config value of zero or below falls back to 50.
            int level = Singleton<CorgiStaticData>.Instance.GetConfig("charStatEnhanceCheckLevel");

            if( level > 0 )
                return level;

            return 50;
        }

        /// <summary>
        /// Finds the main stat's position in the subtype's statTypeList and scales the value at the
        /// same position of statValueList by the level's enhanceValue and the enhance count,
        /// rounding to nearest. Value 10, enhanceValue 1.5 and 3 enhancements give 45. A stat the
        /// subtype lacks gives 0.
        /// </summary>
        public static int GetEquipEnhanceStat_ForSeason2(EquipSubType subType, StatType mainStatType, int equipLevel, int intensionCount)
        {
            float enhanceResultStat = 0.0f;

            SpecEnchanceStatInfo specRefStatValue = Singleton<CorgiStaticData>.Instance.GetEnhanceStatInfo(equipLevel);
            if (specRefStatValue == null) return 0;

            SpecEquipSubTypeInfo subTypeInfo = Singleton<CorgiStaticData>.Instance.GetEquipSubTypeInfo(subType);
            // A missing subtype row is logged as a warning and gives 0, while a missing level row
            // above returns 0 silently.
            if (subTypeInfo == null)
            {
                Debug.LogWarning(string.Format("not found SpecEquipSubTypeInfo : {0} {1}", subType, mainStatType));
                return 0;
            }

            int count = 0;
            foreach (var statType in subTypeInfo.statTypeList)
            {
                if (statType == mainStatType)
                {
                    // statTypeList and statValueList are parallel, so the value list must be at
                    // least as long as the position of the matched stat.
                    float statValue = subTypeInfo.statValueList[count];
                    enhanceResultStat = (float)Math.Round(statValue * specRefStatValue.enhanceValue * intensionCount);
                    break;
                }
                ++count;
            }

            return (int)enhanceResultStat;
        }

    //정해진 연산 및 증감치가 아니라 보여줄떄만 필요한 stat 리턴.
    public static int GetSubBaseStatByLevel(StatType type, int level)
    {
            // Reads the bonus stat row for the level and returns its column for the type; 0 for a
            // missing row or a type without a case. Unlike GetSmeltStatValue, EnhanceEarningGold
            // and EnhanceEarningExp have no case here and return 0.
            SpecEquipBonusStatInfo bonusInfo = Singleton<CorgiStaticData>.Instance.GetBonusStatInfo(level);

            if (bonusInfo == null) return 0;

            int retStat = 0;
            switch (type)
            {
                case StatType.CritRating:
                    retStat = bonusInfo.critRating;
                    break;
                case StatType.LuckRating:
                    retStat = bonusInfo.luckRating;
                    break;
                case StatType.BitterRating:
                    retStat = bonusInfo.bitterRating;
                    break;
                case StatType.CounterRating:
                    retStat = bonusInfo.counterRating;
                    break;
                case StatType.PhysicalPenetrate:
                    retStat = bonusInfo.physicalPenetrate;
                    break;
                case StatType.MagicalPenetrate:
                    retStat = bonusInfo.magicalPenetrate;
                    break;
                case StatType.ParryRating:
                    retStat = bonusInfo.parryRating;
                    break;
                case StatType.PhysicalMastery:
                    retStat = bonusInfo.physicalMastery;
                    break;
                case StatType.ElementalMastery:
                    retStat = bonusInfo.elementalMastery;
                    break;
                case StatType.MarksmanshipMastery:
                    retStat = bonusInfo.marksmanshipMastery;
                    break;
                case StatType.NatureMastery:
                    retStat = bonusInfo.natureMastery;
                    break;
                case StatType.ShadowMastery:
                    retStat = bonusInfo.shadowMastery;
                    break;
                case StatType.HolyMastery:
                    retStat = bonusInfo.holyMastery;
                    break;
                case StatType.PrimalMastery:
                    retStat = bonusInfo.primalMastery;
                    break;
                case StatType.SpritMastery:
                    retStat = bonusInfo.spritMastery;
                    break;
                case StatType.HPRegen:
                    retStat = bonusInfo.hpRegen;
                    break;
                case StatType.PowerConsumption:
                    retStat = bonusInfo.powerConsumption;
                    break;
                case StatType.Toughness:
                    retStat = bonusInfo.toughness;
                    break;
                case StatType.MezResist:
                    retStat = bonusInfo.mezResist;
                    break;
            }

            return retStat;

    }
  }
}

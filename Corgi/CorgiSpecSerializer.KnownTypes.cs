/*
 * Builds, at most once, a static lookup table for the protobuf-net TypeModel subclass that maps
 * each listed spec class, enum and helper type to an integer code. The static constructor replaces
 * knownTypes with a new dictionary and fills it with 180 fixed Type-to-int pairs. The codes are
 * not unique. Every spec record class shares one value. Each remaining type (parameter classes,
 * JSON helpers, nested lists and enums) gets its own value. Because the table is built before any
 * other member of the class runs, code in other parts of the partial class can read it without
 * further setup.
 */
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
    /// <summary>
    /// The runtime runs a static constructor once, before the first static member access or
    /// instance creation, and serializes concurrent first uses, so no locking is needed around the
    /// Add calls. If any Add throws, the runtime wraps the error in TypeInitializationException,
    /// and every later use of CorgiSpecSerializer fails with that error.
    /// </summary>
    static CorgiSpecSerializer()
    {
        knownTypes = new Dictionary<Type, int>(180);
        // Dictionary.Add throws ArgumentException if a Type key is already present, so each type
        // may be listed only once. Values may repeat freely, which is how this first block of 122
        // types can all carry 121.
        knownTypes.Add(typeof(SpecAchievementInfo), 121);
        knownTypes.Add(typeof(SpecGuildRaidDungeon), 121);
        knownTypes.Add(typeof(SpecConfigCharacterEnhance), 121);
        knownTypes.Add(typeof(SpecDungeonGroupInfo), 121);
        knownTypes.Add(typeof(SpecDungeonInfo), 121);
        knownTypes.Add(typeof(SpecSubStoryDungeonInfo), 121);
        knownTypes.Add(typeof(SpecEquipEnhanceInfo), 121);
        knownTypes.Add(typeof(SpecEquipGradeInfo), 121);
        knownTypes.Add(typeof(SpecEquipInfo), 121);
        knownTypes.Add(typeof(SpecFeatInfo), 121);
        knownTypes.Add(typeof(SpecGuideInfo), 121);
        knownTypes.Add(typeof(SpecInitInfo), 121);
        knownTypes.Add(typeof(SpecItemInfo), 121);
        knownTypes.Add(typeof(SpecLangInfo), 121);
        knownTypes.Add(typeof(SpecLangSkillInfo), 121);
        knownTypes.Add(typeof(SpecMapInfo), 121);
        knownTypes.Add(typeof(SpecMonsterFormationInfo), 121);
        knownTypes.Add(typeof(SpecMonsterPresetInfo), 121);
        knownTypes.Add(typeof(SpecRaidDungeonInfo), 121);
        knownTypes.Add(typeof(SpecSetInfo), 121);
        knownTypes.Add(typeof(SpecShopCharacterPriceInfo), 121);
        knownTypes.Add(typeof(SpecShopCharacterSellInfo), 121);
        knownTypes.Add(typeof(SpecShopGachaItemInfo), 121);
        knownTypes.Add(typeof(SpecShopGachaPriceInfo), 121);
        knownTypes.Add(typeof(SpecShopProductEtcInfo), 121);
        knownTypes.Add(typeof(SpecShopProductGemInfo), 121);
        knownTypes.Add(typeof(SpecShopTokenEquipInfo), 121);
        knownTypes.Add(typeof(SpecShopTokenTierTextInfo), 121);
        knownTypes.Add(typeof(SpecSkillConditionInfo), 121);
        knownTypes.Add(typeof(SpecSkillContinuousInfo), 121);
        knownTypes.Add(typeof(SpecSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecProjectileSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecAttackedSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecStatusSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecGameSpeedSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecCameraSkillEffectObjectInfo), 121);
        knownTypes.Add(typeof(SpecSkillExpInfo), 121);
        knownTypes.Add(typeof(SpecSkillFeatureInfo), 121);
        knownTypes.Add(typeof(SpecSkillInfo), 121);
        knownTypes.Add(typeof(SpecSkillOnActiveInfo), 121);
        knownTypes.Add(typeof(SpecSkillOnPassiveInfo), 121);
        knownTypes.Add(typeof(SpecSkillScrollInfo), 121);
        knownTypes.Add(typeof(SpecStageInfo), 121);
        knownTypes.Add(typeof(SpecSubStoryStageInfo), 121);
        knownTypes.Add(typeof(SpecTutorialInfo), 121);
        knownTypes.Add(typeof(SpecUnitInfo), 121);
        knownTypes.Add(typeof(SpecUnitPatternInfo), 121);
        knownTypes.Add(typeof(SpecUnitPatternPhaseInfo), 121);
        knownTypes.Add(typeof(SpecVipBonusInfo), 121);
        knownTypes.Add(typeof(SpecDungeonBGInfo), 121);
        knownTypes.Add(typeof(SpecRankingRewardInfo), 121);
        knownTypes.Add(typeof(SpecRewardSetInfo), 121);
        knownTypes.Add(typeof(SpecShopGoldGachaInfo), 121);
        knownTypes.Add(typeof(SpecShopGoldPriceInfo), 121);
        knownTypes.Add(typeof(SpecLoginReward), 121);
        knownTypes.Add(typeof(SpecShopTicketSetInfo), 121);
        knownTypes.Add(typeof(SpecShopStaminaPotionInfo), 121);
        knownTypes.Add(typeof(SpecCharacterSoundInfo), 121);
        knownTypes.Add(typeof(SpecChapterTitleInfo), 121);
        knownTypes.Add(typeof(SpecDefaultGraphicQuality), 121);
        knownTypes.Add(typeof(SpecShopPackageInfo), 121);
        knownTypes.Add(typeof(SpecConfigArray), 121);
        knownTypes.Add(typeof(SpecAdditionalGrindingInfo), 121);
        knownTypes.Add(typeof(SpecAbyssDungeonInfo), 121);
        knownTypes.Add(typeof(SpecAbyssBGInfo), 121);
        knownTypes.Add(typeof(SpecRankingInfo), 121);
        knownTypes.Add(typeof(SpecRankingRewardSetInfo), 121);
        knownTypes.Add(typeof(SpecScrollSynthesisInfo), 121);
        knownTypes.Add(typeof(SpecJewelInfo), 121);
        knownTypes.Add(typeof(SpecTermRankingRewardInfo), 121);
        knownTypes.Add(typeof(SpecGuildMark), 121);
        knownTypes.Add(typeof(SpecGuildPolicy), 121);
        knownTypes.Add(typeof(SpecConfig), 121);
        knownTypes.Add(typeof(SpecGuildRaidGroup), 121);
        knownTypes.Add(typeof(SpecEquipGachaLevelInfo), 121);
        knownTypes.Add(typeof(SpecGuildRaidStageInfo), 121);
        knownTypes.Add(typeof(SpecGuildRaidRewardInfo), 121);
        knownTypes.Add(typeof(SpecGuildRankingRewardInfo), 121);
        knownTypes.Add(typeof(SpecGuildConfig), 121);
        knownTypes.Add(typeof(SpecGuildAuthority), 121);
        knownTypes.Add(typeof(SpecSubStoryDungeonGroupInfo), 121);
        knownTypes.Add(typeof(SpecPresetCharaInfo), 121);
        knownTypes.Add(typeof(SpecGuildContribution), 121);
        knownTypes.Add(typeof(SpecGuildBenefit), 121);
        knownTypes.Add(typeof(SpecGuildMissionInfo), 121);
        knownTypes.Add(typeof(SpecGuildMissionStepInfo), 121);
        knownTypes.Add(typeof(SpecGuildPersonalMissionInfo), 121);
        knownTypes.Add(typeof(SpecGuildPersonalMissionStepInfo), 121);
        knownTypes.Add(typeof(SpecGuildShop), 121);
        knownTypes.Add(typeof(SpecCharacterLevelInfo), 121);
        knownTypes.Add(typeof(SpecBlessingInfo), 121);
        knownTypes.Add(typeof(SpecGuildBlessingInfo), 121);
        knownTypes.Add(typeof(SpecGuildLanguage), 121);
        knownTypes.Add(typeof(SpecVipRewardInfo), 121);
        knownTypes.Add(typeof(SpecStatValue), 121);
        knownTypes.Add(typeof(SpecGuildAchievementInfo), 121);
        knownTypes.Add(typeof(SpecCharacterInfo), 121);
        knownTypes.Add(typeof(SpecSkinInfo), 121);
        knownTypes.Add(typeof(SpecCharacterModelInfo), 121);
        knownTypes.Add(typeof(SpecAtlasInfo), 121);
        knownTypes.Add(typeof(SpecAtlasMatchInfo), 121);
        knownTypes.Add(typeof(SpecEnchanceStatInfo), 121);
        knownTypes.Add(typeof(SpecSmeltInfo), 121);
        knownTypes.Add(typeof(SpecSmeltStatInfo), 121);
        knownTypes.Add(typeof(SpecSmeltResetInfo), 121);
        knownTypes.Add(typeof(SpecRelicInfo), 121);
        knownTypes.Add(typeof(SpecExploreInfo), 121);
        knownTypes.Add(typeof(SpecLuxuryInfo), 121);
        knownTypes.Add(typeof(SpecRelicEnhanceInfo), 121);
        knownTypes.Add(typeof(SpecLuxuryAdvanceInfo), 121);
        knownTypes.Add(typeof(SpecGuildAchievementStepInfo), 121);
        knownTypes.Add(typeof(SpecEquipBonusStatInfo), 121);
        knownTypes.Add(typeof(SpecEquipEnhanceInfoS2), 121);
        knownTypes.Add(typeof(SpecEquipSubTypeInfo), 121);
        knownTypes.Add(typeof(SpecSoulStoneInfo), 121);
        knownTypes.Add(typeof(SpecSoulStoneStackCountInfo), 121);
        knownTypes.Add(typeof(SpecShopBossRaidInfo), 121);
        knownTypes.Add(typeof(SpecGuildEXP), 121);
        knownTypes.Add(typeof(SpecAchievementStepInfo), 121);
        knownTypes.Add(typeof(SpecModelInfo), 121);
        knownTypes.Add(typeof(SpecBroadcastListInfo), 121);
        // StaticSpecData is the last entry that uses the shared value 121. Every type after it
        // gets its own code.
        knownTypes.Add(typeof(StaticSpecData), 121);
        knownTypes.Add(typeof(SpecSkillEffectParam), 122);
        knownTypes.Add(typeof(SpecSkillEnhanceInfo), 123);
        knownTypes.Add(typeof(JSONObject), 124);
        // From this line the table mostly holds enum types. Each enum has its own code, unlike the
        // spec classes above, which share one.
        knownTypes.Add(typeof(CharacterType), 125);
        knownTypes.Add(typeof(CharRoleType), 126);
        knownTypes.Add(typeof(StatType), 127);
        knownTypes.Add(typeof(GuerillaType), 128);
        knownTypes.Add(typeof(DungeonGrade), 129);
        knownTypes.Add(typeof(EquipGrade), 130);
        knownTypes.Add(typeof(EquipType), 131);
        knownTypes.Add(typeof(EquipSubType), 132);
        knownTypes.Add(typeof(GuideSceneType), 133);
        // Each closed generic is a distinct key. NestedList<string> (134), NestedList<float>
        // (137), NestedList<SkillTargetType> (144) and NestedList<long> (145) therefore each need
        // their own entry. A lookup for another argument type, such as NestedList<int>, would not
        // find any of them.
        knownTypes.Add(typeof(NestedList<string>), 134);
        knownTypes.Add(typeof(GuideCommandType), 135);
        knownTypes.Add(typeof(InventoryItemType), 136);
        knownTypes.Add(typeof(NestedList<float>), 137);
        knownTypes.Add(typeof(SkillConditionType), 138);
        knownTypes.Add(typeof(CriteriaType), 139);
        knownTypes.Add(typeof(SkillContinuousType), 140);
        knownTypes.Add(typeof(SkillType), 141);
        knownTypes.Add(typeof(SkillSchoolType), 142);
        knownTypes.Add(typeof(ContinuousGroupType), 143);
        knownTypes.Add(typeof(NestedList<SkillTargetType>), 144);
        knownTypes.Add(typeof(NestedList<long>), 145);
        knownTypes.Add(typeof(EffectType), 146);
        knownTypes.Add(typeof(EffectAnchorType), 147);
        knownTypes.Add(typeof(CameraEffectType), 148);
        knownTypes.Add(typeof(OrbitCurveType), 149);
        knownTypes.Add(typeof(SkillFeatureType), 150);
        knownTypes.Add(typeof(ActionType), 151);
        knownTypes.Add(typeof(ActionActivateType), 152);
        knownTypes.Add(typeof(TargetType), 153);
        knownTypes.Add(typeof(TargetRelationType), 154);
        knownTypes.Add(typeof(TargetAliveType), 155);
        knownTypes.Add(typeof(ActiveEffectType), 156);
        knownTypes.Add(typeof(ActiveAmountType), 157);
        knownTypes.Add(typeof(ActiveAggroTargetType), 158);
        knownTypes.Add(typeof(PassiveEffectType), 159);
        knownTypes.Add(typeof(TutorialSceneType), 160);
        knownTypes.Add(typeof(TutorialCommandType), 161);
        knownTypes.Add(typeof(PhaseSwitchType), 162);
        knownTypes.Add(typeof(PatternType), 163);
        knownTypes.Add(typeof(PatternConType), 164);
        knownTypes.Add(typeof(LoginRewardType), 165);
        knownTypes.Add(typeof(PackageLimitType), 166);
        knownTypes.Add(typeof(GuildAchievementCategory), 167);
        knownTypes.Add(typeof(GuildAchievementType), 168);
        knownTypes.Add(typeof(GuildBenefitType), 169);
        knownTypes.Add(typeof(GuildMissionType), 170);
        knownTypes.Add(typeof(GuildPersonalMissionType), 171);
        knownTypes.Add(typeof(GuildShopItemType), 172);
        knownTypes.Add(typeof(GuildShopCategory), 173);
        knownTypes.Add(typeof(GuildShopSellType), 174);
        knownTypes.Add(typeof(BlessingProductType), 175);
        knownTypes.Add(typeof(BlessingType), 176);
        knownTypes.Add(typeof(RelicType), 177);
        // JSONObject.Type is a nested type and gets its own code, 178, separate from JSONObject's
        // 124.
        knownTypes.Add(typeof(JSONObject.Type), 178);
        knownTypes.Add(typeof(SkillTargetType), 179);
    }
}

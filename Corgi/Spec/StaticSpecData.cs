/*
 * Defines the common base for the static spec records: each record carries a numeric code read
 * from a JSON object, and protobuf-net can serialize any subclass listed below through this base
 * type. GetInstance maps a StaticDataType to a fresh, empty record of the matching subclass. A
 * caller can then hand that record the two shared tables through Init and fill its code through
 * Parse. The base Parse reads only the code, so any other field a record holds has to come from
 * its subclass. Serialization keeps the code, stored as member 1, and the subclass, marked by its
 * ProtoInclude number, but not the table references.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
    // Each ProtoInclude pairs a subclass with a field number that protobuf-net writes to mark
    // which subclass a stored record is, so a record read back through StaticSpecData comes back
    // as that subclass. These numbers share the field space of this contract and must not reuse 1,
    // the number of code. Changing a number, or moving it to another type, makes data stored
    // earlier read back as a different type. Only the numbers matter, not the order of the
    // attributes, which is why they need not run in sequence.
    [Serializable]
    [ProtoContract]
    [ProtoInclude(178, typeof(SpecGuildRaidDungeon))]
    [ProtoInclude(110, typeof(SpecConfigCharacterEnhance))]
    [ProtoInclude(111, typeof(SpecDungeonGroupInfo))]
    [ProtoInclude(112, typeof(SpecDungeonInfo))]
    [ProtoInclude(113, typeof(SpecEquipEnhanceInfo))]
    [ProtoInclude(114, typeof(SpecEquipGradeInfo))]
    [ProtoInclude(115, typeof(SpecEquipInfo))]
    [ProtoInclude(116, typeof(SpecFeatInfo))]
    [ProtoInclude(118, typeof(SpecGuideInfo))]
    [ProtoInclude(119, typeof(SpecInitInfo))]
    [ProtoInclude(120, typeof(SpecItemInfo))]
    [ProtoInclude(121, typeof(SpecLangInfo))]
    [ProtoInclude(123, typeof(SpecMapInfo))]
    [ProtoInclude(124, typeof(SpecMonsterFormationInfo))]
    [ProtoInclude(125, typeof(SpecMonsterPresetInfo))]
    [ProtoInclude(127, typeof(SpecRaidDungeonInfo))]
    [ProtoInclude(128, typeof(SpecSetInfo))]
    [ProtoInclude(129, typeof(SpecShopCharacterPriceInfo))]
    [ProtoInclude(130, typeof(SpecShopCharacterSellInfo))]
    [ProtoInclude(131, typeof(SpecShopGachaItemInfo))]
    [ProtoInclude(132, typeof(SpecShopGachaPriceInfo))]
    [ProtoInclude(133, typeof(SpecShopProductEtcInfo))]
    [ProtoInclude(134, typeof(SpecShopProductGemInfo))]
    [ProtoInclude(135, typeof(SpecShopTokenEquipInfo))]
    [ProtoInclude(136, typeof(SpecShopTokenTierTextInfo))]
    [ProtoInclude(137, typeof(SpecSkillConditionInfo))]
    [ProtoInclude(138, typeof(SpecSkillContinuousInfo))]
    [ProtoInclude(139, typeof(SpecSkillEffectObjectInfo))]
    [ProtoInclude(140, typeof(SpecSkillExpInfo))]
    [ProtoInclude(141, typeof(SpecSkillFeatureInfo))]
    [ProtoInclude(142, typeof(SpecSkillInfo))]
    [ProtoInclude(143, typeof(SpecSkillOnActiveInfo))]
    [ProtoInclude(144, typeof(SpecSkillOnPassiveInfo))]
    [ProtoInclude(145, typeof(SpecSkillScrollInfo))]
    [ProtoInclude(146, typeof(SpecStageInfo))]
    [ProtoInclude(148, typeof(SpecTutorialInfo))]
    [ProtoInclude(149, typeof(SpecUnitInfo))]
    [ProtoInclude(150, typeof(SpecUnitPatternInfo))]
    [ProtoInclude(151, typeof(SpecUnitPatternPhaseInfo))]
    [ProtoInclude(152, typeof(SpecVipBonusInfo))]
    [ProtoInclude(153, typeof(SpecDungeonBGInfo))]
    [ProtoInclude(154, typeof(SpecRankingRewardInfo))]
    [ProtoInclude(155, typeof(SpecRewardSetInfo))]
    [ProtoInclude(156, typeof(SpecShopGoldGachaInfo))]
    [ProtoInclude(157, typeof(SpecShopGoldPriceInfo))]
    [ProtoInclude(158, typeof(SpecLoginReward))]
    [ProtoInclude(159, typeof(SpecShopTicketSetInfo))]
    [ProtoInclude(160, typeof(SpecShopStaminaPotionInfo))]
    [ProtoInclude(161, typeof(SpecCharacterSoundInfo))]
    [ProtoInclude(162, typeof(SpecChapterTitleInfo))]
    [ProtoInclude(163, typeof(SpecDefaultGraphicQuality))]
    [ProtoInclude(164, typeof(SpecShopPackageInfo))]
    [ProtoInclude(165, typeof(SpecConfigArray))]
    [ProtoInclude(166, typeof(SpecAdditionalGrindingInfo))]
    [ProtoInclude(167, typeof(SpecAbyssDungeonInfo))]
    [ProtoInclude(168, typeof(SpecAbyssBGInfo))]
    [ProtoInclude(169, typeof(SpecRankingInfo))]
    [ProtoInclude(170, typeof(SpecRankingRewardSetInfo))]
    [ProtoInclude(171, typeof(SpecScrollSynthesisInfo))]
    [ProtoInclude(172, typeof(SpecJewelInfo))]
    [ProtoInclude(173, typeof(SpecTermRankingRewardInfo))]
    [ProtoInclude(174, typeof(SpecGuildMark))]
    [ProtoInclude(175, typeof(SpecGuildPolicy))]
    [ProtoInclude(109, typeof(SpecConfig))]
    [ProtoInclude(177, typeof(SpecGuildRaidGroup))]
    [ProtoInclude(214, typeof(SpecEquipGachaLevelInfo))]
    [ProtoInclude(179, typeof(SpecGuildRaidStageInfo))]
    [ProtoInclude(180, typeof(SpecGuildRaidRewardInfo))]
    [ProtoInclude(181, typeof(SpecGuildRankingRewardInfo))]
    [ProtoInclude(182, typeof(SpecGuildConfig))]
    [ProtoInclude(183, typeof(SpecGuildAuthority))]
    [ProtoInclude(184, typeof(SpecSubStoryDungeonGroupInfo))]
    [ProtoInclude(185, typeof(SpecPresetCharaInfo))]
    [ProtoInclude(186, typeof(SpecGuildContribution))]
    [ProtoInclude(187, typeof(SpecGuildBenefit))]
    [ProtoInclude(188, typeof(SpecGuildMissionInfo))]
    [ProtoInclude(189, typeof(SpecGuildMissionStepInfo))]
    [ProtoInclude(190, typeof(SpecGuildPersonalMissionInfo))]
    [ProtoInclude(191, typeof(SpecGuildPersonalMissionStepInfo))]
    [ProtoInclude(192, typeof(SpecGuildShop))]
    [ProtoInclude(108, typeof(SpecCharacterLevelInfo))]
    [ProtoInclude(195, typeof(SpecBlessingInfo))]
    [ProtoInclude(196, typeof(SpecGuildLanguage))]
    [ProtoInclude(197, typeof(SpecVipRewardInfo))]
    [ProtoInclude(198, typeof(SpecStatValue))]
    [ProtoInclude(199, typeof(SpecGuildAchievementInfo))]
    [ProtoInclude(107, typeof(SpecCharacterInfo))]
    [ProtoInclude(201, typeof(SpecSkinInfo))]
    [ProtoInclude(202, typeof(SpecCharacterModelInfo))]
    [ProtoInclude(203, typeof(SpecAtlasInfo))]
    [ProtoInclude(204, typeof(SpecAtlasMatchInfo))]
    [ProtoInclude(205, typeof(SpecEnchanceStatInfo))]
    [ProtoInclude(206, typeof(SpecSmeltInfo))]
    [ProtoInclude(207, typeof(SpecSmeltStatInfo))]
    [ProtoInclude(208, typeof(SpecSmeltResetInfo))]
    [ProtoInclude(209, typeof(SpecRelicInfo))]
    [ProtoInclude(210, typeof(SpecExploreInfo))]
    [ProtoInclude(211, typeof(SpecLuxuryInfo))]
    [ProtoInclude(212, typeof(SpecRelicEnhanceInfo))]
    [ProtoInclude(213, typeof(SpecLuxuryAdvanceInfo))]
    [ProtoInclude(200, typeof(SpecGuildAchievementStepInfo))]
    [ProtoInclude(215, typeof(SpecEquipBonusStatInfo))]
    [ProtoInclude(216, typeof(SpecEquipEnhanceInfoS2))]
    [ProtoInclude(217, typeof(SpecEquipSubTypeInfo))]
    [ProtoInclude(218, typeof(SpecSoulStoneInfo))]
    [ProtoInclude(219, typeof(SpecSoulStoneStackCountInfo))]
    [ProtoInclude(220, typeof(SpecShopBossRaidInfo))]
    [ProtoInclude(176, typeof(SpecGuildEXP))]	[ProtoInclude(194, typeof(SpecAchievementStepInfo))]
    [ProtoInclude(101, typeof(SpecAchievementStepInfo))]
    [ProtoInclude(102, typeof(SpecAchievementInfo))]
    [ProtoInclude(103, typeof(SpecModelInfo))]
    [ProtoInclude(105, typeof(SpecBroadcastListInfo))]
	public class StaticSpecData : IStaticSpecData
	{
		// Name of the JSON key Parse reads the code from. The constructor sets it to "code", and
		// because it is a plain public field it can be pointed at another key before Parse runs.
		// It has no ProtoMember, so protobuf-net does not store it.
		public string CodeKey;

		// The record's identifier and the only base field protobuf-net stores. It stays -1 until
		// Parse reads it, and it is the value the Code property reports.
		[ProtoMember(1)]
		public long code;

		// When true, Parse skips the JSON lookup entirely, so code keeps the value it had before
		// the call, which is -1 on a newly built record. It defaults to false.
		public bool noCode;

		// Shared table handed in by Init. [NonSerialized] keeps it out of binary serialization,
		// and with no ProtoMember protobuf-net skips it too, so a record read back from storage
		// holds null here until Init runs again.
		[NonSerialized]
		public CorgiStaticDataOrig staticTable;

		// Shared string table set by Init. It is excluded from both kinds of serialization in the
		// same way as staticTable.
		[NonSerialized]
		public CorgiStaticStringDataOrig stringTable;

		// Protected so a subclass can set it. The base leaves it false and exposes it only through
		// the read-only IsDup property.
		[NonSerialized]
		protected bool _isDup = false;
		public bool IsDup { get { return _isDup; } }

		// Sets the defaults that every subclass inherits through the base constructor: look up the
		// code under the "code" key, start with the code marked as unread, and expect the JSON to
		// contain a code.
		public StaticSpecData()
		{
			CodeKey = "code";
			// -1 is the value Code reports for a record whose Parse has not run, or whose noCode
			// flag made Parse skip the read.
			code = -1L;
			noCode = false;
		}

		// Stores the two shared tables for later lookups. Both must be non-null; otherwise the
		// call returns without changing anything. For example, Init(table, null) keeps whatever
		// tables an earlier call stored, and on a new record it leaves both fields null.
		public override void Init(CorgiStaticDataOrig staticData, CorgiStaticStringDataOrig stringData)
		{
			if (staticData == null || stringData == null)
				return;

			// The two references are assigned in the same call, after the null check, so one call
			// cannot set one table and leave the other one stale.
			staticTable = staticData;
			stringTable = stringData;
		}

		// Reads the base part of a record from one JSON object; only the code, looked up under
		// CodeKey, is taken here. For example, with the default key, an object whose "code" entry
		// is 3001 leaves code at 3001, and Code then returns 3001.
		public override bool Parse(JSONObject obj)
		{
			// Under noCode the lookup is skipped and code keeps its earlier value, -1 from the
			// constructor on a record that nothing else has touched.
			if (!noCode)
				code = CorgiJson.ParseLong(obj, CodeKey);

			// The base never returns false, so this result carries no information about whether
			// the code was found in the object.
			return true;
		}

		// Exposes the identifier through the interface. A value of -1 means Parse has not set it.
		public override long Code { get { return code; } }

		// Factory that turns a StaticDataType into a new, empty record of the subclass that parses
		// that table. The record has no tables and a code of -1 until Init and Parse are called on
		// it. Several types share one class, and the cases differ in how much of the type the
		// record keeps: some pass it to the constructor, some set DataType, and the rest keep
		// nothing of it.
		public static StaticSpecData GetInstance(StaticDataType type)
		{
			// Starts null, but every case assigns a new object and the default case throws, so the
			// method never returns null.
			StaticSpecData spec = null;
			switch (type)
			{
				// configInfo and configCharacterEnhance get separate config classes;
				// configinfoArray further down maps to a third one, SpecConfigArray.
				case StaticDataType.configInfo: spec = new SpecConfig(); break;
				case StaticDataType.configCharacterEnhance: spec = new SpecConfigCharacterEnhance(); break;
				case StaticDataType.skillInfo: spec = new SpecSkillInfo(); break;
				case StaticDataType.skillContinuousInfo: spec = new SpecSkillContinuousInfo(); break;
				case StaticDataType.skillOnActiveInfo: spec = new SpecSkillOnActiveInfo(); break;
				case StaticDataType.skillFeatureInfo: spec = new SpecSkillFeatureInfo(); break;
				case StaticDataType.skillOnPassiveInfo: spec = new SpecSkillOnPassiveInfo(); break;
				case StaticDataType.skillConditionInfo: spec = new SpecSkillConditionInfo(); break;
				case StaticDataType.initInfo: spec = new SpecInitInfo(); break;
				case StaticDataType.characterInfo: spec = new SpecCharacterInfo(); break;
				// Every character class type maps to SpecCharacterLevelInfo and passes nothing
				// about itself, so the returned record does not hold which class table it was made
				// for.
				case StaticDataType.assassin: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.guardian: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.cleric: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.wizard: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.ranger: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.druid: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.paladin: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.berserker: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.reaver: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.warlock: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.illusionist: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.mystic: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.brigand: spec = new SpecCharacterLevelInfo(); break;
				case StaticDataType.bard: spec = new SpecCharacterLevelInfo(); break;
                case StaticDataType.defiler: spec = new SpecCharacterLevelInfo(); break;
                case StaticDataType.monk: spec = new SpecCharacterLevelInfo(); break;
                case StaticDataType.unitInfo: spec = new SpecUnitInfo(); break;
				case StaticDataType.unitPatternInfo: spec = new SpecUnitPatternInfo(); break;
				case StaticDataType.unitPatternPhaseInfo: spec = new SpecUnitPatternPhaseInfo(); break;
				case StaticDataType.mapInfo: spec = new SpecMapInfo(); break;
				case StaticDataType.dungeonGroupInfo: spec = new SpecDungeonGroupInfo(); break;
				case StaticDataType.exploreInfo: spec = new SpecExploreInfo(); break;
				// These group variants share SpecDungeonGroupInfo but set DataType through an
				// object initializer, so the record keeps which group table it belongs to. Plain
				// dungeonGroupInfo leaves DataType unset here.
				case StaticDataType.termDungeonGroupInfo: spec = new SpecDungeonGroupInfo() { DataType = StaticDataType.termDungeonGroupInfo }; break;
				case StaticDataType.periodicDungeonGroup: spec = new SpecDungeonGroupInfo() { DataType = StaticDataType.periodicDungeonGroup }; break;
                case StaticDataType.heroicDungeonGroupInfo: spec = new SpecDungeonGroupInfo() { DataType = StaticDataType.heroicDungeonGroupInfo }; break;
                case StaticDataType.dungeonInfo: spec = new SpecDungeonInfo(); break;
				// Heroic, term and periodic dungeon rows use the same class as dungeonInfo without
				// setting DataType, unlike tierDungeonInfo further down.
				case StaticDataType.heroicDungeonInfo: spec = new SpecDungeonInfo(); break;
				case StaticDataType.termDungeonInfo: spec = new SpecDungeonInfo(); break;
				case StaticDataType.periodicDungeonInfo: spec = new SpecDungeonInfo(); break;
				case StaticDataType.abyssDungeonInfo: spec = new SpecAbyssDungeonInfo(); break;
				case StaticDataType.stageInfo: spec = new SpecStageInfo(); break;
				// Heroic, term, periodic and abyss stage tables share SpecStageInfo with
				// stageInfo, as do the raid and boss raid stages further down. None of these set
				// DataType.
				case StaticDataType.heroicStageInfo: spec = new SpecStageInfo(); break;
				case StaticDataType.termStageInfo: spec = new SpecStageInfo(); break;
				case StaticDataType.periodicStageInfo: spec = new SpecStageInfo(); break;
				case StaticDataType.abyssStageInfo: spec = new SpecStageInfo(); break;
				case StaticDataType.monsterPresetInfo: spec = new SpecMonsterPresetInfo(); break;
				case StaticDataType.dungeonBGInfo: spec = new SpecDungeonBGInfo(); break;
				case StaticDataType.equipInfo: spec = new SpecEquipInfo(); break;
				case StaticDataType.equipGradeInfo: spec = new SpecEquipGradeInfo(); break;
				case StaticDataType.equipEnhanceInfo: spec = new SpecEquipEnhanceInfo(); break;
				case StaticDataType.enchanceStatInfo: spec = new SpecEnchanceStatInfo(); break;
				case StaticDataType.skillScrollInfo: spec = new SpecSkillScrollInfo(); break;
				case StaticDataType.skillExpTable: spec = new SpecSkillExpInfo(); break;
				case StaticDataType.itemInfo: spec = new SpecItemInfo(); break;
				case StaticDataType.setInfo: spec = new SpecSetInfo(); break;
				case StaticDataType.modelInfo: spec = new SpecModelInfo(); break;
				case StaticDataType.monsterFormationInfo: spec = new SpecMonsterFormationInfo(); break;
				case StaticDataType.shopProductGemInfo: spec = new SpecShopProductGemInfo(); break;
				case StaticDataType.shopTokenEquip: spec = new SpecShopTokenEquipInfo(); break;
				case StaticDataType.shopTokenTierText: spec = new SpecShopTokenTierTextInfo(); break;
				case StaticDataType.shopGachaPriceInfo: spec = new SpecShopGachaPriceInfo(); break;
				case StaticDataType.shopCharacterPriceInfo: spec = new SpecShopCharacterPriceInfo(); break;
				case StaticDataType.shopCharacterSellInfo: spec = new SpecShopCharacterSellInfo(); break;
                // Each gacha item table passes its own type to the SpecShopGachaItemInfo
                // constructor, so one class serves all six sources while still receiving which one
                // a record came from.
                case StaticDataType.shopFPointSkill: spec = new SpecShopGachaItemInfo(type); break;
                case StaticDataType.shopFPointItem: spec = new SpecShopGachaItemInfo(type); break;
                case StaticDataType.shopFPointRelic: spec = new SpecShopGachaItemInfo(type); break;
                case StaticDataType.shopGemSkill: spec = new SpecShopGachaItemInfo(type); break;
				case StaticDataType.shopGemEquip: spec = new SpecShopGachaItemInfo(type); break;
				case StaticDataType.shopGemRelic: spec = new SpecShopGachaItemInfo(type); break;
                case StaticDataType.raidDungeonInfo: spec = new SpecRaidDungeonInfo(); break;
                // Raid and boss raid dungeons share SpecRaidDungeonInfo, and nothing here marks
                // which of the two tables a record is for.
                case StaticDataType.bossRaidDungeonInfo: spec = new SpecRaidDungeonInfo(); break;
                case StaticDataType.raidStageInfo: spec = new SpecStageInfo(); break;
                case StaticDataType.bossRaidStageInfo: spec = new SpecStageInfo(); break;
                case StaticDataType.vipBonusInfo: spec = new SpecVipBonusInfo(); break;
                case StaticDataType.vipRewardInfo: spec = new SpecVipRewardInfo(); break;
				case StaticDataType.tutorialInfo: spec = new SpecTutorialInfo(); break;
                // instantTutorialInfo reuses SpecTutorialInfo without passing its type, so these
                // records look the same as those from tutorialInfo.
                case StaticDataType.instantTutorialInfo: spec = new SpecTutorialInfo(); break;
				case StaticDataType.achievementInfo: spec = new SpecAchievementInfo(); break;
				case StaticDataType.featInfo: spec = new SpecFeatInfo(); break;
				case StaticDataType.achievementStepInfo: spec = new SpecAchievementStepInfo(); break;
				// Every effect object type passes its type to the constructor. Casting, area and
				// dungeon background color share SpecSkillEffectObjectInfo, while status,
				// attacked, projectile, camera and game speed each get their own class.
				case StaticDataType.castingEffectObjectInfo: spec = new SpecSkillEffectObjectInfo(type); break;
				case StaticDataType.areaEffectObjectInfo: spec = new SpecSkillEffectObjectInfo(type); break;
				case StaticDataType.statusEffectObjectInfo: spec = new SpecStatusSkillEffectObjectInfo(type); break;
				case StaticDataType.attackedEffectObjectInfo: spec = new SpecAttackedSkillEffectObjectInfo(type); break;
				case StaticDataType.projectileEffectObjectInfo: spec = new SpecProjectileSkillEffectObjectInfo(type); break;
                case StaticDataType.cameraEffectObjectInfo: spec = new SpecCameraSkillEffectObjectInfo(type); break;
				case StaticDataType.gameSpeedEffectObjectInfo: spec = new SpecGameSpeedSkillEffectObjectInfo(type); break;
				case StaticDataType.dungeonBGColorEffectObjectInfo: spec = new SpecSkillEffectObjectInfo(type); break;
				case StaticDataType.guideInfo: spec = new SpecGuideInfo(); break;
				case StaticDataType.broadcastListInfo: spec = new SpecBroadcastListInfo(); break;
				case StaticDataType.langInfo: spec = new SpecLangInfo(); break;
				// langSkillInfo gets SpecLangSkillInfo, a different class from the SpecLangInfo
				// used by langInfo.
				case StaticDataType.langSkillInfo: spec = new SpecLangSkillInfo(); break;
                case StaticDataType.shopProductEtcInfo: spec = new SpecShopProductEtcInfo(); break;
                // rankingRewardInfo and abyssRankingRewardInfo share SpecRankingRewardInfo, while
                // tRankingRewardInfo uses SpecTermRankingRewardInfo.
                case StaticDataType.rankingRewardInfo: spec = new SpecRankingRewardInfo(); break;
				case StaticDataType.tRankingRewardInfo: spec = new SpecTermRankingRewardInfo(); break;
				case StaticDataType.abyssRankingRewardInfo: spec = new SpecRankingRewardInfo(); break;
				// Plain, boss raid and abyss reward sets share SpecRewardSetInfo; only
				// tRankingRewardSetInfo uses SpecRankingRewardSetInfo.
				case StaticDataType.rewardSetInfo: spec = new SpecRewardSetInfo(); break;
				case StaticDataType.bossRaidRewardSetInfo: spec = new SpecRewardSetInfo(); break;
				case StaticDataType.tRankingRewardSetInfo: spec = new SpecRankingRewardSetInfo(); break;
				case StaticDataType.abyssRewardSetInfo: spec = new SpecRewardSetInfo(); break;
                case StaticDataType.shopGoldGachaInfo: spec = new SpecShopGoldGachaInfo(); break;
                case StaticDataType.shopGoldPriceInfo: spec = new SpecShopGoldPriceInfo(); break;
                case StaticDataType.loginReward: spec = new SpecLoginReward(); break;
                case StaticDataType.shopTicketSetInfo: spec = new SpecShopTicketSetInfo(); break;
                case StaticDataType.shopStaminaPotionInfo: spec = new SpecShopStaminaPotionInfo(); break;
                case StaticDataType.shopBossRaidInfo: spec = new SpecShopBossRaidInfo(); break;
                case StaticDataType.characterSoundInfo: spec = new SpecCharacterSoundInfo(); break;
                case StaticDataType.chapterTitleInfo: spec = new SpecChapterTitleInfo(); break;
                case StaticDataType.defaultGraphicQuality: spec = new SpecDefaultGraphicQuality(); break;
                case StaticDataType.shopPackageInfo: spec = new SpecShopPackageInfo(); break;
                case StaticDataType.configinfoArray: spec = new SpecConfigArray(); break;
                case StaticDataType.additionalGrinding: spec = new SpecAdditionalGrindingInfo(); break;
				case StaticDataType.abyssBGInfo: spec = new SpecAbyssBGInfo(); break;
				case StaticDataType.rankingInfo: spec = new SpecRankingInfo(); break;
				case StaticDataType.scrollSynthesis: spec = new SpecScrollSynthesisInfo(); break;
				case StaticDataType.jewelInfo: spec = new SpecJewelInfo(); break;
				case StaticDataType.guildConfig: spec = new SpecGuildConfig(); break;
				case StaticDataType.guildMark: spec = new SpecGuildMark(); break;
				case StaticDataType.guildPolicy: spec = new SpecGuildPolicy(); break;
				case StaticDataType.guildLanguage: spec = new SpecGuildLanguage(); break;
                case StaticDataType.guildEXP: spec = new SpecGuildEXP(); break;
				case StaticDataType.guildRaidGroup: spec = new SpecGuildRaidGroup(); break;
				case StaticDataType.guildRaidDungeon: spec = new SpecGuildRaidDungeon(); break;
				case StaticDataType.guildRaidStageInfo: spec = new SpecGuildRaidStageInfo(); break;
				case StaticDataType.guildRaidRewardInfo: spec = new SpecGuildRaidRewardInfo(); break;
				case StaticDataType.guildRankingRewardInfo: spec = new SpecGuildRankingRewardInfo(); break;
				case StaticDataType.guildContribution: spec = new SpecGuildContribution(); break;
				case StaticDataType.guildBenefit: spec = new SpecGuildBenefit(); break;
				case StaticDataType.guildMissionInfo: spec = new SpecGuildMissionInfo(); break;
				case StaticDataType.guildMissionStepInfo: spec = new SpecGuildMissionStepInfo(); break;
				case StaticDataType.guildPersonalMissionInfo: spec = new SpecGuildPersonalMissionInfo(); break;
				case StaticDataType.guildPersonalMissionStepInfo: spec = new SpecGuildPersonalMissionStepInfo(); break;
				case StaticDataType.guildShop: spec = new SpecGuildShop(); break;
				case StaticDataType.guildAchievementInfo: spec = new SpecGuildAchievementInfo(); break;
				case StaticDataType.guildAchievementStepInfo: spec = new SpecGuildAchievementStepInfo(); break;
				case StaticDataType.guildAuthority: spec = new SpecGuildAuthority(); break;
				// The three sub story types each get their own class, separate from the group,
				// dungeon and stage classes used by the other dungeon modes.
				case StaticDataType.subStoryDungeonGroupInfo: spec = new SpecSubStoryDungeonGroupInfo(); break;
                case StaticDataType.subStoryDungeonInfo: spec = new SpecSubStoryDungeonInfo(); break;
                case StaticDataType.subStoryStageInfo: spec = new SpecSubStoryStageInfo(); break;
				case StaticDataType.presetCharaInfo: spec = new SpecPresetCharaInfo(); break;
				case StaticDataType.blessingInfo: spec = new SpecBlessingInfo(); break;
				// guildBlessingInfo maps to SpecGuildBlessingInfo, separate from the
				// SpecBlessingInfo used by blessingInfo.
				case StaticDataType.guildBlessingInfo: spec = new SpecGuildBlessingInfo(); break;
				case StaticDataType.statValue: spec = new SpecStatValue(); break;
				case StaticDataType.skinInfo: spec = new SpecSkinInfo(); break;
				case StaticDataType.characterModelInfo: spec = new SpecCharacterModelInfo(); break;
				case StaticDataType.atlasInfo: spec = new SpecAtlasInfo(); break;
				case StaticDataType.atlasMatchInfo: spec = new SpecAtlasMatchInfo(); break;
				case StaticDataType.smeltInfo: spec = new SpecSmeltInfo(); break;
				case StaticDataType.smeltStatInfo: spec = new SpecSmeltStatInfo(); break;
				case StaticDataType.smeltResetInfo: spec = new SpecSmeltResetInfo(); break;
				case StaticDataType.relicInfo: spec = new SpecRelicInfo(); break;
				case StaticDataType.luxuryInfo: spec = new SpecLuxuryInfo(); break;
				case StaticDataType.luxuryAdvanceInfo: spec = new SpecLuxuryAdvanceInfo(); break;
				case StaticDataType.relicEnhanceInfo: spec = new SpecRelicEnhanceInfo(); break;
				case StaticDataType.equipGachaLevelInfo: spec = new SpecEquipGachaLevelInfo(); break;
                case StaticDataType.equipBonusStatInfo: spec = new SpecEquipBonusStatInfo(); break;
				case StaticDataType.equipEnhanceInfoS2: spec = new SpecEquipEnhanceInfoS2(); break;
                case StaticDataType.equipSubTypeInfo: spec = new SpecEquipSubTypeInfo(); break;
				// The three tier types set DataType on the shared group, dungeon and stage
				// classes. tierDungeonInfo and tierStageInfo are the only dungeon info and stage
				// info cases that do so.
				case StaticDataType.tierDungeonGroupInfo: spec = new SpecDungeonGroupInfo() { DataType = StaticDataType.tierDungeonGroupInfo }; break;
				case StaticDataType.tierDungeonInfo: spec = new SpecDungeonInfo() { DataType = StaticDataType.tierDungeonInfo }; break;
				case StaticDataType.tierStageInfo: spec = new SpecStageInfo() { DataType = StaticDataType.tierStageInfo }; break;
				case StaticDataType.soulStoneInfo: spec = new SpecSoulStoneInfo(); break;
				case StaticDataType.soulStoneStackCountInfo: spec = new SpecSoulStoneStackCountInfo(); break;
				// Any value without a case throws, including a number that the enum does not
				// define. Enum.GetName returns null for such a value, and string.Format prints
				// null as empty text, so the message then shows no name.
				default: throw new Exception(string.Format("An static data type {0} cannot be found", Enum.GetName(typeof(StaticDataType), type)));
			}

			// The record is returned with nothing set beyond its constructor defaults and any type
			// or DataType applied above.
			return spec;
		}
	}
}

public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
    ///<summary>Applies a protocol-buffer reader to an existing instance (or null), altering it in the process</summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        // The key picks the target type. Each case casts value to exactly one type, so the
        // compiler binds that type's static Read overload, and whatever the overload returns is
        // returned as object. For class-typed keys, a null value becomes a typed null and is still
        // passed on. Enum keys check for null first. A value whose runtime type does not fit its
        // key's cast throws InvalidCastException before source is read.
        switch (key)
        {
            // Example: key 0 with value null casts to a null SpecAchievementInfo, and Read is
            // still called with null as its instance. An existing SpecAchievementInfo is passed as
            // it is.
            case 0: return Read((global::Corgi.Spec.SpecAchievementInfo)value, source);
            // Each key maps to one type in this switch, so renumbering a case changes which Read
            // overload that key reaches.
            case 1: return Read((global::Corgi.Spec.SpecGuildRaidDungeon)value, source);
            case 2: return Read((global::Corgi.Spec.SpecConfigCharacterEnhance)value, source);
            case 3: return Read((global::Corgi.Spec.SpecDungeonGroupInfo)value, source);
            case 4: return Read((global::Corgi.Spec.SpecDungeonInfo)value, source);
            case 5: return Read((global::Corgi.Spec.SpecSubStoryDungeonInfo)value, source);
            case 6: return Read((global::Corgi.Spec.SpecEquipEnhanceInfo)value, source);
            case 7: return Read((global::Corgi.Spec.SpecEquipGradeInfo)value, source);
            case 8: return Read((global::Corgi.Spec.SpecEquipInfo)value, source);
            case 9: return Read((global::Corgi.Spec.SpecFeatInfo)value, source);
            case 10: return Read((global::Corgi.Spec.SpecGuideInfo)value, source);
            case 11: return Read((global::Corgi.Spec.SpecInitInfo)value, source);
            case 12: return Read((global::Corgi.Spec.SpecItemInfo)value, source);
            case 13: return Read((global::Corgi.Spec.SpecLangInfo)value, source);
            case 14: return Read((global::Corgi.Spec.SpecLangSkillInfo)value, source);
            case 15: return Read((global::Corgi.Spec.SpecMapInfo)value, source);
            case 16: return Read((global::Corgi.Spec.SpecMonsterFormationInfo)value, source);
            case 17: return Read((global::Corgi.Spec.SpecMonsterPresetInfo)value, source);
            case 18: return Read((global::Corgi.Spec.SpecRaidDungeonInfo)value, source);
            case 19: return Read((global::Corgi.Spec.SpecSetInfo)value, source);
            case 20: return Read((global::Corgi.Spec.SpecShopCharacterPriceInfo)value, source);
            case 21: return Read((global::Corgi.Spec.SpecShopCharacterSellInfo)value, source);
            case 22: return Read((global::Corgi.Spec.SpecShopGachaItemInfo)value, source);
            case 23: return Read((global::Corgi.Spec.SpecShopGachaPriceInfo)value, source);
            case 24: return Read((global::Corgi.Spec.SpecShopProductEtcInfo)value, source);
            case 25: return Read((global::Corgi.Spec.SpecShopProductGemInfo)value, source);
            case 26: return Read((global::Corgi.Spec.SpecShopTokenEquipInfo)value, source);
            case 27: return Read((global::Corgi.Spec.SpecShopTokenTierTextInfo)value, source);
            case 28: return Read((global::Corgi.Spec.SpecSkillConditionInfo)value, source);
            case 29: return Read((global::Corgi.Spec.SpecSkillContinuousInfo)value, source);
            // A reference cast also succeeds for an instance of a derived class, so such an object
            // given with this key is read through the SpecSkillEffectObjectInfo overload.
            case 30: return Read((global::Corgi.Spec.SpecSkillEffectObjectInfo)value, source);
            case 31: return Read((global::Corgi.Spec.SpecProjectileSkillEffectObjectInfo)value, source);
            case 32: return Read((global::Corgi.Spec.SpecAttackedSkillEffectObjectInfo)value, source);
            case 33: return Read((global::Corgi.Spec.SpecStatusSkillEffectObjectInfo)value, source);
            case 34: return Read((global::Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo)value, source);
            case 35: return Read((global::Corgi.Spec.SpecCameraSkillEffectObjectInfo)value, source);
            case 36: return Read((global::Corgi.Spec.SpecSkillExpInfo)value, source);
            case 37: return Read((global::Corgi.Spec.SpecSkillFeatureInfo)value, source);
            case 38: return Read((global::Corgi.Spec.SpecSkillInfo)value, source);
            case 39: return Read((global::Corgi.Spec.SpecSkillOnActiveInfo)value, source);
            case 40: return Read((global::Corgi.Spec.SpecSkillOnPassiveInfo)value, source);
            case 41: return Read((global::Corgi.Spec.SpecSkillScrollInfo)value, source);
            case 42: return Read((global::Corgi.Spec.SpecStageInfo)value, source);
            case 43: return Read((global::Corgi.Spec.SpecSubStoryStageInfo)value, source);
            case 44: return Read((global::Corgi.Spec.SpecTutorialInfo)value, source);
            case 45: return Read((global::Corgi.Spec.SpecUnitInfo)value, source);
            case 46: return Read((global::Corgi.Spec.SpecUnitPatternInfo)value, source);
            case 47: return Read((global::Corgi.Spec.SpecUnitPatternPhaseInfo)value, source);
            case 48: return Read((global::Corgi.Spec.SpecVipBonusInfo)value, source);
            case 49: return Read((global::Corgi.Spec.SpecDungeonBGInfo)value, source);
            case 50: return Read((global::Corgi.Spec.SpecRankingRewardInfo)value, source);
            case 51: return Read((global::Corgi.Spec.SpecRewardSetInfo)value, source);
            case 52: return Read((global::Corgi.Spec.SpecShopGoldGachaInfo)value, source);
            case 53: return Read((global::Corgi.Spec.SpecShopGoldPriceInfo)value, source);
            case 54: return Read((global::Corgi.Spec.SpecLoginReward)value, source);
            case 55: return Read((global::Corgi.Spec.SpecShopTicketSetInfo)value, source);
            case 56: return Read((global::Corgi.Spec.SpecShopStaminaPotionInfo)value, source);
            case 57: return Read((global::Corgi.Spec.SpecCharacterSoundInfo)value, source);
            case 58: return Read((global::Corgi.Spec.SpecChapterTitleInfo)value, source);
            case 59: return Read((global::Corgi.Spec.SpecDefaultGraphicQuality)value, source);
            case 60: return Read((global::Corgi.Spec.SpecShopPackageInfo)value, source);
            case 61: return Read((global::Corgi.Spec.SpecConfigArray)value, source);
            case 62: return Read((global::Corgi.Spec.SpecAdditionalGrindingInfo)value, source);
            case 63: return Read((global::Corgi.Spec.SpecAbyssDungeonInfo)value, source);
            case 64: return Read((global::Corgi.Spec.SpecAbyssBGInfo)value, source);
            case 65: return Read((global::Corgi.Spec.SpecRankingInfo)value, source);
            case 66: return Read((global::Corgi.Spec.SpecRankingRewardSetInfo)value, source);
            case 67: return Read((global::Corgi.Spec.SpecScrollSynthesisInfo)value, source);
            case 68: return Read((global::Corgi.Spec.SpecJewelInfo)value, source);
            case 69: return Read((global::Corgi.Spec.SpecTermRankingRewardInfo)value, source);
            case 70: return Read((global::Corgi.Spec.SpecGuildMark)value, source);
            case 71: return Read((global::Corgi.Spec.SpecGuildPolicy)value, source);
            case 72: return Read((global::Corgi.Spec.SpecConfig)value, source);
            case 73: return Read((global::Corgi.Spec.SpecGuildRaidGroup)value, source);
            case 74: return Read((global::Corgi.Spec.SpecEquipGachaLevelInfo)value, source);
            case 75: return Read((global::Corgi.Spec.SpecGuildRaidStageInfo)value, source);
            case 76: return Read((global::Corgi.Spec.SpecGuildRaidRewardInfo)value, source);
            case 77: return Read((global::Corgi.Spec.SpecGuildRankingRewardInfo)value, source);
            case 78: return Read((global::Corgi.Spec.SpecGuildConfig)value, source);
            case 79: return Read((global::Corgi.Spec.SpecGuildAuthority)value, source);
            case 80: return Read((global::Corgi.Spec.SpecSubStoryDungeonGroupInfo)value, source);
            case 81: return Read((global::Corgi.Spec.SpecPresetCharaInfo)value, source);
            case 82: return Read((global::Corgi.Spec.SpecGuildContribution)value, source);
            case 83: return Read((global::Corgi.Spec.SpecGuildBenefit)value, source);
            case 84: return Read((global::Corgi.Spec.SpecGuildMissionInfo)value, source);
            case 85: return Read((global::Corgi.Spec.SpecGuildMissionStepInfo)value, source);
            case 86: return Read((global::Corgi.Spec.SpecGuildPersonalMissionInfo)value, source);
            case 87: return Read((global::Corgi.Spec.SpecGuildPersonalMissionStepInfo)value, source);
            case 88: return Read((global::Corgi.Spec.SpecGuildShop)value, source);
            case 89: return Read((global::Corgi.Spec.SpecCharacterLevelInfo)value, source);
            case 90: return Read((global::Corgi.Spec.SpecBlessingInfo)value, source);
            case 91: return Read((global::Corgi.Spec.SpecGuildBlessingInfo)value, source);
            case 92: return Read((global::Corgi.Spec.SpecGuildLanguage)value, source);
            case 93: return Read((global::Corgi.Spec.SpecVipRewardInfo)value, source);
            case 94: return Read((global::Corgi.Spec.SpecStatValue)value, source);
            case 95: return Read((global::Corgi.Spec.SpecGuildAchievementInfo)value, source);
            case 96: return Read((global::Corgi.Spec.SpecCharacterInfo)value, source);
            case 97: return Read((global::Corgi.Spec.SpecSkinInfo)value, source);
            case 98: return Read((global::Corgi.Spec.SpecCharacterModelInfo)value, source);
            case 99: return Read((global::Corgi.Spec.SpecAtlasInfo)value, source);
            case 100: return Read((global::Corgi.Spec.SpecAtlasMatchInfo)value, source);
            case 101: return Read((global::Corgi.Spec.SpecEnchanceStatInfo)value, source);
            case 102: return Read((global::Corgi.Spec.SpecSmeltInfo)value, source);
            case 103: return Read((global::Corgi.Spec.SpecSmeltStatInfo)value, source);
            case 104: return Read((global::Corgi.Spec.SpecSmeltResetInfo)value, source);
            case 105: return Read((global::Corgi.Spec.SpecRelicInfo)value, source);
            case 106: return Read((global::Corgi.Spec.SpecExploreInfo)value, source);
            case 107: return Read((global::Corgi.Spec.SpecLuxuryInfo)value, source);
            case 108: return Read((global::Corgi.Spec.SpecRelicEnhanceInfo)value, source);
            case 109: return Read((global::Corgi.Spec.SpecLuxuryAdvanceInfo)value, source);
            case 110: return Read((global::Corgi.Spec.SpecGuildAchievementStepInfo)value, source);
            case 111: return Read((global::Corgi.Spec.SpecEquipBonusStatInfo)value, source);
            case 112: return Read((global::Corgi.Spec.SpecEquipEnhanceInfoS2)value, source);
            case 113: return Read((global::Corgi.Spec.SpecEquipSubTypeInfo)value, source);
            case 114: return Read((global::Corgi.Spec.SpecSoulStoneInfo)value, source);
            case 115: return Read((global::Corgi.Spec.SpecSoulStoneStackCountInfo)value, source);
            case 116: return Read((global::Corgi.Spec.SpecShopBossRaidInfo)value, source);
            case 117: return Read((global::Corgi.Spec.SpecGuildEXP)value, source);
            case 118: return Read((global::Corgi.Spec.SpecAchievementStepInfo)value, source);
            case 119: return Read((global::Corgi.Spec.SpecModelInfo)value, source);
            case 120: return Read((global::Corgi.Spec.SpecBroadcastListInfo)value, source);
            case 121: return Read((global::Corgi.Spec.StaticSpecData)value, source);
            case 122: return Read((global::Corgi.Spec.SpecSkillEffectParam)value, source);
            case 123: return Read((global::Corgi.Spec.SpecSkillEnhanceInfo)value, source);
            // JSONObject is outside the Corgi namespace but takes the same reference path: the
            // cast yields a typed reference, null included.
            case 124: return Read((global::JSONObject)value, source);
            // First enum key. Unboxing null to an enum throws NullReferenceException, so null is
            // replaced by CharacterType 0 as the starting value. Example: null gives
            // Read((CharacterType)0, source); a boxed CharacterType is unboxed and passed. The
            // (object) cast gives the conditional the type object, so the result returns boxed
            // either way.
            case 125: return value == null ? Read((global::Corgi.CharacterType)0, source) : (object)Read((global::Corgi.CharacterType)value, source);
            case 126: return value == null ? Read((global::Corgi.CharRoleType)0, source) : (object)Read((global::Corgi.CharRoleType)value, source);
            case 127: return value == null ? Read((global::Corgi.StatType)0, source) : (object)Read((global::Corgi.StatType)value, source);
            case 128: return value == null ? Read((global::Corgi.GuerillaType)0, source) : (object)Read((global::Corgi.GuerillaType)value, source);
            case 129: return value == null ? Read((global::Corgi.DungeonGrade)0, source) : (object)Read((global::Corgi.DungeonGrade)value, source);
            case 130: return value == null ? Read((global::Corgi.EquipGrade)0, source) : (object)Read((global::Corgi.EquipGrade)value, source);
            case 131: return value == null ? Read((global::Corgi.EquipType)0, source) : (object)Read((global::Corgi.EquipType)value, source);
            case 132: return value == null ? Read((global::Corgi.EquipSubType)0, source) : (object)Read((global::Corgi.EquipSubType)value, source);
            case 133: return value == null ? Read((global::Corgi.GuideSceneType)0, source) : (object)Read((global::Corgi.GuideSceneType)value, source);
            // NestedList<string> is a generic class instantiation, so it takes the reference path
            // with no null check, unlike the enum keys around it.
            case 134: return Read((global::Corgi.NestedList<string>)value, source);
            case 135: return value == null ? Read((global::Corgi.GuideCommandType)0, source) : (object)Read((global::Corgi.GuideCommandType)value, source);
            case 136: return value == null ? Read((global::Corgi.InventoryItemType)0, source) : (object)Read((global::Corgi.InventoryItemType)value, source);
            // Same as key 134, with float elements; a null value is passed on as a typed null.
            case 137: return Read((global::Corgi.NestedList<float>)value, source);
            case 138: return value == null ? Read((global::Corgi.SkillConditionType)0, source) : (object)Read((global::Corgi.SkillConditionType)value, source);
            case 139: return value == null ? Read((global::Corgi.CriteriaType)0, source) : (object)Read((global::Corgi.CriteriaType)value, source);
            case 140: return value == null ? Read((global::Corgi.SkillContinuousType)0, source) : (object)Read((global::Corgi.SkillContinuousType)value, source);
            case 141: return value == null ? Read((global::Corgi.SkillType)0, source) : (object)Read((global::Corgi.SkillType)value, source);
            case 142: return value == null ? Read((global::Corgi.SkillSchoolType)0, source) : (object)Read((global::Corgi.SkillSchoolType)value, source);
            case 143: return value == null ? Read((global::Corgi.ContinuousGroupType)0, source) : (object)Read((global::Corgi.ContinuousGroupType)value, source);
            // Reads a whole list of SkillTargetType as one object. The single enum value is read
            // at key 179 instead.
            case 144: return Read((global::Corgi.NestedList<global::Corgi.SkillTargetType>)value, source);
            // NestedList<long> follows the reference path like the other list keys.
            case 145: return Read((global::Corgi.NestedList<long>)value, source);
            case 146: return value == null ? Read((global::Corgi.EffectType)0, source) : (object)Read((global::Corgi.EffectType)value, source);
            case 147: return value == null ? Read((global::Corgi.EffectAnchorType)0, source) : (object)Read((global::Corgi.EffectAnchorType)value, source);
            case 148: return value == null ? Read((global::Corgi.CameraEffectType)0, source) : (object)Read((global::Corgi.CameraEffectType)value, source);
            case 149: return value == null ? Read((global::Corgi.OrbitCurveType)0, source) : (object)Read((global::Corgi.OrbitCurveType)value, source);
            case 150: return value == null ? Read((global::Corgi.SkillFeatureType)0, source) : (object)Read((global::Corgi.SkillFeatureType)value, source);
            case 151: return value == null ? Read((global::Corgi.ActionType)0, source) : (object)Read((global::Corgi.ActionType)value, source);
            case 152: return value == null ? Read((global::Corgi.ActionActivateType)0, source) : (object)Read((global::Corgi.ActionActivateType)value, source);
            case 153: return value == null ? Read((global::Corgi.TargetType)0, source) : (object)Read((global::Corgi.TargetType)value, source);
            case 154: return value == null ? Read((global::Corgi.TargetRelationType)0, source) : (object)Read((global::Corgi.TargetRelationType)value, source);
            case 155: return value == null ? Read((global::Corgi.TargetAliveType)0, source) : (object)Read((global::Corgi.TargetAliveType)value, source);
            case 156: return value == null ? Read((global::Corgi.ActiveEffectType)0, source) : (object)Read((global::Corgi.ActiveEffectType)value, source);
            case 157: return value == null ? Read((global::Corgi.ActiveAmountType)0, source) : (object)Read((global::Corgi.ActiveAmountType)value, source);
            case 158: return value == null ? Read((global::Corgi.ActiveAggroTargetType)0, source) : (object)Read((global::Corgi.ActiveAggroTargetType)value, source);
            case 159: return value == null ? Read((global::Corgi.PassiveEffectType)0, source) : (object)Read((global::Corgi.PassiveEffectType)value, source);
            case 160: return value == null ? Read((global::Corgi.TutorialSceneType)0, source) : (object)Read((global::Corgi.TutorialSceneType)value, source);
            case 161: return value == null ? Read((global::Corgi.TutorialCommandType)0, source) : (object)Read((global::Corgi.TutorialCommandType)value, source);
            case 162: return value == null ? Read((global::Corgi.PhaseSwitchType)0, source) : (object)Read((global::Corgi.PhaseSwitchType)value, source);
            case 163: return value == null ? Read((global::Corgi.PatternType)0, source) : (object)Read((global::Corgi.PatternType)value, source);
            case 164: return value == null ? Read((global::Corgi.PatternConType)0, source) : (object)Read((global::Corgi.PatternConType)value, source);
            case 165: return value == null ? Read((global::Corgi.LoginRewardType)0, source) : (object)Read((global::Corgi.LoginRewardType)value, source);
            case 166: return value == null ? Read((global::Corgi.PackageLimitType)0, source) : (object)Read((global::Corgi.PackageLimitType)value, source);
            case 167: return value == null ? Read((global::Corgi.GuildAchievementCategory)0, source) : (object)Read((global::Corgi.GuildAchievementCategory)value, source);
            case 168: return value == null ? Read((global::Corgi.GuildAchievementType)0, source) : (object)Read((global::Corgi.GuildAchievementType)value, source);
            case 169: return value == null ? Read((global::Corgi.GuildBenefitType)0, source) : (object)Read((global::Corgi.GuildBenefitType)value, source);
            case 170: return value == null ? Read((global::Corgi.GuildMissionType)0, source) : (object)Read((global::Corgi.GuildMissionType)value, source);
            case 171: return value == null ? Read((global::Corgi.GuildPersonalMissionType)0, source) : (object)Read((global::Corgi.GuildPersonalMissionType)value, source);
            case 172: return value == null ? Read((global::Corgi.GuildShopItemType)0, source) : (object)Read((global::Corgi.GuildShopItemType)value, source);
            case 173: return value == null ? Read((global::Corgi.GuildShopCategory)0, source) : (object)Read((global::Corgi.GuildShopCategory)value, source);
            case 174: return value == null ? Read((global::Corgi.GuildShopSellType)0, source) : (object)Read((global::Corgi.GuildShopSellType)value, source);
            case 175: return value == null ? Read((global::Corgi.BlessingProductType)0, source) : (object)Read((global::Corgi.BlessingProductType)value, source);
            case 176: return value == null ? Read((global::Corgi.BlessingType)0, source) : (object)Read((global::Corgi.BlessingType)value, source);
            case 177: return value == null ? Read((global::Corgi.RelicType)0, source) : (object)Read((global::Corgi.RelicType)value, source);
            // The cast names the nested type JSONObject.Type, so the enum overload is chosen
            // rather than the JSONObject one at key 124. Null becomes that enum's 0.
            case 178: return value == null ? Read((global::JSONObject.Type)0, source) : (object)Read((global::JSONObject.Type)value, source);
            // Highest key handled. Any key below 0 or above 179 falls through to default.
            case 179: return value == null ? Read((global::Corgi.SkillTargetType)0, source) : (object)Read((global::Corgi.SkillTargetType)value, source);
            // Unknown keys return null without calling any Read overload, so source is left
            // untouched and the caller gets no object.
            default: return null;
        }
    }

    /// <summary>
    /// Same expression as Deserialize key 125, but callable directly with no key. A null value
    /// reads from CharacterType 0, because unboxing null to an enum would throw
    /// NullReferenceException. The result comes back boxed as object.
    /// </summary>
    internal static object ReadCharacterType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.CharacterType)0, source) : (object)Read((global::Corgi.CharacterType)value, source);
    }

    /// <summary>
    /// Matches key 126. Null starts from CharRoleType 0; otherwise value must unbox to
    /// CharRoleType, or the cast throws InvalidCastException.
    /// </summary>
    internal static object ReadCharRoleType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.CharRoleType)0, source) : (object)Read((global::Corgi.CharRoleType)value, source);
    }

    /// <summary>
    /// Matches key 127. Example: value null calls Read((StatType)0, source), while a boxed StatType
    /// is unboxed and passed unchanged. Either result is returned boxed.
    /// </summary>
    internal static object ReadStatType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.StatType)0, source) : (object)Read((global::Corgi.StatType)value, source);
    }

    /// <summary>
    /// Matches key 128: GuerillaType, with the same null-to-zero starting value before the Read
    /// overload runs.
    /// </summary>
    internal static object ReadGuerillaType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuerillaType)0, source) : (object)Read((global::Corgi.GuerillaType)value, source);
    }

    /// <summary>
    /// Matches key 129. A null value gives DungeonGrade 0 as the input; any other value must unbox
    /// to DungeonGrade.
    /// </summary>
    internal static object ReadDungeonGrade(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.DungeonGrade)0, source) : (object)Read((global::Corgi.DungeonGrade)value, source);
    }

    /// <summary>
    /// Matches key 130: EquipGrade follows the same two-branch pattern, and the (object) cast makes
    /// the conditional's type object.
    /// </summary>
    internal static object ReadEquipGrade(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.EquipGrade)0, source) : (object)Read((global::Corgi.EquipGrade)value, source);
    }

    /// <summary>
    /// Matches key 131. Null reads from EquipType 0; a boxed EquipType passes through to the
    /// EquipType overload.
    /// </summary>
    internal static object ReadEquipType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.EquipType)0, source) : (object)Read((global::Corgi.EquipType)value, source);
    }

    /// <summary>
    /// Matches key 132: EquipSubType, with null replaced by the zero value so the unboxing cast is
    /// never applied to null.
    /// </summary>
    internal static object ReadEquipSubType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.EquipSubType)0, source) : (object)Read((global::Corgi.EquipSubType)value, source);
    }

    /// <summary>
    /// Matches key 133. GuideSceneType is read the same way, with zero standing in for a missing
    /// starting value.
    /// </summary>
    internal static object ReadGuideSceneType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuideSceneType)0, source) : (object)Read((global::Corgi.GuideSceneType)value, source);
    }

    /// <summary>
    /// Matches key 135, not 134: key 134 is NestedList&lt;string&gt;, so the enum helpers skip the
    /// list keys.
    /// </summary>
    internal static object ReadGuideCommandType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuideCommandType)0, source) : (object)Read((global::Corgi.GuideCommandType)value, source);
    }

    /// <summary>
    /// Matches key 136. Null starts from InventoryItemType 0; a non-null value must unbox to
    /// InventoryItemType.
    /// </summary>
    internal static object ReadInventoryItemType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.InventoryItemType)0, source) : (object)Read((global::Corgi.InventoryItemType)value, source);
    }

    /// <summary>
    /// Matches key 138, since key 137 is NestedList&lt;float&gt;. SkillConditionType uses the usual
    /// null-to-zero start.
    /// </summary>
    internal static object ReadSkillConditionType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillConditionType)0, source) : (object)Read((global::Corgi.SkillConditionType)value, source);
    }

    /// <summary>
    /// Matches key 139. A CriteriaType value passes unchanged; null is read from CriteriaType 0.
    /// </summary>
    internal static object ReadCriteriaType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.CriteriaType)0, source) : (object)Read((global::Corgi.CriteriaType)value, source);
    }

    /// <summary>
    /// Matches key 140: SkillContinuousType, with the boxed result of the Read overload returned as
    /// object.
    /// </summary>
    internal static object ReadSkillContinuousType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillContinuousType)0, source) : (object)Read((global::Corgi.SkillContinuousType)value, source);
    }

    /// <summary>
    /// Matches key 141. The SkillType cast picks the SkillType overload of Read; null becomes
    /// SkillType 0 first.
    /// </summary>
    internal static object ReadSkillType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillType)0, source) : (object)Read((global::Corgi.SkillType)value, source);
    }

    /// <summary>
    /// Matches key 142. SkillSchoolType uses the same guard against unboxing null.
    /// </summary>
    internal static object ReadSkillSchoolType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillSchoolType)0, source) : (object)Read((global::Corgi.SkillSchoolType)value, source);
    }

    /// <summary>
    /// Matches key 143. ContinuousGroupType starts from 0 when no existing value is supplied.
    /// </summary>
    internal static object ReadContinuousGroupType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ContinuousGroupType)0, source) : (object)Read((global::Corgi.ContinuousGroupType)value, source);
    }

    /// <summary>
    /// Matches key 146. Keys 144 and 145 are NestedList keys, so EffectType follows them.
    /// </summary>
    internal static object ReadEffectType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.EffectType)0, source) : (object)Read((global::Corgi.EffectType)value, source);
    }

    /// <summary>
    /// Matches key 147. Null reads from EffectAnchorType 0; otherwise the boxed value is unboxed
    /// and passed.
    /// </summary>
    internal static object ReadEffectAnchorType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.EffectAnchorType)0, source) : (object)Read((global::Corgi.EffectAnchorType)value, source);
    }

    /// <summary>
    /// Matches key 148. CameraEffectType follows the same null-to-zero rule and returns the result
    /// boxed.
    /// </summary>
    internal static object ReadCameraEffectType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.CameraEffectType)0, source) : (object)Read((global::Corgi.CameraEffectType)value, source);
    }

    /// <summary>
    /// Matches key 149. OrbitCurveType 0 is the starting value when value is null.
    /// </summary>
    internal static object ReadOrbitCurveType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.OrbitCurveType)0, source) : (object)Read((global::Corgi.OrbitCurveType)value, source);
    }

    /// <summary>
    /// Matches key 150. A value that cannot unbox to SkillFeatureType throws InvalidCastException
    /// before any reading starts.
    /// </summary>
    internal static object ReadSkillFeatureType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillFeatureType)0, source) : (object)Read((global::Corgi.SkillFeatureType)value, source);
    }

    /// <summary>
    /// Matches key 151. ActionType is read through its own overload, starting at 0 for null.
    /// </summary>
    internal static object ReadActionType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ActionType)0, source) : (object)Read((global::Corgi.ActionType)value, source);
    }

    /// <summary>
    /// Matches key 152. ActionActivateType uses the same two-branch null check as every enum helper
    /// here.
    /// </summary>
    internal static object ReadActionActivateType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ActionActivateType)0, source) : (object)Read((global::Corgi.ActionActivateType)value, source);
    }

    /// <summary>
    /// Matches key 153. TargetType starts from 0 for null; a boxed TargetType is passed unchanged.
    /// </summary>
    internal static object ReadTargetType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.TargetType)0, source) : (object)Read((global::Corgi.TargetType)value, source);
    }

    /// <summary>
    /// Matches key 154. TargetRelationType follows the same pattern; the result is boxed as object.
    /// </summary>
    internal static object ReadTargetRelationType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.TargetRelationType)0, source) : (object)Read((global::Corgi.TargetRelationType)value, source);
    }

    /// <summary>
    /// Matches key 155. Null becomes TargetAliveType 0 so the unboxing cast is skipped.
    /// </summary>
    internal static object ReadTargetAliveType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.TargetAliveType)0, source) : (object)Read((global::Corgi.TargetAliveType)value, source);
    }

    /// <summary>
    /// Matches key 156. ActiveEffectType reads from the supplied value, or from 0 when value is
    /// null.
    /// </summary>
    internal static object ReadActiveEffectType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ActiveEffectType)0, source) : (object)Read((global::Corgi.ActiveEffectType)value, source);
    }

    /// <summary>
    /// Matches key 157. ActiveAmountType uses the same guard; a mismatched boxed value throws on
    /// the cast.
    /// </summary>
    internal static object ReadActiveAmountType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ActiveAmountType)0, source) : (object)Read((global::Corgi.ActiveAmountType)value, source);
    }

    /// <summary>
    /// Matches key 158. ActiveAggroTargetType starts from zero when no value exists.
    /// </summary>
    internal static object ReadActiveAggroTargetType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.ActiveAggroTargetType)0, source) : (object)Read((global::Corgi.ActiveAggroTargetType)value, source);
    }

    /// <summary>
    /// Matches key 159. PassiveEffectType is handled identically to the active-effect helpers above
    /// it.
    /// </summary>
    internal static object ReadPassiveEffectType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.PassiveEffectType)0, source) : (object)Read((global::Corgi.PassiveEffectType)value, source);
    }

    /// <summary>
    /// Matches key 160. TutorialSceneType 0 is used when value is null.
    /// </summary>
    internal static object ReadTutorialSceneType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.TutorialSceneType)0, source) : (object)Read((global::Corgi.TutorialSceneType)value, source);
    }

    /// <summary>
    /// Matches key 161. TutorialCommandType is unboxed when present, otherwise it starts from zero.
    /// </summary>
    internal static object ReadTutorialCommandType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.TutorialCommandType)0, source) : (object)Read((global::Corgi.TutorialCommandType)value, source);
    }

    /// <summary>
    /// Matches key 162. PhaseSwitchType follows the null-to-zero rule; the Read overload's result
    /// is returned boxed.
    /// </summary>
    internal static object ReadPhaseSwitchType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.PhaseSwitchType)0, source) : (object)Read((global::Corgi.PhaseSwitchType)value, source);
    }

    /// <summary>
    /// Matches key 163. A boxed PatternType is unboxed and passed; null is read from PatternType 0.
    /// </summary>
    internal static object ReadPatternType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.PatternType)0, source) : (object)Read((global::Corgi.PatternType)value, source);
    }

    /// <summary>
    /// Matches key 164. PatternConType has its own cast and overload, with the same null handling.
    /// </summary>
    internal static object ReadPatternConType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.PatternConType)0, source) : (object)Read((global::Corgi.PatternConType)value, source);
    }

    /// <summary>
    /// Matches key 165. LoginRewardType starts from 0 for null input.
    /// </summary>
    internal static object ReadLoginRewardType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.LoginRewardType)0, source) : (object)Read((global::Corgi.LoginRewardType)value, source);
    }

    /// <summary>
    /// Matches key 166. PackageLimitType is read from the supplied boxed value, or from zero.
    /// </summary>
    internal static object ReadPackageLimitType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.PackageLimitType)0, source) : (object)Read((global::Corgi.PackageLimitType)value, source);
    }

    /// <summary>
    /// Matches key 167. GuildAchievementCategory uses the same two-branch guard against unboxing
    /// null.
    /// </summary>
    internal static object ReadGuildAchievementCategory(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildAchievementCategory)0, source) : (object)Read((global::Corgi.GuildAchievementCategory)value, source);
    }

    /// <summary>
    /// Matches key 168. GuildAchievementType starts from 0 when value is null.
    /// </summary>
    internal static object ReadGuildAchievementType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildAchievementType)0, source) : (object)Read((global::Corgi.GuildAchievementType)value, source);
    }

    /// <summary>
    /// Matches key 169. GuildBenefitType follows the same pattern, and its result comes back as
    /// object.
    /// </summary>
    internal static object ReadGuildBenefitType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildBenefitType)0, source) : (object)Read((global::Corgi.GuildBenefitType)value, source);
    }

    /// <summary>
    /// Matches key 170. Null reads from GuildMissionType 0; otherwise value must unbox to
    /// GuildMissionType.
    /// </summary>
    internal static object ReadGuildMissionType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildMissionType)0, source) : (object)Read((global::Corgi.GuildMissionType)value, source);
    }

    /// <summary>
    /// Matches key 171. GuildPersonalMissionType is kept separate from GuildMissionType, and each
    /// has its own Read overload.
    /// </summary>
    internal static object ReadGuildPersonalMissionType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildPersonalMissionType)0, source) : (object)Read((global::Corgi.GuildPersonalMissionType)value, source);
    }

    /// <summary>
    /// Matches key 172. GuildShopItemType starts from zero for null.
    /// </summary>
    internal static object ReadGuildShopItemType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildShopItemType)0, source) : (object)Read((global::Corgi.GuildShopItemType)value, source);
    }

    /// <summary>
    /// Matches key 173. A boxed GuildShopCategory is passed unchanged; null becomes 0.
    /// </summary>
    internal static object ReadGuildShopCategory(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildShopCategory)0, source) : (object)Read((global::Corgi.GuildShopCategory)value, source);
    }

    /// <summary>
    /// Matches key 174. GuildShopSellType uses the usual null-to-zero rule.
    /// </summary>
    internal static object ReadGuildShopSellType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.GuildShopSellType)0, source) : (object)Read((global::Corgi.GuildShopSellType)value, source);
    }

    /// <summary>
    /// Matches key 175. BlessingProductType is read from the supplied value or from 0.
    /// </summary>
    internal static object ReadBlessingProductType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.BlessingProductType)0, source) : (object)Read((global::Corgi.BlessingProductType)value, source);
    }

    /// <summary>
    /// Matches key 176. BlessingType follows the same pattern as BlessingProductType but uses its
    /// own overload.
    /// </summary>
    internal static object ReadBlessingType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.BlessingType)0, source) : (object)Read((global::Corgi.BlessingType)value, source);
    }

    /// <summary>
    /// Matches key 177. RelicType 0 is the starting value when value is null.
    /// </summary>
    internal static object ReadRelicType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.RelicType)0, source) : (object)Read((global::Corgi.RelicType)value, source);
    }

    /// <summary>
    /// Matches key 178. The enum is JSONObject.Type, nested in JSONObject, so this helper reaches
    /// the nested-type overload, not the JSONObject one at key 124.
    /// </summary>
    internal static object ReadJSONObjectType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::JSONObject.Type)0, source) : (object)Read((global::JSONObject.Type)value, source);
    }

    /// <summary>
    /// Matches key 179, the highest key in Deserialize. SkillTargetType is read alone here, while
    /// key 144 reads a NestedList of SkillTargetType as a whole object.
    /// </summary>
    internal static object ReadSkillTargetType(object value, global::ProtoBuf.ProtoReader source)
    {
        return value == null ? Read((global::Corgi.SkillTargetType)0, source) : (object)Read((global::Corgi.SkillTargetType)value, source);
    }
}

/*
 * Writes an object in protobuf format by sending it to a type-specific Write overload chosen by an
 * integer key. The single Serialize override receives the key, the boxed value and the
 * ProtoWriter. It casts the value to the type tied to that key and hands both to the matching
 * overload, which does the actual field writing. Keys run from 0 to 179 with no gaps, one per
 * type, covering the Corgi.Spec data classes, JSONObject and its nested Type, four NestedList
 * instantiations and other Corgi types. The caller must supply a key that agrees with the value's
 * runtime type, since nothing here checks the type before casting.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

using Corgi.Spec;
using System.IO.Compression;


public sealed partial class CorgiSpecSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Overrides the keyed write of protobuf-net's TypeModel, turning the key back into a call with
	/// a fixed static type. For example, key 31 with a SpecProjectileSkillEffectObjectInfo casts it
	/// and calls Write(SpecProjectileSkillEffectObjectInfo, dest). The method itself returns
	/// nothing and writes nothing directly; all output goes through dest inside the chosen
	/// overload.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		// There is no default branch, so a key outside 0 to 179, such as -1 or 180, matches no
		// case, and the method returns without writing or raising an error. A key inside the range
		// fails at the cast with InvalidCastException when the value has the wrong runtime type.
		// For example, key 0 given a SpecDungeonInfo that is not a SpecAchievementInfo throws
		// before dest is touched.
		switch(key)
		{
		// Each case casts and then calls Write. The cast fixes the argument's static type, and C#
		// picks the overload at compile time from that static type, so the key, not the object's
		// runtime type, decides which writer runs. If an object of a derived type is passed with a
		// base type's key, the base type's overload is used and anything only the derived overload
		// would write is lost.
		case 0:
			Write((Corgi.Spec.SpecAchievementInfo)value, dest);
			break;
		case 1:
			Write((Corgi.Spec.SpecGuildRaidDungeon)value, dest);
			break;
		case 2:
			Write((Corgi.Spec.SpecConfigCharacterEnhance)value, dest);
			break;
		case 3:
			Write((Corgi.Spec.SpecDungeonGroupInfo)value, dest);
			break;
		case 4:
			Write((Corgi.Spec.SpecDungeonInfo)value, dest);
			break;
		case 5:
			Write((Corgi.Spec.SpecSubStoryDungeonInfo)value, dest);
			break;
		case 6:
			Write((Corgi.Spec.SpecEquipEnhanceInfo)value, dest);
			break;
		case 7:
			Write((Corgi.Spec.SpecEquipGradeInfo)value, dest);
			break;
		case 8:
			Write((Corgi.Spec.SpecEquipInfo)value, dest);
			break;
		case 9:
			Write((Corgi.Spec.SpecFeatInfo)value, dest);
			break;
		case 10:
			Write((Corgi.Spec.SpecGuideInfo)value, dest);
			break;
		case 11:
			Write((Corgi.Spec.SpecInitInfo)value, dest);
			break;
		case 12:
			Write((Corgi.Spec.SpecItemInfo)value, dest);
			break;
		case 13:
			Write((Corgi.Spec.SpecLangInfo)value, dest);
			break;
		case 14:
			Write((Corgi.Spec.SpecLangSkillInfo)value, dest);
			break;
		case 15:
			Write((Corgi.Spec.SpecMapInfo)value, dest);
			break;
		case 16:
			Write((Corgi.Spec.SpecMonsterFormationInfo)value, dest);
			break;
		case 17:
			Write((Corgi.Spec.SpecMonsterPresetInfo)value, dest);
			break;
		case 18:
			Write((Corgi.Spec.SpecRaidDungeonInfo)value, dest);
			break;
		case 19:
			Write((Corgi.Spec.SpecSetInfo)value, dest);
			break;
		case 20:
			Write((Corgi.Spec.SpecShopCharacterPriceInfo)value, dest);
			break;
		case 21:
			Write((Corgi.Spec.SpecShopCharacterSellInfo)value, dest);
			break;
		case 22:
			Write((Corgi.Spec.SpecShopGachaItemInfo)value, dest);
			break;
		case 23:
			Write((Corgi.Spec.SpecShopGachaPriceInfo)value, dest);
			break;
		case 24:
			Write((Corgi.Spec.SpecShopProductEtcInfo)value, dest);
			break;
		case 25:
			Write((Corgi.Spec.SpecShopProductGemInfo)value, dest);
			break;
		case 26:
			Write((Corgi.Spec.SpecShopTokenEquipInfo)value, dest);
			break;
		case 27:
			Write((Corgi.Spec.SpecShopTokenTierTextInfo)value, dest);
			break;
		case 28:
			Write((Corgi.Spec.SpecSkillConditionInfo)value, dest);
			break;
		case 29:
			Write((Corgi.Spec.SpecSkillContinuousInfo)value, dest);
			break;
		// Keys 30 through 35 each name a separate type with its own case and overload. An object
		// of one of these types must therefore arrive with its own key to reach its own writer,
		// rather than the writer of another type in this group.
		case 30:
			Write((Corgi.Spec.SpecSkillEffectObjectInfo)value, dest);
			break;
		case 31:
			Write((Corgi.Spec.SpecProjectileSkillEffectObjectInfo)value, dest);
			break;
		case 32:
			Write((Corgi.Spec.SpecAttackedSkillEffectObjectInfo)value, dest);
			break;
		case 33:
			Write((Corgi.Spec.SpecStatusSkillEffectObjectInfo)value, dest);
			break;
		case 34:
			Write((Corgi.Spec.SpecGameSpeedSkillEffectObjectInfo)value, dest);
			break;
		case 35:
			Write((Corgi.Spec.SpecCameraSkillEffectObjectInfo)value, dest);
			break;
		// JSONObject and its nested JSONObject.Type at key 178 are the only cast targets here
		// outside the Corgi namespaces; every other case targets a Corgi or Corgi.Spec type.
		case 36:
			// If a cast target from here on is a value type, the cast unboxes. A null value then
			// throws NullReferenceException, and a boxed value of any other type throws
			// InvalidCastException. For a reference type, null passes through the cast and reaches
			// the overload as null.
			Write((Corgi.Spec.SpecSkillExpInfo)value, dest);
			break;
		case 37:
			Write((Corgi.Spec.SpecSkillFeatureInfo)value, dest);
			break;
		case 38:
			Write((Corgi.Spec.SpecSkillInfo)value, dest);
			break;
		case 39:
			// NestedList is generic, and each closed instantiation is a distinct runtime type with
			// its own key: string here, float at 137, SkillTargetType at 144 and long at 145. A
			// NestedList with any other element type has no case of its own. Sent under one of
			// these keys it fails the cast, and under an unmatched key nothing is written.
			Write((Corgi.Spec.SpecSkillOnActiveInfo)value, dest);
			break;
		case 40:
			Write((Corgi.Spec.SpecSkillOnPassiveInfo)value, dest);
			break;
		case 41:
			Write((Corgi.Spec.SpecSkillScrollInfo)value, dest);
			break;
		case 42:
			Write((Corgi.Spec.SpecStageInfo)value, dest);
			break;
		case 43:
			Write((Corgi.Spec.SpecSubStoryStageInfo)value, dest);
			break;
		case 44:
			Write((Corgi.Spec.SpecTutorialInfo)value, dest);
			break;
		case 45:
			Write((Corgi.Spec.SpecUnitInfo)value, dest);
			break;
		case 46:
			Write((Corgi.Spec.SpecUnitPatternInfo)value, dest);
			break;
		case 47:
			Write((Corgi.Spec.SpecUnitPatternPhaseInfo)value, dest);
			break;
		case 48:
			Write((Corgi.Spec.SpecVipBonusInfo)value, dest);
			break;
		case 49:
			Write((Corgi.Spec.SpecDungeonBGInfo)value, dest);
			break;
		// A switch on int does not depend on the order its cases are listed in, and C# rejects a
		// duplicate case label at compile time. What matters is that each key number maps to the
		// overload for the type that values sent with that key actually have.
		case 50:
			Write((Corgi.Spec.SpecRankingRewardInfo)value, dest);
			break;
		case 51:
			Write((Corgi.Spec.SpecRewardSetInfo)value, dest);
			break;
		case 52:
			Write((Corgi.Spec.SpecShopGoldGachaInfo)value, dest);
			break;
		case 53:
			Write((Corgi.Spec.SpecShopGoldPriceInfo)value, dest);
			break;
		// JSONObject.Type has a key separate from JSONObject at 124, so an object and its nested
		// Type value go through different overloads and must be sent with different keys.
		case 54:
			Write((Corgi.Spec.SpecLoginReward)value, dest);
			break;
		case 55:
			Write((Corgi.Spec.SpecShopTicketSetInfo)value, dest);
			break;
		case 56:
			Write((Corgi.Spec.SpecShopStaminaPotionInfo)value, dest);
			break;
		case 57:
			Write((Corgi.Spec.SpecCharacterSoundInfo)value, dest);
			break;
		case 58:
			Write((Corgi.Spec.SpecChapterTitleInfo)value, dest);
			break;
		case 59:
			Write((Corgi.Spec.SpecDefaultGraphicQuality)value, dest);
			break;
		case 60:
			Write((Corgi.Spec.SpecShopPackageInfo)value, dest);
			break;
		case 61:
			Write((Corgi.Spec.SpecConfigArray)value, dest);
			break;
		case 62:
			Write((Corgi.Spec.SpecAdditionalGrindingInfo)value, dest);
			break;
		case 63:
			Write((Corgi.Spec.SpecAbyssDungeonInfo)value, dest);
			break;
		case 64:
			Write((Corgi.Spec.SpecAbyssBGInfo)value, dest);
			break;
		case 65:
			Write((Corgi.Spec.SpecRankingInfo)value, dest);
			break;
		case 66:
			Write((Corgi.Spec.SpecRankingRewardSetInfo)value, dest);
			break;
		case 67:
			Write((Corgi.Spec.SpecScrollSynthesisInfo)value, dest);
			break;
		case 68:
			Write((Corgi.Spec.SpecJewelInfo)value, dest);
			break;
		case 69:
			Write((Corgi.Spec.SpecTermRankingRewardInfo)value, dest);
			break;
		case 70:
			Write((Corgi.Spec.SpecGuildMark)value, dest);
			break;
		case 71:
			Write((Corgi.Spec.SpecGuildPolicy)value, dest);
			break;
		case 72:
			Write((Corgi.Spec.SpecConfig)value, dest);
			break;
		case 73:
			Write((Corgi.Spec.SpecGuildRaidGroup)value, dest);
			break;
		case 74:
			Write((Corgi.Spec.SpecEquipGachaLevelInfo)value, dest);
			break;
		case 75:
			Write((Corgi.Spec.SpecGuildRaidStageInfo)value, dest);
			break;
		case 76:
			Write((Corgi.Spec.SpecGuildRaidRewardInfo)value, dest);
			break;
		case 77:
			Write((Corgi.Spec.SpecGuildRankingRewardInfo)value, dest);
			break;
		case 78:
			Write((Corgi.Spec.SpecGuildConfig)value, dest);
			break;
		case 79:
			Write((Corgi.Spec.SpecGuildAuthority)value, dest);
			break;
		case 80:
			Write((Corgi.Spec.SpecSubStoryDungeonGroupInfo)value, dest);
			break;
		case 81:
			Write((Corgi.Spec.SpecPresetCharaInfo)value, dest);
			break;
		case 82:
			Write((Corgi.Spec.SpecGuildContribution)value, dest);
			break;
		case 83:
			Write((Corgi.Spec.SpecGuildBenefit)value, dest);
			break;
		case 84:
			Write((Corgi.Spec.SpecGuildMissionInfo)value, dest);
			break;
		case 85:
			Write((Corgi.Spec.SpecGuildMissionStepInfo)value, dest);
			break;
		case 86:
			Write((Corgi.Spec.SpecGuildPersonalMissionInfo)value, dest);
			break;
		case 87:
			Write((Corgi.Spec.SpecGuildPersonalMissionStepInfo)value, dest);
			break;
		case 88:
			Write((Corgi.Spec.SpecGuildShop)value, dest);
			break;
		case 89:
			Write((Corgi.Spec.SpecCharacterLevelInfo)value, dest);
			break;
		case 90:
			Write((Corgi.Spec.SpecBlessingInfo)value, dest);
			break;
		case 91:
			Write((Corgi.Spec.SpecGuildBlessingInfo)value, dest);
			break;
		case 92:
			Write((Corgi.Spec.SpecGuildLanguage)value, dest);
			break;
		case 93:
			Write((Corgi.Spec.SpecVipRewardInfo)value, dest);
			break;
		case 94:
			Write((Corgi.Spec.SpecStatValue)value, dest);
			break;
		case 95:
			Write((Corgi.Spec.SpecGuildAchievementInfo)value, dest);
			break;
		case 96:
			Write((Corgi.Spec.SpecCharacterInfo)value, dest);
			break;
		case 97:
			Write((Corgi.Spec.SpecSkinInfo)value, dest);
			break;
		case 98:
			Write((Corgi.Spec.SpecCharacterModelInfo)value, dest);
			break;
		case 99:
			Write((Corgi.Spec.SpecAtlasInfo)value, dest);
			break;
		case 100:
			Write((Corgi.Spec.SpecAtlasMatchInfo)value, dest);
			break;
		case 101:
			Write((Corgi.Spec.SpecEnchanceStatInfo)value, dest);
			break;
		case 102:
			Write((Corgi.Spec.SpecSmeltInfo)value, dest);
			break;
		case 103:
			Write((Corgi.Spec.SpecSmeltStatInfo)value, dest);
			break;
		case 104:
			Write((Corgi.Spec.SpecSmeltResetInfo)value, dest);
			break;
		case 105:
			Write((Corgi.Spec.SpecRelicInfo)value, dest);
			break;
		case 106:
			Write((Corgi.Spec.SpecExploreInfo)value, dest);
			break;
		case 107:
			Write((Corgi.Spec.SpecLuxuryInfo)value, dest);
			break;
		case 108:
			Write((Corgi.Spec.SpecRelicEnhanceInfo)value, dest);
			break;
		case 109:
			Write((Corgi.Spec.SpecLuxuryAdvanceInfo)value, dest);
			break;
		case 110:
			Write((Corgi.Spec.SpecGuildAchievementStepInfo)value, dest);
			break;
		case 111:
			Write((Corgi.Spec.SpecEquipBonusStatInfo)value, dest);
			break;
		case 112:
			Write((Corgi.Spec.SpecEquipEnhanceInfoS2)value, dest);
			break;
		case 113:
			Write((Corgi.Spec.SpecEquipSubTypeInfo)value, dest);
			break;
		case 114:
			Write((Corgi.Spec.SpecSoulStoneInfo)value, dest);
			break;
		case 115:
			Write((Corgi.Spec.SpecSoulStoneStackCountInfo)value, dest);
			break;
		case 116:
			Write((Corgi.Spec.SpecShopBossRaidInfo)value, dest);
			break;
		case 117:
			Write((Corgi.Spec.SpecGuildEXP)value, dest);
			break;
		case 118:
			Write((Corgi.Spec.SpecAchievementStepInfo)value, dest);
			break;
		case 119:
			Write((Corgi.Spec.SpecModelInfo)value, dest);
			break;
		case 120:
			Write((Corgi.Spec.SpecBroadcastListInfo)value, dest);
			break;
		case 121:
			Write((Corgi.Spec.StaticSpecData)value, dest);
			break;
		case 122:
			Write((Corgi.Spec.SpecSkillEffectParam)value, dest);
			break;
		case 123:
			Write((Corgi.Spec.SpecSkillEnhanceInfo)value, dest);
			break;
		case 124:
			Write((JSONObject)value, dest);
			break;
		case 125:
			Write((Corgi.CharacterType)value, dest);
			break;
		case 126:
			Write((Corgi.CharRoleType)value, dest);
			break;
		case 127:
			Write((Corgi.StatType)value, dest);
			break;
		case 128:
			Write((Corgi.GuerillaType)value, dest);
			break;
		case 129:
			Write((Corgi.DungeonGrade)value, dest);
			break;
		case 130:
			Write((Corgi.EquipGrade)value, dest);
			break;
		case 131:
			Write((Corgi.EquipType)value, dest);
			break;
		case 132:
			Write((Corgi.EquipSubType)value, dest);
			break;
		case 133:
			Write((Corgi.GuideSceneType)value, dest);
			break;
		case 134:
			Write((Corgi.NestedList<string>)value, dest);
			break;
		case 135:
			Write((Corgi.GuideCommandType)value, dest);
			break;
		case 136:
			Write((Corgi.InventoryItemType)value, dest);
			break;
		case 137:
			Write((Corgi.NestedList<float>)value, dest);
			break;
		case 138:
			Write((Corgi.SkillConditionType)value, dest);
			break;
		case 139:
			Write((Corgi.CriteriaType)value, dest);
			break;
		case 140:
			Write((Corgi.SkillContinuousType)value, dest);
			break;
		case 141:
			Write((Corgi.SkillType)value, dest);
			break;
		case 142:
			Write((Corgi.SkillSchoolType)value, dest);
			break;
		case 143:
			Write((Corgi.ContinuousGroupType)value, dest);
			break;
		case 144:
			Write((Corgi.NestedList<Corgi.SkillTargetType>)value, dest);
			break;
		case 145:
			Write((Corgi.NestedList<long>)value, dest);
			break;
		case 146:
			Write((Corgi.EffectType)value, dest);
			break;
		case 147:
			Write((Corgi.EffectAnchorType)value, dest);
			break;
		case 148:
			Write((Corgi.CameraEffectType)value, dest);
			break;
		case 149:
			Write((Corgi.OrbitCurveType)value, dest);
			break;
		case 150:
			Write((Corgi.SkillFeatureType)value, dest);
			break;
		case 151:
			Write((Corgi.ActionType)value, dest);
			break;
		case 152:
			Write((Corgi.ActionActivateType)value, dest);
			break;
		case 153:
			Write((Corgi.TargetType)value, dest);
			break;
		case 154:
			Write((Corgi.TargetRelationType)value, dest);
			break;
		case 155:
			Write((Corgi.TargetAliveType)value, dest);
			break;
		case 156:
			Write((Corgi.ActiveEffectType)value, dest);
			break;
		case 157:
			Write((Corgi.ActiveAmountType)value, dest);
			break;
		case 158:
			Write((Corgi.ActiveAggroTargetType)value, dest);
			break;
		case 159:
			Write((Corgi.PassiveEffectType)value, dest);
			break;
		case 160:
			Write((Corgi.TutorialSceneType)value, dest);
			break;
		case 161:
			Write((Corgi.TutorialCommandType)value, dest);
			break;
		case 162:
			Write((Corgi.PhaseSwitchType)value, dest);
			break;
		case 163:
			Write((Corgi.PatternType)value, dest);
			break;
		case 164:
			Write((Corgi.PatternConType)value, dest);
			break;
		case 165:
			Write((Corgi.LoginRewardType)value, dest);
			break;
		case 166:
			Write((Corgi.PackageLimitType)value, dest);
			break;
		case 167:
			Write((Corgi.GuildAchievementCategory)value, dest);
			break;
		case 168:
			Write((Corgi.GuildAchievementType)value, dest);
			break;
		case 169:
			Write((Corgi.GuildBenefitType)value, dest);
			break;
		case 170:
			Write((Corgi.GuildMissionType)value, dest);
			break;
		case 171:
			Write((Corgi.GuildPersonalMissionType)value, dest);
			break;
		case 172:
			Write((Corgi.GuildShopItemType)value, dest);
			break;
		case 173:
			Write((Corgi.GuildShopCategory)value, dest);
			break;
		case 174:
			Write((Corgi.GuildShopSellType)value, dest);
			break;
		case 175:
			Write((Corgi.BlessingProductType)value, dest);
			break;
		case 176:
			Write((Corgi.BlessingType)value, dest);
			break;
		case 177:
			Write((Corgi.RelicType)value, dest);
			break;
		case 178:
			Write((JSONObject.Type)value, dest);
			break;
		// Key 179 is the highest handled. A value sent with a key beyond it falls through the
		// switch, and nothing is written or raised, so any new key needs its own case here before
		// values sent with it are written.
		case 179:
			Write((Corgi.SkillTargetType)value, dest);
			break;
		}
	}
}

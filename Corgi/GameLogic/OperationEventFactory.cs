/*
 * Maps an OperationEventType to the OperationEvent subclass that reads its filters, builds that
 * subclass and runs Load on the JSON. Several types share one subclass; for example, both dungeon
 * reward types and DUNGEON_EQUIP_EXP_PLUS use DungeonOperationEvent. A failed Load yields null.
 * For most kinds it also trips DebugUtils.Assert, but the three shop gacha kinds return null
 * without asserting. A type that no branch maps asserts and returns null.
 */
namespace Corgi.GameLogic
{
    public static class OperationEventFactory
    {
        /// <summary>
        /// The eventType argument chooses the class. Load separately reads the stored type from the
        /// JSON, and the two are not checked against each other.
        /// </summary>
        public static IOperationEvent Create(OperationEventType eventType, JSONObject json)
        {
            if (eventType == OperationEventType.DungeonRewardExp ||
                eventType == OperationEventType.DungeonRewardGold ||
                eventType == OperationEventType.DUNGEON_EQUIP_EXP_PLUS)
            {
                DungeonOperationEvent instance = new DungeonOperationEvent();
                if (instance.Load(json) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.SkillGrindingReward ||
                    eventType == OperationEventType.CHAR_SKILL_SCHOOL_EXP_PLUS)
            {
                SkillOperationEvent instance = new SkillOperationEvent();
                if (instance.Load(json) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.ShopGemSkill)
            {
                // Unlike most branches, this one does not assert on failure; the caller simply
                // receives null.
                GachaSkillBoostOperationEvent instance = new GachaSkillBoostOperationEvent();
                if (instance.Load(json) == false)
                {
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.EquipEnhanceExpBoost ||
                     eventType == OperationEventType.CHAR_EQUIP_ATTR_EXP_PLUS ||
                     eventType == OperationEventType.EquipEnhanceCost ||
                     eventType == OperationEventType.CHAR_EQUIP_GACHA_GRADE_PLUS ||
                     eventType == OperationEventType.CHAR_EQUIP_GACHA_TYPE_PLUS ||
                     eventType == OperationEventType.CHAR_EQUIP_UPG_END_TIME_MINUS ||
                     eventType == OperationEventType.CHAR_EQUIP_REINF_END_TIME_MINUS)
            {
                // Equipment enhancement exp and cost, attribute exp, gacha grade and type bonuses,
                // and time reductions all share EquipOperationEvent, whose filters are EquipGrade
                // names.
                EquipOperationEvent instance = new EquipOperationEvent();
                if (instance.Load(json) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.ShopGemEquip)
            {
                // Like the skill gacha branch, this one does not assert when Load fails.
                GachaEquipBoostOperationEvent instance = new GachaEquipBoostOperationEvent();
                if (instance.Load(json) == false)
                {
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.RelicEnhanceDiscount)
            {
                RelicOperationEvent instance = new RelicOperationEvent();
                if (instance.Load(json) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.LuxuryEnhanceDiscount)
            {
                LuxuryOperationEvent instance = new LuxuryOperationEvent();
                if (instance.Load(json) == false)
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return instance;
            }
            else if (eventType == OperationEventType.ShopGemRelic)
            {
                // Like the other gacha branches, this one does not assert when Load fails.
                GachaRelicBoostOperationEvent instance = new GachaRelicBoostOperationEvent();
                if (instance.Load(json) == false)
                {
                    return null;
                }
                return instance;
            }
            // Reached only by types that no branch maps. The caller gets null, the same result as
            // a failed load.
            DebugUtils.Assert(false);
            return null;
        }
    }
}

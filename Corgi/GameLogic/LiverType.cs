/*
 * Declares an enum whose members carry only implicit ordinal values, so any stored or compared
 * value depends on declaration order rather than on an assigned number.
 */
namespace Corgi.GameLogic
{
    /// <summary>
    /// Members take implicit values from 0 in order, so inserting one shifts every later value.
    /// </summary>
    public enum LiverType
    {
        a, b, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q, r, s, t, u, v, w, x, y, z,
        aa, ab, ac, ad, ae, af,
        ba, bb, bc, bd, be, bf, bg, bh, bi,
        /// <summary>
        /// Counting from 0, the 26 single letters, the six aa-af members and the nine ba-bi members
        /// take 0 to 40, so Local is 41 and Dungeon is 42.
        /// </summary>
        Local, Dungeon, Difficulty, DungeonUpdatedCode, LastPlayedStageCode, LastPlayedRound,
        PlayerLevel, WorldTreeTop, WorldTreeDifficulty, WorldTreeMaxRound, WorldTreeRound, Stage,
        TotalAttack, Black, Empty, NotTaken, NotTaken2, NotTaken3, Id, Name, SkillMax, NotTaken4,
        NotTaken5, HAS_CHARACTER_COUNT, CHARACTER_CODE, CHARACTER_LEVEL, CHARACTER_POWER,
        DUNGEON_CODE, STAGE_COUNT, SUPPORTER_SEED, MONSTER_GROUP_COUNT, MONSTER_GROUP_CODE,
        MONSTER_COUNT, MONSTER_CODE_COUNT, TURN_STAGE_COUNT, TURN_ACTION_COUNT, PRE_ACTION_SEED,
        MONSTER_ACTION_COUNT, CURRENT_ACTION_SEED, PLAYER_ACTION_COUNT, STAGE_PLAY_COUNT,
        UNIT_PLAY_COUNT, MONSTER_PLAY_COUNT, REMAIN_TURN_COUNT, ACCUMLATION_DAMAGE,
        ACCUMLATION_HEAL, CARRY_OUT_DAMAGE, CARRY_OUT_HIT_DAMAGE, DIE_COUNT, ITEM_SEED,
        JEWEL_COUNT, TOTAL_SKILL_LEVEL, SKILL_GROUP1, SKILL_GROUP2, SKILL_GROUP3,
        MONSTER_DIE_COUNT, UNIT_DIE_COUNT, UNIT_REVIVE_COUNT, SKILL_3_PLAY_COUNT,
        SKILL_4_PLAY_COUNT, SKILL_5_PLAY_COUNT, ATTACK_PLAY_COUNT, HOLD_PLAY_COUNT,
        SKIP_PLAY_COUNT
    }
}

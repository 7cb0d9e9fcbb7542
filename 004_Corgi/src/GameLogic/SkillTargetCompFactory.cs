using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Holds one shared target component per SkillTargetType. Every skill asking for a type gets
    /// the same instance, so a component may keep only what its constructor sets and no per-cast
    /// state.
    /// </summary>
    public static class SkillTargetCompFactory
    {
        public static Dictionary<SkillTargetType, SkillTargetComp> _skillTargetMap =
            new Dictionary<SkillTargetType, SkillTargetComp>();

        /// <summary>
        /// Call once. Dictionary.Add throws ArgumentException on a key already present, so a second
        /// call fails at the first entry and registers nothing more.
        /// </summary>
        public static void Init()
        {
            _skillTargetMap.Add(SkillTargetType.SELF, new SelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.CASTER, new CasterSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.TARGET, new TargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.INPUT_TARGET, new InputTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.ATTACKER, new AttackerSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.LATEST_ATTACKER, new LatestAttackerSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.AGGRO, new AggroSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.AGGRO_OF_TARGET, new AggroOfTargetSkillTargetComp());
            // The number is the zero-based position read from the aggro list: 1 takes the second
            // entry, 3 the fourth.
            _skillTargetMap.Add(SkillTargetType.NEXT_AGGRO, new NextAggroSkillTargetComp(1));
            _skillTargetMap.Add(SkillTargetType.NEXT_AGGRO_TWO, new NextAggroSkillTargetComp(2));
            _skillTargetMap.Add(SkillTargetType.NEXT_AGGRO_THREE, new NextAggroSkillTargetComp(3));
            _skillTargetMap.Add(SkillTargetType.FRIEND_TARGET, new FriendTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FRIEND_ALL, new FriendAllSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FRIEND_ALL_BUT_SELF, new FriendAllButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FRIEND_ALL_BUT_TARGET, new FriendAllButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FRIEND_BUT_SELF, new FriendButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_FRIEND_BUT_SELF, new RandomFriendButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_FRIEND, new RandomFriendSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.ENEMY_TARGET, new EnemyTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.ENEMY_ALL, new EnemyAllSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.ENEMY_ALL_BUT_TARGET, new EnemyAllButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_ENEMY, new RandomEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_TWO_ENEMY, new RandomTwoEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_THREE_ENEMY, new RandomThreeEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_ENEMY_BUT_TARGET, new RandomEnemyButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RANDOM_TWO_ENEMY_BUT_TARGET, new RandomTwoEnemyButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.LOWEST_HP_FRIEND, new LowestHPFriendTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.HIGHEST_HP_FRIEND, new HighestHPFriendTargetSkillTargetComp());
            // false takes only the first qualifying unit in turn order; the _ALL types below pass
            // true to take every qualifying unit.
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_ENEMY, new TurnListNextEnemySkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_FRIEND, new TurnListNextFriendSkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_ENEMY_REVERSE, new TurnListPrevEnemySkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_FRIEND_REVERSE, new TurnListPrevFriendSkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.LOWEST_AGGRO, new LowestAggroSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_ENEMY_ALL, new TurnListNextEnemySkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_FRIEND_ALL, new TurnListNextFriendSkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_ENEMY_ALL_REVERSE, new TurnListPrevEnemySkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.SUIT_BY_TURN_FRIEND_ALL_REVERSE, new TurnListPrevFriendSkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.ENEMY_INDEX_ONE, new EnemyIndexSkillTargetComp(1));
            _skillTargetMap.Add(SkillTargetType.ENEMY_INDEX_TWO, new EnemyIndexSkillTargetComp(2));
            _skillTargetMap.Add(SkillTargetType.ENEMY_INDEX_THREE, new EnemyIndexSkillTargetComp(3));
            _skillTargetMap.Add(SkillTargetType.ENEMY_INDEX_FOUR, new EnemyIndexSkillTargetComp(4));
        }

        /// <summary>
        /// Returns the shared instance, or null for a type with no entry, including every type
        /// before Init has run; callers must check for null.
        /// </summary>
        public static SkillTargetComp Create(SkillTargetType targetType)
        {
            if (_skillTargetMap.ContainsKey(targetType))
            {
                return _skillTargetMap[targetType];
            }
            return null;
        }
    }
}

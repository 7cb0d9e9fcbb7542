/*
 * Keeps one shared target-selection strategy per SkillTargetType in a static map: Init fills it
 * and Create reads it. Init must run before Create, because until then every lookup misses. Create
 * returns the registered instance itself rather than a new object, so every skill with the same
 * target type shares one strategy. The only per-type state is the constructor argument: an aggro
 * rank, a collect-all flag or an enemy index.
 */
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    public static class SkillTargetCompFactory
    {
        /// <summary>
        /// The map lives for the whole process, and its entries are exactly what Create hands out.
        /// </summary>
        public static Dictionary<SkillTargetType, SkillTargetComp> _skillTargetMap =
            new Dictionary<SkillTargetType, SkillTargetComp>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a key that is already present. A second Init
        /// call therefore fails on the first entry, Self, and adds nothing further.
        /// </summary>
        public static void Init()
        {
            _skillTargetMap.Add(SkillTargetType.Self, new SelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.Caster, new CasterSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.Target, new TargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.InputTarget, new InputTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.Attacker, new AttackerSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.LatestAttacker, new LatestAttackerSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.Aggro, new AggroSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.AggroOfTarget, new AggroOfTargetSkillTargetComp());
            // The argument is a zero-based rank in the monster's aggro list: 1 means second place,
            // 2 third and 3 fourth.
            _skillTargetMap.Add(SkillTargetType.AggroSecond, new NextAggroSkillTargetComp(1));
            _skillTargetMap.Add(SkillTargetType.AggroThird, new NextAggroSkillTargetComp(2));
            _skillTargetMap.Add(SkillTargetType.AggroFourth, new NextAggroSkillTargetComp(3));
            _skillTargetMap.Add(SkillTargetType.FriendTarget, new FriendTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FriendAll, new FriendAllSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FriendAllButSelf, new FriendAllButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FriendAllButTarget, new FriendAllButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.FriendButSelf, new FriendButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomFriendButSelf, new RandomFriendButSelfSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomFriend, new RandomFriendSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.EnemyTarget, new EnemyTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.EnemyAll, new EnemyAllSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.EnemyAllButTarget, new EnemyAllButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomEnemy, new RandomEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomTwoEnemy, new RandomTwoEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomThreeEnemy, new RandomThreeEnemySkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomEnemyButTarget, new RandomEnemyButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.RandomTwoEnemyButTarget, new RandomTwoEnemyButTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.LowestHPFriend, new LowestHPFriendTargetSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.HighestHPFriend, new HighestHPFriendTargetSkillTargetComp());
            // With false, the turn-list strategies stop at the first match. The ...All types
            // further down register separate instances with true so they collect every match.
            _skillTargetMap.Add(SkillTargetType.TurnListNextEnemy, new TurnListNextEnemySkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.TurnListNextFriend, new TurnListNextFriendSkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.TurnListPrevEnemy, new TurnListPrevEnemySkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.TurnListPrevFriend, new TurnListPrevFriendSkillTargetComp(false));
            _skillTargetMap.Add(SkillTargetType.LowestAggro, new LowestAggroSkillTargetComp());
            _skillTargetMap.Add(SkillTargetType.TurnListNextEnemyAll, new TurnListNextEnemySkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.TurnListNextFriendAll, new TurnListNextFriendSkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.TurnListPrevEnemyAll, new TurnListPrevEnemySkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.TurnListPrevFriendAll, new TurnListPrevFriendSkillTargetComp(true));
            _skillTargetMap.Add(SkillTargetType.EnemyIndex1, new EnemyIndexSkillTargetComp(1));
            _skillTargetMap.Add(SkillTargetType.EnemyIndex2, new EnemyIndexSkillTargetComp(2));
            _skillTargetMap.Add(SkillTargetType.EnemyIndex3, new EnemyIndexSkillTargetComp(3));
            _skillTargetMap.Add(SkillTargetType.EnemyIndex4, new EnemyIndexSkillTargetComp(4));
        }

        /// <summary>
        /// Returns the shared registered instance, or null when the type is not registered or Init
        /// has not run. Callers must check for null before calling GetTargetsList.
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

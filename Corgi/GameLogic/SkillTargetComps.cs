/*
 * Implements the target strategies that SkillTargetCompFactory registers. Each GetTargetsList
 * reads dungeon state through DungeonManager.Instance and appends to the caller's list without
 * removing existing entries. Friend and enemy sides are decided by comparing UnitType, with
 * characters drawn from CharList and monsters from MonsterList. Every strategy filters its
 * candidates through the base AddTarget, and random picks come from CombatRandom. The result is
 * false on missing input, owner, action, aggro data or turn position, and SelfSkillTargetComp
 * returns false in every case; a true result can come back with nothing added.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SelfSkillTargetComp : SkillTargetComp
    {
        public SelfSkillTargetComp()
        {
        }

        /// <summary>
        /// The target depends on the runtime type of the skill's Actor. A Skill targets its Owner,
        /// a SkillInst targets its own Target, and any other actor adds nothing. The method returns
        /// false on every path, including after a unit was added.
        /// </summary>
        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            if (skillComp.Actor is Skill)
            {
                AddTarget(skillComp, skillComp.Owner, targetList);
            }
            else if (skillComp.Actor is SkillInst)
            {
                SkillInst skillInst = skillComp.Actor as SkillInst;
                AddTarget(skillComp, skillInst.Target, targetList);             
            }
            return false;
        }
    }

    [Serializable]
    public class TargetSkillTargetComp : SkillTargetComp
    {
        public TargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // A null input returns false. A negative TargetIndex returns true with no target
            // added.
            if (input == null)
                return false;
            
            if (input.TargetIndex >= 0)
            {
                IUnit unit = DungeonManager.Instance.GetUnit(input.TargetIndex);
                AddTarget(skillComp, unit, targetList);
            }
            return true;
        }
    }

    [Serializable]
    public class InputTargetSkillTargetComp : SkillTargetComp
    {
        public InputTargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            if (input == null)
                return false;

            if (skillComp == null || skillComp.Owner == null)
                return false;

            // ActionIndex selects one of the owner's actions, and that action's TargetType and
            // TargetRelation decide the targets. A null input, owner or action returns false.
            IAction action = skillComp.Owner.GetAction(input.ActionIndex);
            if (action == null)
                return false;

            // Targeting takes the single unit at TargetIndex, and a negative index adds nothing.
            // TargetType values other than Targeting and All add nothing but still return true.
            if (action.TargetType == TargetType.Targeting)
            {
                if (input.TargetIndex >= 0)
                {
                    IUnit unit = DungeonManager.Instance.GetUnit(input.TargetIndex);
                    AddTarget(skillComp, unit, targetList);
                }
            }
            else if (action.TargetType == TargetType.All)
            {
                // Relation All adds characters first and then monsters, so the result follows
                // CharList order and then MonsterList order.
                if (action.TargetRelation == TargetRelationType.All)
                {
                    foreach (IUnit unit in DungeonManager.Instance.CharList)
                    {
                        AddTarget(skillComp, unit, targetList);
                    }

                    foreach (IUnit unit in DungeonManager.Instance.MonsterList)
                    {
                        AddTarget(skillComp, unit, targetList);
                    }
                }
                else if (action.TargetRelation == TargetRelationType.Friend)
                {
                    // Friend and Enemy depend on the action owner's UnitType. A Character owner
                    // takes friends from CharList; any other owner takes them from MonsterList;
                    // Enemy reverses both.
                    if (action.Owner.UnitType == UnitType.Character)
                    {
                        foreach (IUnit unit in DungeonManager.Instance.CharList)
                        {
                            AddTarget(skillComp, unit, targetList);
                        }
                    }
                    else
                    {
                        foreach (IUnit unit in DungeonManager.Instance.MonsterList)
                        {
                            AddTarget(skillComp, unit, targetList);
                        }
                    }
                }
                else if (action.TargetRelation == TargetRelationType.Enemy)
                {
                    if (action.Owner.UnitType == UnitType.Character)
                    {
                        foreach (IUnit unit in DungeonManager.Instance.MonsterList)
                        {
                            AddTarget(skillComp, unit, targetList);
                        }
                    }
                    else
                    {
                        foreach (IUnit unit in DungeonManager.Instance.CharList)
                        {
                            AddTarget(skillComp, unit, targetList);
                        }
                    }
                }
                else if (action.TargetRelation == TargetRelationType.Self)
                {
                    AddTarget(skillComp, skillComp.Owner, targetList);
                }
            }
            return true;
        }
    }

    [Serializable]
    public class LowestAggroSkillTargetComp : SkillTargetComp
    {
        public LowestAggroSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // Only a monster owner has an aggro list here. A null owner, a non-monster owner or an
            // empty list returns false.
            if (skillComp.Owner == null)
                return false;

            if (skillComp.Owner.UnitType != UnitType.Monster)
                return false;

            Monster monster = skillComp.Owner as Monster;
            List<UnitAggro> aggroList = monster.AggroList;
            if (aggroList.Count <= 0)
                return false;

            // Each pass overwrites target, so it ends as the Unit of the last entry: entries for
            // A, B and C give C. If that last entry's Unit is null the method returns false, even
            // when earlier entries hold units.
            IUnit target = null;
            foreach (var aggro in aggroList)
            {
                target = aggro.Unit;
            }

            if (target == null)
                return false;
            
            AddTarget(skillComp, target, targetList);
            return true;
        }
    }

    [Serializable]
    public class NextAggroSkillTargetComp : SkillTargetComp
    {
        /// <summary>
        /// Zero-based position to read in the aggro list, fixed at construction because the factory
        /// shares this instance.
        /// </summary>
        private int _aggroIndex;

        public NextAggroSkillTargetComp(int aggroIndex)
        {
            _aggroIndex = aggroIndex;
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            if (skillComp.Owner == null)
                return false;

            if (skillComp.Owner.UnitType != UnitType.Monster)
                return false;

            Monster monster = skillComp.Owner as Monster;
            List<UnitAggro> aggroList = null;
            // A non-empty SavedAggroList takes precedence. A null or empty saved list falls back
            // to the live AggroList.
            if (monster.SavedAggroList != null && monster.SavedAggroList.Count > 0)
            {
                aggroList = monster.SavedAggroList;
            }
            else
            {
                aggroList = monster.AggroList;
            }

            if (aggroList.Count <= 0)
                return false;

            IUnit target = null;
            // If the list is too short for the rank, the last entry is used instead. With
            // _aggroIndex 2 and two entries, 2 < 3, so entry 1 is taken. With five entries, the
            // loop below takes entry 2.
            if (aggroList.Count < _aggroIndex + 1)
            {
                UnitAggro aggro = aggroList[aggroList.Count - 1];
                target = aggro.Unit;
            }
            else
            {
                // The loop always reaches i == _aggroIndex, because the branch above guarantees
                // Count is at least _aggroIndex + 1.
                for (int i = 0; i < aggroList.Count; i++)
                {
                    if (i == _aggroIndex)
                    {
                        UnitAggro aggro = aggroList[i];
                        target = aggro.Unit;
                        break;
                    }
                }
            }

            if (target == null)
                return false;

            AddTarget(skillComp, target, targetList);
            return true;
        }
    }

    [Serializable]
	public class FriendTargetSkillTargetComp : SkillTargetComp
	{
        public FriendTargetSkillTargetComp()
        {        
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // The unit at TargetIndex is added only if the owner's IsFriend accepts it. A null
            // input or a non-friend adds nothing, and the method still returns true.
            if (input != null)
            {
                IUnit target = DungeonManager.Instance.GetUnit(input.TargetIndex);
                if (skillComp.Owner.IsFriend(target))
                {
                    AddTarget(skillComp, target, targetList);
                }
            }
            return true;
        }
    }

    [Serializable]
    public class FriendButSelfSkillTargetComp : SkillTargetComp
    {
        public FriendButSelfSkillTargetComp()
	    {
	    }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {           
            // Walks the owner's own side and skips the entry whose UnitIndex matches the owner's.
            // The owner is therefore left out by index, not by reference.
            if (skillComp.Owner.UnitType == UnitType.Character)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.UnitIndex == skillComp.Owner.UnitIndex)
                        continue;

                    AddTarget(skillComp, character, targetList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.UnitIndex == skillComp.Owner.UnitIndex)
                        continue;

                    AddTarget(skillComp, monster, targetList);
                }
            }
            return true;
        }
	}
    
    [Serializable]
	public class RandomFriendButSelfSkillTargetComp : SkillTargetComp
	{
        public RandomFriendButSelfSkillTargetComp()
        {              
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // Candidates collect in a scratch list through AddTarget, so only units that pass the
            // alive filter can be drawn. The drawn unit then goes straight into targetList without
            // a second filter.
            List<IUnit> tmpList = new List<IUnit>();
            if (skillComp.Owner.UnitType == UnitType.Character)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.UnitIndex == skillComp.Owner.UnitIndex)
                        continue;

                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.UnitIndex == skillComp.Owner.UnitIndex)
                        continue;

                    AddTarget(skillComp, monster, tmpList);
                }
            }

            // At most one unit is added, drawn by an index from CombatRandom for the range 0 to
            // Count. With no candidates nothing is added, and the method still returns true.
            if (tmpList.Count > 0)
            {
                int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                targetList.Add(tmpList[randIndex]);
            }

            return true;
        }
	}

    [Serializable]
	public class RandomFriendSkillTargetComp : SkillTargetComp
	{
        public RandomFriendSkillTargetComp()
        {            
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // Works like the previous strategy except that the owner itself is a candidate. Input
            // is not read.
            List<IUnit> tmpList = new List<IUnit>();
            if (skillComp.Owner.UnitType == UnitType.Character)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    AddTarget(skillComp, monster, tmpList);
                }
            }

            if (tmpList.Count > 0)
            {
                int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                targetList.Add(tmpList[randIndex]);
            }
            return true;
        }
	}

    [Serializable]
    public class RandomEnemyButTargetSkillTargetComp : SkillTargetComp
    {
        public RandomEnemyButTargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            List<IUnit> tmpList = new List<IUnit>();
            // The enemy side is opposite to the owner: a Monster owner draws from CharList and any
            // other owner from MonsterList. The unit whose UnitIndex equals input.TargetIndex is
            // excluded. Input is read without a null check, so it must not be null.
            if (skillComp.Owner.UnitType == UnitType.Monster)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.UnitIndex == input.TargetIndex)
                        continue;

                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.UnitIndex == input.TargetIndex)
                        continue;

                    AddTarget(skillComp, monster, tmpList);
                }
            }

            if (tmpList.Count > 0)
            {
                int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                targetList.Add(tmpList[randIndex]);
            }

            return true;
        }
    }

    [Serializable]
    public class RandomEnemySkillTargetComp : SkillTargetComp
    {
        public RandomEnemySkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            List<IUnit> tmpList = new List<IUnit>();
            // Draws one enemy with no exclusion. Input is never read here, so it may be null.
            if (skillComp.Owner.UnitType == UnitType.Monster)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    AddTarget(skillComp, monster, tmpList);
                }
            }

            if (tmpList.Count > 0)
            {
                int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                targetList.Add(tmpList[randIndex]);
            }
            return true;
        }
    }

    [Serializable]
    public class RandomTwoEnemyButTargetSkillTargetComp : SkillTargetComp
    {
        public RandomTwoEnemyButTargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            List<IUnit> tmpList = new List<IUnit>();
            if (skillComp.Owner.UnitType == UnitType.Monster)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.UnitIndex == input.TargetIndex)
                        continue;

                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.UnitIndex == input.TargetIndex)
                        continue;

                    AddTarget(skillComp, monster, tmpList);
                }
            }

            // Each drawn unit is removed from tmpList, so the same unit cannot be picked twice.
            // With one candidate the second pass breaks and targetList gains one unit; with none
            // it gains nothing.
            for (int i = 0; i < 2; i++)
            {
                if (tmpList.Count <= 0)
                    break;

                int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                targetList.Add(tmpList[randIndex]);
                tmpList.RemoveAt(randIndex);
            }
            return true;
        }
    }

    [Serializable]
    public class RandomTwoEnemySkillTargetComp : SkillTargetComp
    {
        public RandomTwoEnemySkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            List<IUnit> tmpList = new List<IUnit>();
            if (skillComp.Owner.UnitType == UnitType.Monster)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    AddTarget(skillComp, monster, tmpList);
                }
            }

            // Up to two distinct units are drawn, each removed from tmpList after it is picked. A
            // pass that finds no candidates left does nothing.
            for (int i = 0; i < 2; i++)
            {
                if (tmpList.Count > 0)
                {
                    int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                    targetList.Add(tmpList[randIndex]);
                    tmpList.RemoveAt(randIndex);
                }
            }
            return true;
        }
    }

    [Serializable]
    public class RandomThreeEnemySkillTargetComp : SkillTargetComp
    {
        public RandomThreeEnemySkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            List<IUnit> tmpList = new List<IUnit>();
            if (skillComp.Owner.UnitType == UnitType.Monster)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    AddTarget(skillComp, character, tmpList);
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    AddTarget(skillComp, monster, tmpList);
                }
            }

            // Uses the same scheme with three passes. With two candidates both are added and the
            // third pass does nothing.
            for (int i = 0; i < 3; i++)
            {
                if (tmpList.Count > 0)
                {
                    int randIndex = DungeonManager.Instance.CombatRandom.Range(0, tmpList.Count);
                    targetList.Add(tmpList[randIndex]);
                    tmpList.RemoveAt(randIndex);
                }
            }
            return true;
        }
    }

    [Serializable]
    public class LowestHPFriendTargetSkillTargetComp : SkillTargetComp
    {
        public LowestHPFriendTargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            IUnit tmpTarget = null;
            // The side follows the owner's UnitType, and only units passing IsAlive are compared.
            // The winner still goes through AddTarget, so with TargetAliveType Dead it is dropped
            // and the method still returns true.
            if (skillComp.Owner.UnitType == UnitType.Character)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.IsAlive())
                    {
                        if (tmpTarget == null)
                        {
                            tmpTarget = character;
                        }
                        else
                        {
                            // The float casts keep ratios fractional. For example, 30/100 gives
                            // 0.3 and 20/50 gives 0.4, so under the strict < the first unit stays;
                            // equal ratios also keep the earlier unit. A zero MaxHP gives infinity
                            // or NaN rather than an exception.
                            float ratioA = ((float) tmpTarget.CurHP / (float) tmpTarget.MaxHP);
                            float ratioB = ((float) character.CurHP / (float) character.MaxHP);

                            if (ratioB < ratioA)
                            {
                                tmpTarget = character;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.IsAlive())
                    {
                        if (tmpTarget == null)
                        {
                            tmpTarget = monster;
                        }
                        else
                        {
                            float ratioA = ((float) tmpTarget.CurHP / (float) tmpTarget.MaxHP);
                            float ratioB = ((float) monster.CurHP / (float) monster.MaxHP);

                            if (ratioB < ratioA)
                            {
                                tmpTarget = monster;
                            }
                        }
                    }
                }
            }
            // Returns false only when no unit on the owner's side is alive.
            if(tmpTarget != null)
            {
                AddTarget(skillComp, tmpTarget, targetList);
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    [Serializable]
    public class HighestHPFriendTargetSkillTargetComp : SkillTargetComp
    {
        public HighestHPFriendTargetSkillTargetComp()
        {
        }

        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            IUnit tmpTarget = null;
            // The side comes from the unit at input.TargetIndex, not from the owner, so a monster
            // target makes the pick among monsters. Input must not be null, and a null unit from
            // GetUnit returns false.
            IUnit inputTarget = DungeonManager.Instance.GetUnit(input.TargetIndex);
            if (inputTarget == null)
            {
                return false;
            }
            
            if (inputTarget.UnitType == UnitType.Character)
            {
                foreach (Character character in DungeonManager.Instance.CharList)
                {
                    if (character.IsAlive())
                    {
                        if (tmpTarget == null)
                        {
                            tmpTarget = character;
                        }
                        else
                        {
                            float ratioA = ((float)tmpTarget.CurHP / (float)tmpTarget.MaxHP);
                            float ratioB = ((float)character.CurHP / (float)character.MaxHP);

                            // The strict > keeps the earlier unit on ties. For example, 80/100
                            // (0.8) replaces a held 50/100 (0.5).
                            if (ratioB > ratioA)
                            {
                                tmpTarget = character;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Monster monster in DungeonManager.Instance.MonsterList)
                {
                    if (monster.IsAlive())
                    {
                        if (tmpTarget == null)
                        {
                            tmpTarget = monster;
                        }
                        else
                        {
                            float ratioA = ((float)tmpTarget.CurHP / (float)tmpTarget.MaxHP);
                            float ratioB = ((float)monster.CurHP / (float)monster.MaxHP);

                            if (ratioB > ratioA)
                            {
                                tmpTarget = monster;
                            }
                        }
                    }
                }
            }
            if (tmpTarget != null)
            {
                AddTarget(skillComp, tmpTarget, targetList);
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    [Serializable]
    public class TurnListNextEnemySkillTargetComp : SkillTargetComp
    {
        /// <summary>
        /// When false, the scan stops after the first qualifying unit. When true, it collects every
        /// qualifying unit after the owner.
        /// </summary>
        private bool _isTargetAll;
        
        public TurnListNextEnemySkillTargetComp(bool isTargetAll)
        {
            _isTargetAll = isTargetAll;
        }
        
        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            // Finds the owner's first position in TurnList by UnitIndex and scans only later
            // positions. An owner that is not in the list adds nothing and returns true; an owner
            // in last place returns false.
            for (int i = 0; i < DungeonManager.Instance.TurnList.Count; i++)
            {
                IUnit unit = DungeonManager.Instance.TurnList[i];
                if (unit.UnitIndex == skillComp.Owner.UnitIndex)
                {
                    int nextUnitIndex = i + 1;
                    if (nextUnitIndex >= DungeonManager.Instance.TurnList.Count)
                        return false;  // 마지막까지 체크함. 
                    for (int j = nextUnitIndex; j < DungeonManager.Instance.TurnList.Count; j++)
                    {
                        IUnit u = DungeonManager.Instance.TurnList[j];
                        // The opposite side is any unit whose UnitType differs from the owner's.
                        if (u.UnitType == skillComp.Owner.UnitType)
                            continue;

                        // Example with CurTurn 3 and TurnList [owner, ally, M1 at turn 3, M2 at
                        // turn 4]. The ally is skipped by side, M1 is added, and M2 is skipped by
                        // turn even when _isTargetAll is true.
                        if (u.CurTurn > DungeonManager.Instance.CurTurn)
                            continue; // 다음 턴임. 이 turn에 바로 공격받지는 않음 
                        
                        AddTarget(skillComp, u, targetList);
                        if (!_isTargetAll)
                        {
                            break;
                        }
                    }
                    // The outer break ends the search after the owner's first position, so later
                    // entries with the same UnitIndex are never scanned.
                    break;
                }
            }
            return true;
        }
    }

    [Serializable]
    public class TurnListNextFriendSkillTargetComp : SkillTargetComp
    {
        private bool _isTargetAll;

        public TurnListNextFriendSkillTargetComp(bool isTargetAll)
        {
            _isTargetAll = isTargetAll;
        }
        
        public override bool GetTargetsList(ISkillComp skillComp, ActionInput input, List<IUnit> targetList)
        {
            for (int i = 0; i < DungeonManager.Instance.TurnList.Count; i++)
            {
                IUnit unit = DungeonManager.Instance.TurnList[i];
                if (unit.UnitIndex == skillComp.Owner.UnitIndex)
                {
                    int nextUnitIndex = i + 1;
                    if (nextUnitIndex >= DungeonManager.Instance.TurnList.Count)
                        return false;  // 마지막까지 체크함. 
                    for (int j = nextUnitIndex; j < DungeonManager.Instance.TurnList.Count; j++)
                    {
                        IUnit u = DungeonManager.Instance.TurnList[j];
                        // Mirrors the enemy version but keeps units of the owner's UnitType. The
                        // owner is not added again, because the scan starts after its own
                        // position.
                        if (u.UnitType != skillComp.Owner.UnitType)
                            continue;

                        if (u.CurTurn > DungeonManager.Instance.CurTurn)
                            continue; // 다음 턴임. 이 turn에 바로 공격받지는 않음 
                        
                        AddTarget(skillComp, u, targetList);
                        if (!_isTargetAll)
                        {
                            break;
                        }
                    }
                    break;
                }
            }
            // Returns true even when every later unit was filtered out.
            return true;
        }
    }
}

/*
 * Gives a target the aggro held by a monster's current target, scaled by AmountPercent and offset
 * by AmountAbsolute. When the caster is a monster, only its own aggro list is read, and the result
 * of its own SetAggro is returned. Otherwise every monster in the dungeon that has a current
 * target copies that target's scaled aggro onto the given target, and the method returns true.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AggroCurTargetSkillComp : ActiveSkillComp
    {
        public AggroCurTargetSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        //
        // target에게 내 현재 target의 어그로를 복사한다.
        //
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            if (_caster.UnitType == UnitType.Monster)
            {
                float aggroValue = 0.0f;
                var curTarget = _caster.AggroTarget;
                if (curTarget == null)
                {
                    return false;
                }

                // This is a linear search by UnitIndex. If the current target has no entry, the
                // base stays 0 and the result is AmountAbsolute alone.
                foreach (var aggro in _caster.AggroList)
                {
                    if (aggro.Unit != null && aggro.Unit.UnitIndex == curTarget.UnitIndex)
                    {
                        aggroValue = aggro.Aggro;
                        break;
                    }
                }

                // Example: aggro 200, AmountPercent 50 and AmountAbsolute 10 give 200 * 50 / 100 +
                // 10 = 110. The int cast at SetAggro truncates any fraction.
                aggroValue = aggroValue * AmountPercent / 100.0f + AmountAbsolute;

                if (aggroValue == -1.0f)
                {
                    DebugUtils.Assert(false);
                    return false;
                }
                return _caster.SetAggro(target, (int)aggroValue, logNode);
            }
            else
            {
                // Monsters with no current target are skipped. The break after SetAggro ends the
                // scan of a monster's list at its first entry that matches the current target.
                foreach (var monster in DungeonManager.Instance.MonsterList)
                {
                    var curTarget = monster.AggroTarget;
                    if (curTarget == null)
                    {
                        continue;
                    }

                    float aggroValue = 0.0f;
                    foreach (var aggro in monster.AggroList)
                    {
                        if (aggro.Unit != null && aggro.Unit.UnitIndex == curTarget.UnitIndex)
                        {
                            aggroValue = aggro.Aggro;
                            aggroValue = aggroValue * AmountPercent / 100.0f + AmountAbsolute;
                            if (aggroValue == -1.0f)
                            {
                                continue;
                            }

                            monster.SetAggro(target, (int)aggroValue, logNode);
                            break;
                        }
                    }
                }
            }

            return true;
        }
    }

}

/*
 * Ends the mez-breaking debuffs on a target. Each matching debuff is marked Dead during a backward
 * walk of DebuffList, and the target's OnUpdateContinuous then runs once to act on the new states.
 * Buffs are left untouched, and the call always reports success.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{   
    // 현재 걸린 모든 넉백에서 기절으로 해제
    [Serializable]
    public class DispelMezSkillComp : ActiveSkillComp
    {
        public DispelMezSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            long code = AmountAbsolute;

            var compList = new List<PassiveSkillComp>();
            for (int i = target.DebuffList.Count - 1; i >= 0; i--)
            {
                var inst = target.DebuffList[i];
                // Every debuff carrying a BreakMez passive comp is finished, whatever its code.
                if (inst.GetPassiveComp(PassiveEffectType.BreakMez, compList))
                {
                    inst.State = SkillInstState.Dead;
                }
            }

            target.OnUpdateContinuous(logNode);

            return true;
        }
    }

}

/*
 * Changes the cooldown of each of the target's skills whose base skill code equals the spec's
 * baseAbsolute, and reports success even when no skill matches.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ResetCooldownSkillComp : ActiveSkillComp
    {
        public ResetCooldownSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // Here baseAbsolute holds a base skill code. Each matching skill's cooldown is changed
            // by -99.
            foreach (Skill skill in target.Skills)
            {
                // Null entries in the target's skill list are skipped instead of ending the loop.
                if(skill == null)
                    continue;
                else if (skill.BaseSkillCode == _spec.baseAbsolute)
                    skill.ChangeCoolTime(-99);
            }
            return true;
        }
    }
}

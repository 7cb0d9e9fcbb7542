/*
 * Restarts the SkillInst that produced an incoming active output by calling its InitState.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ResetContinuousSkillComp : ActiveSkillComp
    {
        public ResetContinuousSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}

        public override bool DoApply(IUnit target, ActionInput actionInput, ISkillOutput output, CombatLogNode logNode)
        {
            SkillOutputActive outputActive = output as SkillOutputActive;

            if (outputActive == null)
                return false;

            SkillInst skillInst = outputActive.SkillActor as SkillInst;

            if (skillInst == null)
                return false;

            skillInst.InitState();

            // Returns false even after a reset, so the result does not tell success from failure.
            return false;
        }
    }
}

/*
 * Interrupts a target's cast and wraps the interrupt in this comp's pre and post feature passes.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
	public class InterruptSkillComp : ActiveSkillComp
	{
        public InterruptSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}
        //---------------------------------------------------------------------
        public override bool InitState()
        {
            return base.InitState();
        }
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // Returns false when there is no target or the target is not casting, so no feature
            // runs on a miss.
            if (target == null)
                return false;

            if (target.IsCasting == false)
                return false;

            // Built directly with Owner as the output's caster, without the InitObject call that
            // CreateSkillOutput makes.
            SkillOutputActive output = new SkillOutputActive(Owner, Actor, this, target);
            
            // Pre features run first so they can change the output that InterruptCasting receives.
            ApplyPreFeature(target, output, logNode);

            target.InterruptCasting(output, logNode);

            ApplyPostFeature(target, output, logNode);
            return true;
        }
    }
}

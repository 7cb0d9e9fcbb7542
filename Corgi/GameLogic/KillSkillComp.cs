/*
 * Declares an active skill component that only passes owner, caster and actor to the base
 * constructor; its apply override changes no state in any unit.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
	public class KillSkillComp : ActiveSkillComp
	{
        public KillSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // Always reports failure and leaves the target unchanged.
            return false;
        }
    }
}

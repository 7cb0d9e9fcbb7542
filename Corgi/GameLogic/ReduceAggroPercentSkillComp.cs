/*
 * Scales the target's aggro by a percent from the spec and credits the change to the unit chosen
 * by GetAggroTarget.
 */
using System;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
	public class ReduceAggroPercentSkillComp : ActiveSkillComp
	{
        public ReduceAggroPercentSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            float changeRate = 1.0f;

            // AmountPercent is an offset from 100 percent: -30 gives a rate of 0.7 and 50 gives
            // 1.5.
            changeRate = 1.0f + AmountPercent / 100.0f;

            return target.ChangeAggro(GetAggroTarget(actionInput), changeRate, logNode);
        }
	}
}

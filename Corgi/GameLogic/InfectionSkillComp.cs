/*
 * Spreads continuous debuffs from a target to other units. For each qualifying debuff, it finds
 * new targets with a unit-owner search and applies a clone of the debuff to each. InitState must
 * run before DoApply because it creates the target comp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
	public class InfectionSkillComp : ActiveSkillComp
	{
        SkillTargetComp _targetComp;

        public InfectionSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {}
        //---------------------------------------------------------------------
        public override bool InitState()
        {
            base.InitState();

            // Created again on every InitState.
            _targetComp = SkillTargetCompFactory.Create(SkillTargetType.UnitOwnerSearch);

            return true;
        }
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            foreach (SkillInst debuff in target.DebuffList)
            {
                // A Buff-school comp spreads debuffs of any school. Any other school spreads only
                // debuffs whose school matches this comp's.
                if (SchoolType != SkillSchoolType.Buff && debuff.SkillComp.SchoolType != SchoolType)
                    continue;

                // Only ContinuousSkillComp debuffs are spread, since ApplyContinuous is called on
                // them.
                ContinuousSkillComp continuousComp = debuff.SkillComp as ContinuousSkillComp;
                if (continuousComp == null)
                    continue;

                List<IUnit> targetList = new List<IUnit>();
                // Targets are searched relative to the debuff's own comp, not this one.
                _targetComp.GetTargetsList(debuff.SkillComp, actionInput, targetList);

                foreach (IUnit t in targetList)
                {
                    // Each found unit gets its own clone, built for that unit.
                    SkillInst newComp = debuff.Clone(t);
                    continuousComp.ApplyContinuous(newComp, t, actionInput, logNode);
                }
            }

            return true;
        }
    }
}

/*
 * Adds nothing to the base passive component: construction and loading pass straight through, and
 * the load result is the base result.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DisableTargetPassiveComp : PassiveSkillComp
    {
        public DisableTargetPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            return true;
        }
    }
}

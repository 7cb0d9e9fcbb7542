/*
 * Adds aggro to the target from a flat amount plus attack and spell power weighted by apFactor and
 * spFactor, scaled by the spec's aggroRate.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AggroSkillComp : ActiveSkillComp
    {
        public AggroSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            float aggroValue = -1.0f;
            // Example: AmountAbsolute 10, AttackPower 100, apFactor 0.5, no spell part and
            // aggroRate 2 give (10 + 50) * 2 = 120, truncated to int at the call.
            aggroValue = AmountAbsolute + Actor.AttackPower * apFactor + Actor.SpellPower * spFactor;
            aggroValue *= _spec.aggroRate;
            if (aggroValue == -1.0f)
            {
                DebugUtils.Assert(false);
                return false;
            }

            return target.UpdateAggro(GetAggroTarget(actionInput), (int)aggroValue, null, logNode);
        }
    }
}

/*
 * Heals the caster, not the passed target, by a fixed tenth of max HP when the caster is alive and
 * below full. It changes HP directly instead of going through ApplyHeal. EffectList is null, so
 * this component supplies no effects.
 */
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealOnEnterStageSkillComp : HealSkillComp
    {
        /// <summary>
        /// Fraction of MaxHP restored, fixed in code rather than read from the spec.
        /// </summary>
        float stageHealHP = 0.1f;

        public HealOnEnterStageSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override List<Corgi.Spec.SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                return null;
            }
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            if (!Caster.IsAlive())
            {
                return false;
            }

            // 힐
            if (Caster.CurHP < Caster.MaxHP)
            {
                // Example: MaxHP 1234 heals (int)123.4 = 123. No enhancement, aggro or heal events
                // apply, and only a HealHP log node records the amount against an output built for
                // the target.
                int amount = (int)(Caster.MaxHP * stageHealHP);
                Caster.ChangeHP(amount);
                SkillOutputActive output = CreateSkillOutput(target);
                output.Amount = amount;
                HealSkillCompLogNode healNode = new HealSkillCompLogNode(DungeonLogType.HealHP, output);
                logNode.AddResult(healNode);
            }

            return true;
        }

    }
}

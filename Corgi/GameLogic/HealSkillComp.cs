/*
 * Base heal component. The amount comes from AmountAbsolute plus weighted attack and spell power,
 * times the activation and stack counts. The protected DoApply adds the caster-side steps: pre
 * features, variation, MaxHPHealChange enhancement and critical. ApplyHeal then does the target
 * side: incoming enhancements, post features, HP change, aggro spread to every monster and heal
 * events. Subclasses enter at either stage.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealSkillComp : ActiveSkillComp
    {
        public HealSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) {}

        // 초기화의 마지막 상태를 변경해 줍니다.
        public override bool InitState()
        {
            return base.InitState();
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);

            output.Amount = AmountAbsolute + AttackPower * apFactor + SpellPower * spFactor;
            // Unlike the damage component, _activeCount multiplies here with no positive check, so
            // a count of 0 heals nothing.
            output.Amount *= _activeCount;
            output.Amount *= StackCount;

            return DoApply(output, actionInput, logNode);
        }

        protected bool DoApply(SkillOutputActive output, ActionInput actionInput, CombatLogNode logNode)
        {
            float amount = 0;

            HealSkillCompLogNode healNode = new HealSkillCompLogNode(DungeonLogType.HealHP, output);
            // Pre features get the heal node before it is attached to the parent.
            ApplyPreFeature(output.Target, output, healNode);

            GetVariation(output);

            amount = output.Amount;
            amount = Caster.ApplyEnhance(EnhanceType.MaxHPHealChange, output);
            output.Amount = amount;
            Caster.ApplyCritical(output, output.ForceCritical);

            logNode.AddResult(healNode);
            return ApplyHeal(output, actionInput, healNode);
        }

        protected bool ApplyHeal(SkillOutputActive output, ActionInput actionInput, HealSkillCompLogNode healNode)
        {
            IUnit target = output.Target;
            // Healing a dead target asserts and returns false. A living target always returns
            // true.
            if (!target.IsAlive())
            {
                DebugUtils.Assert(false);
                return false;
            }

            float amount = output.Amount;
            // IncomingHeal always applies, and InputMaxHPHealChange applies only when
            // IgnoreEnhance is clear.
            amount = target.ApplyEnhance(EnhanceType.IncomingHeal, output);
            if (!output.IgnoreEnhance)
            {
                amount = target.ApplyEnhance(EnhanceType.InputMaxHPHealChange, output);
            }

            output.Amount = amount;

            ApplyPostFeature(target, output, healNode);

            var amoutValue = (int)output.Amount;

            // Accumulated heal uses the requested amount. Amount is then replaced by ChangeHP's
            // return value, which drives the aggro below.
            if (output.Caster != null)
                output.Caster.AddAccHeal(amoutValue);

            output.Amount = target.ChangeHP(amoutValue);

            // The default aggro share is 25 percent, and a healAggroRate config of 0 or more
            // overrides it as a percentage. Example: config 50 and a heal of 400 with spec
            // aggroRate 1 give 200.
            float aggroAmount = 0.25f;
            int aggroRate = CorgiStaticData.Instance.GetConfig("healAggroRate");
            if(aggroRate >= 0)
            {
                aggroAmount = aggroRate / 100f;
            }
            
            int aggro = (int)(output.Amount * aggroAmount * _spec.aggroRate);

            // Every monster in the dungeon gets the same aggro amount.
            foreach (var monster in DungeonManager.Instance.MonsterList)
            {
                // 출력에 비율에 따라 어그로치 갱신
                monster.UpdateAggro(GetAggroTarget(actionInput), aggro, output, healNode);
            }

            if (!output.IgnoreEvent)
            {
                target.OnEvent(CombatEventType.OnHealed, new EventParamSkillOutput(output), healNode);
                if (target.CurHP == target.MaxHP)
                {
                    target.OnEvent(CombatEventType.OnHealedMaxHP, new EventParamSkillOutput(output), healNode);
                }
                // OnHealedSelf compares the component's caster with the target, not the output's
                // caster.
                if (_caster.UnitIndex == target.UnitIndex)
                {
                    target.OnEvent(CombatEventType.OnHealedSelf, new EventParamSkillOutput(output), healNode);
                }
            }
            healNode.OnUpdate();
            return true;
        }
    }

}

/*
 * Dispels up to AmountAbsolute dispellable instances from the target's buff or debuff list, chosen
 * by the effect type. It walks from the last entry backwards and marks each IsDispel instance
 * Dead. Each one raises OnDispel, gets its own log node and adds 1 to output.Amount. It stops once
 * the budget reaches zero. A summary node sharing the same output is attached before any instance
 * is dispelled.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DispelSkillComp : ActiveSkillComp
    {
        public DispelSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor) { }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            long amountDispel = AmountAbsolute;

            SkillOutputActive output = CreateSkillOutput(target);
            // Amount starts at 0 and counts the dispelled instances.
            output.Amount = 0;

            // change amount logNode
            DispelSkillCompLogNode dispelNode = new DispelSkillCompLogNode(DungeonLogType.Dispel, output, null);
            logNode.AddResult(dispelNode);

            // Any effect type other than DispelBuff takes the else branch, so a Passive result
            // from GetContinuousType dispels debuffs.
            if (GetContinuousType() == SkillContinuousType.Buff)
            {
                for (int i = target.BuffList.Count - 1; i >= 0; i--)
                {
                    SkillInst inst = target.BuffList[i];
                    // Example: with budget 2 and entries A, B, C and D where B is not dispellable,
                    // the walk dispels D then C and stops, so A stays.
                    if(inst.IsDispel)
                    {
                        inst.State = SkillInstState.Dead;
                        amountDispel--;
                        output.Amount += 1;
                        DispelSkillCompLogNode dispelContNode = new DispelSkillCompLogNode(DungeonLogType.Dispel, output, inst);
                        logNode.AddResult(dispelContNode);

                        inst.OnEvent(CombatEventType.OnDispel, EventParamNone.Instance, dispelContNode);
                    }

                    // 해제할 량만큼 해제 뿐만 해제 하였는지 체크 로직
                    if (amountDispel <= 0)
                    {
                        // With a budget of 0 or less, the loop ends after the first entry, which
                        // is still dispelled if it is dispellable.
                        break;
                    }
                }
            }
            else
            {
                for (int i = target.DebuffList.Count - 1; i >= 0; i--)
                {
                    SkillInst inst = target.DebuffList[i];
                    if (inst.IsDispel)
                    {
                        inst.State = SkillInstState.Dead;
                        amountDispel--;
                        DispelSkillCompLogNode dispelContNode = new DispelSkillCompLogNode(DungeonLogType.Dispel, output, inst);
                        logNode.AddResult(dispelContNode);
                        inst.OnEvent(CombatEventType.OnDispel, EventParamNone.Instance, dispelContNode);
                        output.Amount += 1;
                    }

                    // 해제할 량만큼 해제 뿐만 해제 하였는지 체크 로직
                    if (amountDispel <= 0)
                    {
                        break;
                    }
                }
            }

            // Runs even when nothing was dispelled.
            target.OnUpdateContinuous(logNode);

            return true;
        }

        public SkillContinuousType GetContinuousType()
        {
            // Passive stands for neither dispel type.
            if(ActiveType == ActiveEffectType.DispelBuff)
            {
                return SkillContinuousType.Buff;
            }
            else if(ActiveType == ActiveEffectType.DispelDebuff)
            {
                return SkillContinuousType.Debuff;
            }
            return SkillContinuousType.Passive;
        }
    }
}

/*
 * Deals bonus damage scaled by whichever is higher, attack power or spell power. It borrows the
 * amount type from the first damage skill on the caster's attack, then passes the output to the
 * inherited output-based DoApply.
 */
using System;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
	public class OptionDamageSkillComp : DamageSkillComp
	{
        bool _isBitter;

        public OptionDamageSkillComp(IUnit owner, IUnit caster, ISkillActor actor, bool isBitter) : base(owner, caster, actor)
        {
            _isBitter = isBitter;
        }
        //---------------------------------------------------------------------
        public override bool InitState()
        {
            return base.InitState();
        }
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            SkillOutputActive output = CreateSkillOutput(target);
            // The damage output is marked to ignore events.
            output.IgnoreEvent = true;

            // 캐스터의 공격스킬 참조
            DamageSkillComp activeSkillComp = null;
            
            // Only the first DamageSkillComp in the attack's list is used. If there is none, the
            // output keeps its default amount type.
            for (int i = 0; i < Caster.Attack.SkillCompList.Count; i++)
            {
                if (Caster.Attack.SkillCompList[i] is DamageSkillComp)
                {
                    activeSkillComp = (DamageSkillComp)Caster.Attack.SkillCompList[i];
                    output.AmountType = activeSkillComp.AmountType;
                    break;
                }
            }

            // 데미지 계산
            if (AttackPower > SpellPower)
            {
                // For example, AmountAbsolute 50 with AttackPower 300 and apFactor 1.2, against
                // SpellPower 200, gives 50 + 360 = 410.
                output.Amount = AmountAbsolute + AttackPower * apFactor;
            }
            else
            {
                // Ties between attack and spell power go to spell power.
                output.Amount = AmountAbsolute + SpellPower * spFactor;
            }

            return DoApply(output, actionInput, logNode);
        }
    }
}

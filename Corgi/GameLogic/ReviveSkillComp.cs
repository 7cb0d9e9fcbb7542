/*
 * Revives a dead or not-yet-created target at a spec percentage of its max HP, then fires OnRevive
 * and logs the revive.
 */
using System;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
	public class ReviveSkillComp : ActiveSkillComp
	{
        public ReviveSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
            // 대상은 사망했거나 미생성 타겟을 대상으로 한다.
            _targetAliveType = TargetAliveType.DieAndNoCreate;
        }
        //---------------------------------------------------------------------
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // A target that is alive or available is refused with false.
            if (target.IsAlive() || target.IsAvailable())
            {
                return false;
            }

            // 소생시 pg 의 hp 비율을 곱한 hp 로 회복한다
            int requireHP = (int)(target.MaxHP * (AmountPercent / 100.0f));

            // For example, MaxHP 1000 at 30 percent resets HP to 300; the int cast truncates any
            // fraction.
            target.ResetHP(requireHP);

            // The revive event fires only after HP has been reset.
            target.OnEvent(CombatEventType.OnRevive, new EventParamUnit(target), logNode);

            ReviveSkillCompLogNode reviveLogNode = new ReviveSkillCompLogNode(DungeonLogType.Revive, target, this);
            logNode.AddResult(reviveLogNode);

            return true;
        }
    }
}

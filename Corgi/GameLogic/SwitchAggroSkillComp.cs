/*
 * Gives the target the aggro value held by the owner's first aggro entry and makes it the owner's
 * aggro target, then logs the switch and refreshes aggro.
 */
using System;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SwitchAggroSkillComp : ActiveSkillComp
    {
        public SwitchAggroSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
        }
        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // An empty aggro list returns true without logging.
            if (Owner.AggroList.Count <= 0)
                return true;

            UnitAggro OriginAggro = Owner.AggroList[0];

            for(int j = 0; j < Owner.AggroList.Count; j++)
            {
                UnitAggro value = Owner.AggroList[j];
                // If the target has no entry, nothing changes, but the switch is still logged and
                // true is returned.
                if(value.Unit.UnitIndex == target.UnitIndex)
                {
                    value.Aggro = OriginAggro.Aggro;
                    // The entry is written back by index, which matters if UnitAggro is a value
                    // type.
                    Owner.AggroList[j] = value;
                    Owner.AggroTarget = target;
                    break;
                }
            }

            SkillOutputActive output = new SkillOutputActive(Owner, Actor, this, target);
            
            ActiveSkillCompLogNode activeCompLogNode = new ActiveSkillCompLogNode(DungeonLogType.SwitchAggro, output);
            logNode.AddResult(activeCompLogNode);
            
            // OnSwitchAggro fires only when the target was not already the first entry.
            if(OriginAggro.Unit.UnitIndex != target.UnitIndex)
                Owner.OnEvent(CombatEventType.OnSwitchAggro, EventParamNone.Instance, activeCompLogNode);

            Owner.OnUpdateAggro(logNode);
            return true;
        }
    }
}

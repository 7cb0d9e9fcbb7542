/*
 * Resets every entry in a monster target's aggro list, then refreshes its aggro once.
 */
using System;
using UnityEngine;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ResetAggroListSkillComp : ActiveSkillComp
    {
        public ResetAggroListSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor){}

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            Monster monster = target as Monster;

            // Targets that are not monsters are rejected with false.
            if (monster == null)
                return false;

            for (int i = 0; i < monster.AggroList.Count; i++)
            {
                UnitAggro elm = monster.AggroList[i];
                monster.ResetAggro(elm.Unit, logNode);
            }

            // Called once after the loop instead of once per entry.
            monster.OnUpdateAggro(logNode);

            return true;
        }
    }
}

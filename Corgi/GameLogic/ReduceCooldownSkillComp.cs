/*
 * Changes the cooldown of every skill on a target except the skill at the root of this comp's
 * actor chain. Each target is handled at most once between OnAction events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic
{
    // hierche 등 촉발 1회제한 스킬에 쓰기 위해 초기화 이벤트 추가
    [Serializable]
    public class ReduceCooldownSkillComp : ActiveSkillComp
    {
        bool _isRun = false;
        List<IUnit> _targetList = new List<IUnit>();

        public ReduceCooldownSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
            if (actor != null)
            {
                actor.GetEventManager().Register(CombatEventType.OnAction, OnReset);
            }
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            int amount = (int)(-1 * AmountAbsolute);
            if (_isRun)
            {
                if (_targetList.Contains(target))
                {
                    return false;
                }
            }
            foreach (Skill skill in target.Skills)
            {
                if(skill == null)
                    continue;
                Skill actionSkill = null;
                // Walks this comp's SkillInst actor chain to its root. A null link stops the walk
                // and leaves the root null.
                ISkillActor sa = _actor;
                while (sa is SkillInst)
                {
                    SkillInst si = sa as SkillInst;
                    sa = si.SkillActor;
                    if(sa == null)
                        break;
                }
                actionSkill = sa as Skill;
                // When the root is not a Skill, no cooldown changes, but the target is still
                // recorded and true is returned. For example, an amount of 2 on a target with
                // skills A and B, where A is the root, changes only B, by -2.
                if (actionSkill != null && skill != actionSkill)
                    skill.ChangeCoolTime(amount);
            }
            _isRun = true;
            _targetList.Add(target);
            return true;
        }

        bool OnReset(IEventParam eventParam, CombatLogNode logNode)
        {
            _isRun = false;
            _targetList.Clear();
            return false;
        }
    }
}

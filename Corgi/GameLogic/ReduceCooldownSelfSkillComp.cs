/*
 * Changes the cooldown of one skill, the one behind the triggering action, by the negated absolute
 * amount. Each target is handled at most once until an OnSkill event clears the record. The method
 * first finds the root Skill behind this comp's actor chain and searches the caster's skills. If
 * nothing matches, it finds the root behind the input's skill actor and searches the target's
 * skills instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic
{
    // hierche 등 촉발 횟수 지정된 스킬에 쓰기 위해 초기화 이벤트 추가
    [Serializable]
    public class ReduceCooldownSelfSkillComp : ActiveSkillComp
    {
        bool _isRun = false;
        List<IUnit> _targetList = new List<IUnit>();

        public ReduceCooldownSelfSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
            if (actor != null)
            {
                actor.GetEventManager().Register(CombatEventType.OnSkill, OnSkill);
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
            Skill actionSkill = null;
            ISkillActor sa = Actor;
            // Unwraps nested SkillInst actors until it reaches one that is not a SkillInst.
            // Processing continues only if that root is a Skill.
            while (sa is SkillInst)
            {
                SkillInst si = sa as SkillInst;
                if(si == null)
                    break;
                sa = si.SkillActor;
            }
            actionSkill = sa as Skill;
            if (actionSkill == null)
                return false;

            bool isResult = false;
            // This loop goes over the caster's skills, but both match tests use target. The first
            // test matches the input's action index when target is the acting unit. The second
            // matches the root skill's action index when target owns that skill. The first match
            // ends the search.
            foreach (Skill skill in _caster.Skills)
            {
                if (skill == null)
                    continue;
                if (target.UnitIndex == actionInput.Actor.UnitIndex && skill.ActionIndex == actionInput.ActionIndex)
                {
                    skill.ChangeCoolTime(amount);
                    isResult = true;
                    break;
                }
                else if (target.UnitIndex == actionSkill.Owner.UnitIndex && skill.ActionIndex == actionSkill.ActionIndex)
                {
                    skill.ChangeCoolTime(amount);
                    isResult = true;
                    break;
                }
            }
            // A match in the first pass records the target and returns without running the second
            // pass.
            if (isResult)
            {
                _isRun = true;
                _targetList.Add(target);
                return isResult;
            }

            actionSkill = null;
            // In the fallback pass, the root comes from the input's skill actor, and the same two
            // tests run over the target's own skills.
            sa = actionInput.SkillActor;
            if (sa == null)
                return false;
            while (sa is SkillInst)
            {
                SkillInst si = sa as SkillInst;
                if(si == null)
                    break;
                sa = si.SkillActor;
            }
            actionSkill = sa as Skill;
            if (actionSkill == null)
                return false;
            foreach (Skill skill in target.Skills)
            {
                if (skill == null)
                    continue;
                if (target.UnitIndex == actionInput.Actor.UnitIndex && skill.ActionIndex == actionInput.ActionIndex)
                {
                    skill.ChangeCoolTime(amount);
                    isResult = true;
                    break;
                }
                else if (target.UnitIndex == actionSkill.Owner.UnitIndex && skill.ActionIndex == actionSkill.ActionIndex)
                {
                    skill.ChangeCoolTime(amount);
                    isResult = true;
                    break;
                }
            }
            if (isResult)
            {
                _isRun = true;
                _targetList.Add(target);
            }
            // Returns false when neither pass matched. The target is then not recorded, so a later
            // call can still apply.
            return isResult;
        }

        bool OnSkill(IEventParam eventParam, CombatLogNode logNode)
        {
            _isRun = false;
            _targetList.Clear();
            return false;
        }
    }
}

/*
 * Changes the cooldown of every matching skill on a target by the negated absolute amount. Each
 * target is handled at most once between OnAction events, which clear the record of handled
 * targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.GameLogic
{
    // hierche 등 촉발 1회제한 스킬에 쓰기 위해 초기화 이벤트 추가
    [Serializable]
    public class ReduceCooldownAllSkillComp : ActiveSkillComp
    {
        /// <summary>
        /// Set by the first apply and cleared by OnReset. Together with _targetList it blocks
        /// repeat applications to the same target.
        /// </summary>
        bool _isRun = false;
        List<IUnit> _targetList = new List<IUnit>();

        public ReduceCooldownAllSkillComp(IUnit owner, IUnit caster, ISkillActor actor) : base(owner, caster, actor)
        {
            if (actor != null)
            {
                actor.GetEventManager().Register(CombatEventType.OnAction, OnReset);
            }
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            if (_actor != null)
            {
                _actor.GetEventManager().Register(CombatEventType.OnAction, OnReset);
            }
        }

        public override bool DoApply(IUnit target, ActionInput actionInput, CombatLogNode logNode)
        {
            // The amount is negated, so a spec amount of 3 passes -3 to ChangeCoolTime after the
            // int cast.
            long amount = -1 * AmountAbsolute;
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
                // A skill type or school of None acts as a wildcard; otherwise the skill must
                // match exactly.
                if (SkillType != SkillType.None && SkillType != skill.SkillType)
                    continue;
                if (SchoolType != SkillSchoolType.None && SchoolType != skill.SchoolType)
                    continue;

                skill.ChangeCoolTime((int)amount);
            }
            _isRun = true;
            _targetList.Add(target);
            return true;
        }

        bool OnReset(IEventParam eventParam, CombatLogNode logNode)
        {
            _isRun = false;
            _targetList.Clear();
            // The handler always returns false after clearing.
            return false;
        }
    }
}

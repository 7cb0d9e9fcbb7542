/*
 * While active, lets the owner use the ultimate skills of the unit targeted by the action that
 * applied it, then gives the owner its own skills back. On enter, the target is looked up from the
 * parent action's input and the owner's current skills are saved. A copy of that list then has
 * each slot matching one of the target's ultimates replaced by a new skill built for the owner. On
 * exit the saved list is switched back in, and _isExit limits that restore to once per enter.
 */
using System;
using Corgi.Spec;
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    [Serializable]
    public class CloneActionPassiveComp : PassiveSkillComp
    {
        /// <summary>
        /// True after a restore; each OnEnter resets it to false.
        /// </summary>
        private bool _isExit = false;
        private IUnit _target;
        /// <summary>
        /// The owner's skill list as it was on enter, kept for the restore.
        /// </summary>
        private List<Skill> _savedSklils = new List<Skill>();

        public CloneActionPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, OnEnter);
            _eventManager.Register(CombatEventType.OnExit, OnExit);
            _eventManager.Register(CombatEventType.OnExit, OnExit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;
            return true;
        }

        public override bool InitState()
        {
            if (!base.InitState())
                return false;
            return true;
        }

        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            // The enter event's log node must sit under an ActionLogNode with an input and a
            // resolvable target; otherwise nothing is cloned.
            ActionLogNode actionLogNode = logNode.Parent as ActionLogNode;
            if (actionLogNode == null)
                return false;
            ActionInput input = actionLogNode.ActionInput;
            if (input == null)
                return false;
            IUnit target = DungeonManager.Instance.GetUnit(input.TargetIndex);
            if (target == null)
                return false;

            _target = target;
            _isExit = false;
            // Rebuilds the list if it is null before saving skills into it.
            if( null == _savedSklils)
            {
                _savedSklils = new List<Skill>();
            }

            _savedSklils.Clear();
            _savedSklils.AddRange(_owner.Skills);

            List<Skill> applyingSkills = new List<Skill>();
            applyingSkills.AddRange(_savedSklils);
            foreach (Skill skill in _target.Skills)
            {
                // Only ultimates that come from a skill book are cloned.
                if (skill.ActionType != ActionType.Ultimate)
                    continue;
                if (skill.SkillBook == null)
                    continue;
                Skill newSkill = null;
                newSkill = SkillFactory.Create(skill.Code, _owner, skill.SkillBook, skill.Relic);
                if (newSkill != null)
                {
                    newSkill.ActionIndex = skill.ActionIndex;
                    // The clone takes the target skill's ActionIndex, which must be a valid index
                    // into the owner's skill list or the indexer throws. For example, a target
                    // ultimate in slot 3 replaces the owner's slot 3.
                    applyingSkills[skill.ActionIndex] = newSkill;
                }
            }

            _owner.SwitchSkills(applyingSkills);

            return false;
        }

        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            // Both leave events call OnExit. Since _isExit is set back to false only in OnEnter,
            // only the first call after each enter restores the skills.
            if (_isExit)
                return false;

            _isExit = true;

            _owner.SwitchSkills(_savedSklils);

            _savedSklils.Clear();
            
            return false;
        }
    }
}

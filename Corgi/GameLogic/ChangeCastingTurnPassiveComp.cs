/*
 * Changes the casting turn of matching skills by a flat amount and a percent, both multiplied by
 * the stack count. Load reads the school filter from param0 and an optional skill code from
 * param2. GetCastingTurnValue applies both filters before adding to the caller's totals.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ChangeCastingTurnPassiveComp : PassiveSkillComp
    {
        private SkillSchoolType _schoolType;
        private long _skillCode;

        public ChangeCastingTurnPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnter, OnEnter);
            _eventManager.Register(CombatEventType.OnExit, OnExit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param0);
            _skillCode = (long)_spec.param2;

            return true;
        }

        /// <summary>
        /// Registered for enter, but it changes no state and returns false; OnExit below does the
        /// same.
        /// </summary>
        private bool OnEnter(IEventParam eventParam, CombatLogNode logNode)
        {
            return false;
        }

        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            return false;
        }

        public override bool GetCastingTurnValue(Skill skill, ref float absValue, ref float percentValue)
        {
            // All matches every school; a mismatch returns true with nothing added.
            if (_schoolType != SkillSchoolType.All && _schoolType != skill.SchoolType)
                return true;

            // A code of zero or less applies to every skill.
            if (_skillCode > 0 && skill.Code != _skillCode)
                return true;

            absValue += BaseAbsolute * StackCount;

            // BasePercent is added as given, not divided by 100, so 5 with 2 stacks adds 10.
            percentValue += BasePercent * StackCount;

            return true;
        }
    }
}

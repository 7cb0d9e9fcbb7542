/*
 * Holds the spec for granting extra uses of one skill component and answers two questions for
 * callers: how many extra uses apply to a given component, and whether a next target can be found.
 * Load reads the effect type, target mode, component code and per-activation count from param0
 * through param3.
 */
using System;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AdditionalSkillCompPassiveComp : PassiveSkillComp
    {
        private ActiveEffectType _additionalType = ActiveEffectType.None;
        private AdditionalSkillTargetType _additionalTargetType = AdditionalSkillTargetType.Self;
        private long _code = 0;
        private int _count = 0;

        public AdditionalSkillCompPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        public long SkillCompCode
        {
            get { return _code; }
        }

        public int Count
        {
            get { return _count; }
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _additionalType = (ActiveEffectType)CorgiSpecHelper.ParseEnum(typeof(ActiveEffectType), _spec.param0);
            _additionalTargetType = (AdditionalSkillTargetType)CorgiSpecHelper.ParseEnum(typeof(AdditionalSkillTargetType), _spec.param1);
            _code = (long)_spec.param2;
            _count = (int)_spec.param3;

            return true;
        }

        /// <summary>
        /// Returns 0 for any component whose Code differs; otherwise it multiplies the spec count,
        /// the activation check and the stack count, so a count of 2 with one activation and 3
        /// stacks gives 6.
        /// </summary>
        public int CheckActiveCount(ISkillComp skillComp, CombatLogNode logNode)
        {
            if (SkillCompCode != skillComp.Code)
                return 0;

            int checkCount = CheckActive(null, null, logNode);
            return _count * checkCount * StackCount;
        }

        public bool GetNextTarget(ActionInput input)
        {
            // Self always succeeds. ActionTarget succeeds when the instance target is not a
            // Monster, and otherwise defers to that monster's aggro targeting. Any other mode
            // falls through and returns false.
            switch(_additionalTargetType)
            {
                case AdditionalSkillTargetType.Self:
                    {
                        return true;
                    }
                case AdditionalSkillTargetType.ActionTarget:
                    {
                        Monster monster = SkillInst.Target as Monster;
                        if (monster == null)
                            return true;
                        return monster.GetNextAggroTarget(input);
                    }
            }
            return false;
        }
    }
}

/*
 * Activation condition that passes when the skill behind an output matches a configured skill type
 * and school, either of which may be All. For an active output it finds the Skill on the output's
 * actor, or, when that actor is a SkillInst, on the instance's own actor; for an action output it
 * casts the action to Skill. A match returns 1 and anything else returns 0.
 */
using System;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillSchoolTypeSkillConditionComp : SkillConditionComp
    {
        /// <summary>
        /// _skillType comes from param0 and _schoolType from param3.
        /// </summary>
        private SkillType _skillType;
        private SkillSchoolType _schoolType;

        public SkillSchoolTypeSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            _skillType = (SkillType)CorgiSpecHelper.ParseEnum(typeof(SkillType), _spec.param0);
            _schoolType = (SkillSchoolType)CorgiSpecHelper.ParseEnum(typeof(SkillSchoolType), _spec.param3);
            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            var tempTarget = GetUnit(owner, target, output);

            if (output is SkillOutputActive)
            {
                SkillOutputActive activeSkill = (output as SkillOutputActive);
                if (activeSkill == null)
                    return 0;

                var actor = activeSkill.SkillActor;
                if (actor == null)
                    return 0;

                // Only one level of indirection is followed: a SkillInst with no actor, or with an
                // actor that is not a Skill, yields 0.
                if (actor is Skill)
                {
                    Skill skill = (actor as Skill);
                    return CheckActive(owner, skill, logNode);
                }
                else if (actor is SkillInst)
                {
                    SkillInst inst = (actor as SkillInst);
                    if (inst.SkillActor != null)
                    {
                        if (inst.SkillActor is Skill)
                        {
                            Skill skill = (inst.SkillActor as Skill);
                            return CheckActive(owner, skill, logNode);
                        }
                    }
                }
                return 0;
            }
            else if (output is SkillOutputAction)
            {
                SkillOutputAction skillAction = (output as SkillOutputAction);
                if (skillAction == null)
                    return 0;

                // If the action is not a Skill, the cast yields null and the overload below
                // returns 0.
                var skill = skillAction.GetAction() as Skill;
                return CheckActive(owner, skill, logNode);
            }

            // Any other output type fails the condition.
            return 0;
        }

        public override int CheckActive(IUnit owner, Skill skill, CombatLogNode logNode)
        {
            if (skill == null)
                return 0;

            // Both filters must pass; with _skillType All only the school is compared, and with
            // both All every non-null skill passes.
            if (_skillType == SkillType.All || _skillType == skill.SkillType)
            {
                if (_schoolType == SkillSchoolType.All ||
                    _schoolType == skill.SchoolType)
                    return 1;
            }

            return 0;
        }
    }
}

/*
 * Defines a skill condition that tests a resolved unit's aggro state. Depending on the type parsed
 * from the spec, it passes either when the state is Red or when it is not Red.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AggroSkillConditionComp : SkillConditionComp
    {
        SkillConditionAggroType _aggroType;

        public AggroSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            bool isResult = base.Load(code);

            if (isResult == false)
                return false;

            // param0 selects the mode: NotAggro inverts the Red test, and any other value requires
            // Red.
            _aggroType = (SkillConditionAggroType)CorgiSpecHelper.ParseEnum(typeof(SkillConditionAggroType), _spec.param0);

            return true;
        }


        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);

            // When no unit can be resolved, the condition passes.
            if (unit == null)
                return 1;

            if (_aggroType == SkillConditionAggroType.NotAggro)
            {
                // Only Character units are tested. Any other unit type, or a Character-typed unit
                // that is not a Character instance, fails with 0.
                if (unit.UnitType == UnitType.Character)
                {
                    Character chr = unit as Character;
                    if (chr == null)
                        return 0;

                    AggroState aggroState = chr.GetAggroState();

                    if (aggroState != AggroState.Red)
                        return 1;
                }
            }
            else
            {
                if (unit.UnitType == UnitType.Character)
                {
                    Character chr = unit as Character;
                    if (chr == null)
                        return 0;

                    AggroState aggroState = chr.GetAggroState();

                    if (aggroState == AggroState.Red)
                        return 1;
                }
            }

            return 0;
        }
    }
}

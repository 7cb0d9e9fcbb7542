/*
 * Defines a skill condition that passes when the unit resolved by GetUnit is the caster of the
 * triggering output, compared by UnitIndex.
 */
using System;


namespace Corgi.GameLogic
{
    [Serializable]
    public class AttackerSkillConditionComp : SkillConditionComp
    {
        public AttackerSkillConditionComp(IUnit caster) : base(caster)
        {
        }

        public override bool Load(long code)
        {
            bool isResult = base.Load(code);

            if (isResult == false)
                return false;

            return true;
        }

        public override int CheckActive(IUnit owner, IUnit target, ISkillOutput output, CombatLogNode logNode)
        {
            IUnit unit = GetUnit(owner, target, output);

            // A missing unit, output or output caster fails the check instead of passing.
            if (unit == null)
                return 0;

            if (output == null)
                return 0;

            IUnit attacker = output.Caster;
            
            if (attacker == null)
                return 0;

            if (attacker.UnitIndex == unit.UnitIndex)
                return 1;

            return 0;
        }
    }
}

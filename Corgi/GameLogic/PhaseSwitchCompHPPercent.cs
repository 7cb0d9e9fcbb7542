/*
 * Switches once the unit's HP percentage is at or below Param.
 */
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    /// <summary>
    /// HP% 이하일 때 전환.
    /// </summary>
    [System.Serializable]
    public class PhaseSwitchCompHPPercent : PhaseSwitchComp
    {
        public PhaseSwitchCompHPPercent(MonsterPattern monsterPattern, PhaseSwitchType switchType, int param) : base(monsterPattern, switchType, param)
        {
        }

        public override bool CheckSwitch(IUnit unit)
        {
            // For example, 30 HP of 120 gives 25, which switches at a Param of 30 but not at a
            // Param of 20.
            float HpPercent = (float) unit.CurHP / (float) unit.MaxHP * 100;
            if (HpPercent <= Param)
            {
                return true;
            }
            return false;
        }
    }
}

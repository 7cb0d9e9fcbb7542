/*
 * Maps a switch type to its PhaseSwitchComp subclass. OnServer, and any type without a mapping,
 * returns null, so callers must handle a missing comp.
 */
namespace Corgi.GameLogic
{
    /// <summary>
    /// 조건에 따른 Comp 생성기.
    /// </summary>
    public static class PhaseSwitchCompFactory
    {
        public static PhaseSwitchComp Create(MonsterPattern parent, PhaseSwitchType switchType, int param)
        {
            if (switchType == PhaseSwitchType.OnServer)
                return null;
            else if (switchType == PhaseSwitchType.HPPercent)
                return new PhaseSwitchCompHPPercent(parent, switchType, param);
            else if (switchType == PhaseSwitchType.LinkedDead)
                return new PhaseSwitchCompLinkedDead(parent, switchType, param);
            else
                return null;
        }
    }
}

namespace Corgi.GameLogic
{
    /// <summary>
    /// Action slots of a character: Skip 0, Attack 1, the three skill slots from 2, Hold 5, and
    /// the relic, which lives outside the skill list.
    /// </summary>
    public enum UnitSkillIndex
    {
        Attack = 1,
        Action1to3_Count = 3,
        RelicSkill = 6,
    }
}

/// <summary>
/// Weekly rank kinds numbered from 100, with None also at 100 rather than zero, so
/// default(WeeklyRankType) matches no named member.
/// </summary>
public enum WeeklyRankType
{
    None = 100,
    Guerilla = 101,
    Raid = 102,
    Helper = 103,
    Gold = 104,
}

namespace Corgi.UI
{
    /// <summary>
    /// Which ranking a ranking row or the ranking list dialog shows.
    /// </summary>
    public enum RankType
    {
        None,
        Dungeon,
        DungeonGroup,
        Weekly,
        Abyss,
    }
}

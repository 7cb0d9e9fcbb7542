namespace Corgi.UI
{
    /// <summary>
    /// Where the guild info popup was opened from; it picks the buttons the popup shows.
    /// </summary>
    public enum InfoButtonType
    {
        MYHOME,
        OTHERBYHOME,
        OTHERBYSEARCH,
    }
}

namespace Corgi.GameLogic
{
    /// <summary>
    /// Result of a condition check: above 0 passes (and counts), Fail_Default fails.
    /// </summary>
    public enum CheckActiveRetCode
    {
        Fail_Default = 0
    }
}

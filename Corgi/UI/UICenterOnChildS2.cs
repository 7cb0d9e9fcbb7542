namespace Corgi.UI
{
    /// <summary>
    /// The season-2 equipment list's centering; the same centering as UICenterOnChildEx.
    /// </summary>
    public class UICenterOnChildS2 : UICenterOnChildEx
    {
    }
}

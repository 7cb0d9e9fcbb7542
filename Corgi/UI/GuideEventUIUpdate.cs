namespace Corgi.UI
{
/// <summary>
/// Guide event ui update.
/// When ui updated.
/// </summary>
public class GuideEventUIUpdate : GuideEventUIOpen
{
}
}

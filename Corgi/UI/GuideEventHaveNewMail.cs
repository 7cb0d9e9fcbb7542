using UnityEngine;

namespace Corgi.UI
{
/// <summary>
/// Guide event with no parameters of its own; such events match by type alone.
/// </summary>
public class GuideEventHaveNewMail : GuideEvent
{
}
}

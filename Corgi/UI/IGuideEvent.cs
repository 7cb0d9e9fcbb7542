/*
 * Guide event contract: parsed from a type and string parameters, then matched through IsSame
 * against an event that has occurred.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
    public interface IGuideEvent
    {
        GuideEventType GuideEventType { get; }

        bool Parse(GuideEventType guideEventType, List<string> paramList);
        bool IsSame(IGuideEvent occuredGuideEvent);
    }
}

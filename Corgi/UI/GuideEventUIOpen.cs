/*
 * Guide event for a UI being opened, identified by one UIWidgetType name and matched on event type
 * plus widget.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide event ui open.
/// When ui opened.
/// </summary>
public class GuideEventUIOpen : GuideEvent
{
	protected UIWidgetType _target;

	// Get, Set -------------------
	public UIWidgetType Target
	{
		get { return _target; }
	}

	// method -------------------
	public override bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		if (paramList.Count != 1) { return false; }

		_target = (UIWidgetType) System.Enum.Parse(typeof(UIWidgetType), paramList[0]);

		return base.Parse(guideEventType, paramList);
	}

	public override bool IsSame(IGuideEvent guideEvent)
	{
		// GuideEventUIUpdate derives from this class, so it also passes this cast; the base
		// event-type comparison is left to tell open and update events apart.
		GuideEventUIOpen tempGuideEvent = guideEvent as GuideEventUIOpen;

		if (tempGuideEvent == null) { return false; }

		return base.IsSame(guideEvent) && _target == tempGuideEvent.Target;
	}
}
}

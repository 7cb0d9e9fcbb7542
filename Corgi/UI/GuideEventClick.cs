/*
 * Guide event for a button click, identified by one UIButtonWidgetType name. Two click events
 * match when both the event type and the button agree.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide event click.
/// When widget clicked.
/// </summary>
public class GuideEventClick : GuideEvent
{
	protected UIButtonWidgetType _target;

	// Get, Set -------------------
	public UIButtonWidgetType Target
	{
		get { return _target; }
	}

	// method -------------------
	public override bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		if (paramList.Count != 1) { return false; }

		// Enum.Parse throws ArgumentException for a name that is not a UIButtonWidgetType member,
		// rather than making Parse return false.
		_target = (UIButtonWidgetType) System.Enum.Parse(typeof(UIButtonWidgetType), paramList[0]);

		return base.Parse(guideEventType, paramList);
	}

	public override bool IsSame(IGuideEvent guideEvent)
	{
		GuideEventClick tempGuideEvent = guideEvent as GuideEventClick;

		// An event of another class never matches, even if it has the same GuideEventType.
		if (tempGuideEvent == null) { return false; }

		return base.IsSame(guideEvent) && _target == tempGuideEvent.Target;
	}
}
}

/*
 * Base type and matching rules for guide events. Each event records its GuideEventType in Parse,
 * IsSame decides whether two events match, and the comparer lets hash-based collections use that
 * rule.
 */
using System.Collections;
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Compares guide events by their own matching rule.
/// </summary>
internal class GuideEventEqualityComparer : IEqualityComparer<IGuideEvent>
{
	public bool Equals(IGuideEvent g1, IGuideEvent g2)
	{
		// A null first event never matches. Otherwise g1's IsSame decides, so the result follows
		// the first event's rules and need not be symmetric.
		if (g1 == null) { return false; }

		if (g1.IsSame(g2)) { return true; }

		return false;
	}

	public int GetHashCode(IGuideEvent g)
	{
		// Only the event type feeds the hash, so events that share a type but differ in parameters
		// land in one bucket and IsSame separates them.
		return ((int)g.GuideEventType).GetHashCode();
	}
}

/// <summary>
/// Guide event base.
/// </summary>
public class GuideEvent : IGuideEvent
{
	protected GuideEventType _guideEventType;

	// Get, Set -------------------
	public GuideEventType GuideEventType
	{
		get { return _guideEventType; }
	}

	// method -------------------
	public virtual bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		// The base accepts any parameter list and matches on event type alone.
		_guideEventType = guideEventType;
		return true;
	}

	public virtual bool IsSame(IGuideEvent guideEvent)
	{
		if (guideEvent == null) { return false; }

		return _guideEventType == guideEvent.GuideEventType;
	}
}
}

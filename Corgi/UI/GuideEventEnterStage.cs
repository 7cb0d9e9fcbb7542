/*
 * Guide event for entering a stage, identified by one numeric stage code; a match requires the
 * same event type and code.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide event enter stage.
/// When stage entered.
/// </summary>
public class GuideEventEnterStage : GuideEvent
{
	protected long _stageCode;

	// Get, Set -------------------
	public long StageCode
	{
		get { return _stageCode; }
	}

	// method -------------------
	public override bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		if (paramList.Count != 1) { return false; }

		// long.Parse throws on text that is not a whole number, rather than making Parse return
		// false.
		_stageCode = long.Parse(paramList[0]);

		return base.Parse(guideEventType, paramList);
	}

	public override bool IsSame(IGuideEvent guideEvent)
	{
		GuideEventEnterStage tempGuideEvent = guideEvent as GuideEventEnterStage;

		if (tempGuideEvent == null) { return false; }

		return base.IsSame(guideEvent) && _stageCode == tempGuideEvent.StageCode;
	}
}
}

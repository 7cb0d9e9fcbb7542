/*
 * Guide event for a scene change. It is parsed from one EGamePhase name and stored as the
 * GuideSceneType that CorgiDataType.ConvertGamePhaseToGuideSceneType returns for it.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide event scene change.
/// When scene changed.
/// </summary>
public class GuideEventSceneChange : GuideEvent
{
	protected GuideSceneType _changedSceneType;

	// Get, Set -------------------
	public GuideSceneType ChangedSceneType
	{
		get { return _changedSceneType; }
	}

	// method -------------------
	public override bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		if (paramList.Count != 1) { return false; }

		// Only the converted scene type is kept, so matching compares GuideSceneType values, not
		// phase names. A name that is not an EGamePhase member throws from Enum.Parse.
		_changedSceneType = CorgiDataType.ConvertGamePhaseToGuideSceneType(
			(EGamePhase) System.Enum.Parse(typeof(EGamePhase), paramList[0]));

		return base.Parse(guideEventType, paramList);
	}

	public override bool IsSame(IGuideEvent guideEvent)
	{
		GuideEventSceneChange tempGuideEvent = guideEvent as GuideEventSceneChange;

		if (tempGuideEvent == null) { return false; }

		return base.IsSame(guideEvent) && _changedSceneType == tempGuideEvent.ChangedSceneType;
	}
}
}

/*
 * Guide event for a worldmap finishing its opening, with an optional season and worldmap type.
 * Either field can act as a wildcard, so one configured event can match many reported ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide event worldmap open complete.
/// When worldmap finished opening.
/// </summary>
public class GuideEventWorldmapOpenComplete : GuideEvent
{
	protected SeasonType _seasonType;
	protected WorldmapType _worldmapType = WorldmapType.WORLD;
	
	// Get, Set -------------------
	public SeasonType SeasonType
	{
		get { return _seasonType; }
	}

	public WorldmapType WorldmapType
	{
		get { return _worldmapType; }
	}
	
	// method -------------------
	public override bool Parse(GuideEventType guideEventType, List<string> paramList)
	{
		if ( paramList != null && paramList.Count > 0)
		{
			try
			{
				// An unreadable first parameter becomes SeasonType.Unknown. With no parameters,
				// the field keeps the enum's default value.
				_seasonType = (SeasonType) System.Enum.Parse(typeof(SeasonType), paramList[0]);
			}
			catch
			{
				_seasonType = SeasonType.Unknown;
			}
		}
		if ( paramList != null && paramList.Count > 1)
		{
			try
			{
				// An unreadable or absent second parameter leaves WORLD.
				_worldmapType = (WorldmapType) System.Enum.Parse(typeof(WorldmapType), paramList[1]);
			}
			catch
			{
				_worldmapType = WorldmapType.WORLD;
			}
		}
		return base.Parse(guideEventType, paramList);
	}
	
	public override bool IsSame(IGuideEvent guideEvent)
	{
		GuideEventWorldmapOpenComplete tempGuideEvent = guideEvent as GuideEventWorldmapOpenComplete;
		
		if (tempGuideEvent == null) { return false; }
		
		if (!base.IsSame(tempGuideEvent)) { return false; }
		
		// Only this event's values act as wildcards: WORLD here matches any worldmap type, and
		// Unknown matches any season. The other event's WORLD or Unknown does not match a specific
		// value set here, so the order of the two events matters.
		if (_worldmapType != WorldmapType.WORLD && _worldmapType != tempGuideEvent.WorldmapType) { return false; }
		
		if (_seasonType != SeasonType.Unknown && _seasonType != tempGuideEvent.SeasonType) { return false; }

		return true;
	}
}
}

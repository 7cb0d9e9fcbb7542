/*
 * Guide condition met in the Dungeon game phase when a character in DungeonManager's CharList with
 * UnitIndex 0 to 3 has a relic skill. It is false outside that phase, without a DungeonManager, or
 * when the list is null.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class GuideConditionHaveEquippedRelic : GuideCondition
	{
		#region System Implementation
		public override bool IsSatisfying( )
		{
			if (GamePhaseManager.Instance.GamePhase != EGamePhase.Dungeon)
				return false;
			if (Corgi.GameLogic.DungeonManager.Instance == null)
				return false;

			// Unit indices are visited in order 0 to 3, rescanning the whole list for each.
			// Characters with any other UnitIndex are never examined.
			for (int i = 0; i < 4; ++i)
			{
				if (Corgi.GameLogic.DungeonManager.Instance.CharList == null)
					return false;

				for (int index = 0, len = Corgi.GameLogic.DungeonManager.Instance.CharList.Count; index < len; ++index)
				{
					Corgi.GameLogic.Character ch = Corgi.GameLogic.DungeonManager.Instance.CharList[index];
					if (ch.UnitIndex != i)
						continue;
				
					if (ch.RelicSkill != null)
						return true;
				}
			}

			return false;
		}
		#endregion
	}
}

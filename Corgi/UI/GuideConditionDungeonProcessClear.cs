/*
 * Guide condition met when the player's dungeon process for one dungeon code has clearState
 * "clear". Parse accepts exactly one positive integer code. IsSatisfying looks the code up among
 * normal dungeon processes first, then among heroic ones.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class GuideConditionDungeonProcessClear : GuideCondition
	{
		protected long _dungeonCode = -1;
		
		// Get, Set -------------------
		public long DungeonCode
		{
			get { return _dungeonCode; }
		}

		public override string Param
		{
			get { return "dungeonCode : " + _dungeonCode.ToString(); }
		}

		#region System Implementation
		public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
		{
			if (paramList.Count != 1)
			{
				return false;
			}

			if (long.TryParse(paramList[0], out _dungeonCode) == false)
			{
				return false;
			}
			
			// Codes of zero or below, such as the -1 default, make Parse fail.
			if (_dungeonCode <= 0)
			{
				return false;
			}

			return base.Parse(guideConditionType, paramList);
		}

		public override bool IsSatisfying( )
		{
			DungeonProcess dungeonProcess = Singleton<Player>.Instance.GetNormalDungeonProcess(_dungeonCode);

			// When a normal process exists for the code, it alone decides the result. An uncleared
			// normal entry therefore yields false even if a heroic entry with that code is
			// cleared.
			if (dungeonProcess != null)
			{
				return dungeonProcess.clearState == "clear" ? true : false;
			}
			
			dungeonProcess = Singleton<Player>.Instance.GetHeroicDungeonProcess(_dungeonCode);
			
			if (dungeonProcess != null)
			{
				return dungeonProcess.clearState == "clear" ? true : false;
			}
			
			return false;
		}
		#endregion
	}
}

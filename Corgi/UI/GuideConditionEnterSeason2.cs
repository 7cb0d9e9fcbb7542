/*
 * Guide condition that compares OptionManager's EnterSeason2 option with an expected boolean from
 * the first parameter, which defaults to true.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Corgi.UI
{
	public class GuideConditionEnterSeason2 : GuideCondition
	{
		protected bool _enterSeason2 = true;
		
		// Get, Set -------------------
		public bool EnterSeason2
		{
			get { return _enterSeason2; }
		}
		
		public override string Param
		{
			get
			{
				return "enterSeason2 : " + _enterSeason2;
			}
		}
		
		#region System Implementation
		public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
		{
			// Missing parameters keep true. An unreadable first entry also ends as true, because
			// the failed TryParse writes false and this line restores the default. Extra entries
			// are ignored.
			if (paramList != null && paramList.Count > 0 &&
				!bool.TryParse(paramList[0], out _enterSeason2))
			{
				_enterSeason2 = true;
			}
			return base.Parse(guideConditionType, paramList);
		}

		public override bool IsSatisfying( )
		{
			// Both the expected and current values are logged as a warning on every evaluation.
			Debug.LogWarning("param : " + _enterSeason2 +
			                 " / Current : " + OptionManager.Instance.EnterSeason2);
			if (OptionManager.Instance.EnterSeason2 == _enterSeason2)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}

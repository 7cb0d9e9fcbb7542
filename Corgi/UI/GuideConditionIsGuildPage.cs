/*
 * Guide condition that compares the MainSceneManager's IsGuidePage flag with an expected boolean
 * from the first parameter, which defaults to true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class GuideConditionIsGuildPage : GuideCondition
	{
		protected bool _isGuildPage = true;
		
		// Get, Set -------------------
		public bool IsGuildPage
		{
			get { return _isGuildPage; }
		}
		
		public override string Param
		{
			get
			{
				return "isGuildPage : " + _isGuildPage;
			}
		}
		
		#region System Implementation
		public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
		{
			// An empty list, or text TryParse cannot read, still leaves true, because the false
			// written by the failed parse is overwritten here.
			if (paramList != null && paramList.Count > 0 &&
				!bool.TryParse(paramList[0], out _isGuildPage))
			{
				_isGuildPage = true;
			}
			return base.Parse(guideConditionType, paramList);
		}
		
		public override bool IsSatisfying( )
		{
			MainSceneManager msm = GamePhaseManager.Instance.GetSceneManager<MainSceneManager>();
			
			// Without a MainSceneManager the result is false for either expected value, so
			// expecting false is not met outside that scene either.
			if (msm != null)
			{
				return msm.IsGuidePage == _isGuildPage;
			}
			return false;
		}
		#endregion
	}
}

/*
 * Guide condition that compares GuildManager's HasGuild with an expected flag. The flag defaults
 * to true, so the condition requires membership; a false parameter requires no guild.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class GuideConditionInAnyGuild : GuideCondition
	{
		protected bool _inAnyGuild = true;
		
		// Get, Set -------------------
		public bool InAnyGuild
		{
			get { return _inAnyGuild; }
		}
		
		public override string Param
		{
			get
			{
				return "InAnyGuild : " + _inAnyGuild;
			}
		}
		
		#region System Implementation
		public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
		{
			// No parameters, or an unreadable first entry, leave the flag true. The reset is
			// needed because a failed TryParse writes false.
			if (paramList != null && paramList.Count > 0 &&
				!bool.TryParse(paramList[0], out _inAnyGuild))
			{
				_inAnyGuild = true;
			}
			return base.Parse(guideConditionType, paramList);
		}
		
		public override bool IsSatisfying( )
		{
			// 현재 길드에 가입된 상태인지 확인
			return Singleton<Corgi.GameLogic.GuildManager>.Instance.HasGuild == _inAnyGuild;
		}
		#endregion
	}
}

/*
 * Guide condition that holds while the equip dialog from GamePhaseManager exists and its
 * HaveSeason2Equip check returns true for the parsed flag. The flag is read once by Parse and
 * reused on every IsSatisfying call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class GCEquipS2InEquipDialog : GuideCondition
	{
		protected bool _shouldEquipable = false;
		
		// Get, Set -------------------
		public bool ShouldEquipable
		{
			get { return _shouldEquipable; }
		}
		
		public override string Param
		{
			get
			{
				return "shouldEquipable : " + _shouldEquipable.ToString();
			}
		}
		
		#region System Implementation
		public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
		{
			// Only a list of exactly one entry is read. A null, empty or longer list leaves the
			// flag at false, and text that TryParse rejects also sets it to false.
			if (paramList != null && paramList.Count == 1 &&
				!bool.TryParse(paramList[0], out _shouldEquipable))
			{
				_shouldEquipable = false;
			}
			return base.Parse(guideConditionType, paramList);
		}
		
		public override bool IsSatisfying( )
		{
			EquipDialog equipDialog = Corgi.UI.GamePhaseManager.Instance.GetEquipDialog();
			
			if (equipDialog != null &&
				equipDialog.HaveSeason2Equip(_shouldEquipable))
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}

/*
 * Guide condition met only while the smelt dialog from GamePhaseManager exists and reports
 * IsMaxSmelt; it takes no parameters of its own.
 */
using UnityEngine;

namespace Corgi.UI
{
	public class GCMaxSmeltEquipOnSmeltDialog : GuideCondition
	{
		#region System Implementation
		public override bool IsSatisfying( )
		{
			EquipSmeltDialogUI dialog = Corgi.UI.GamePhaseManager.Instance.GetEquipSmeltDialog();
			
			if (dialog != null)
			{
				if (dialog.IsMaxSmelt())
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}

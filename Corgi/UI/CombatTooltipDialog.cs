/*
 * Combat dialog that holds a skill tooltip and a drop-item tooltip and shows one at a time. Each
 * Show method hides the other panel, activates its own, then opens the dialog.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class CombatTooltipDialog : DialogBase
	{
		private static CombatTooltipDialog _instance;
		public static CombatTooltipDialog Instance {
			get {
				return _instance;
			}
		}

		public SkillTooltip skillTooltip;
		public DropItemTooltip dropItemTooltip;

		protected override void Awake()
		{
			base.Awake();
			// Instance stays null until Awake runs, and a later dialog's Awake replaces it.
			_instance = this;
		}

		public void ShowSkillTooltip()
		{
			dropItemTooltip.gameObject.SetActive(false);
			skillTooltip.gameObject.SetActive(true);
			Open();
		}

		public void ShowDropItemTooltip()
		{
			skillTooltip.gameObject.SetActive(false);
			dropItemTooltip.gameObject.SetActive(true);
			Open();
		}
	}
}//namespace UI

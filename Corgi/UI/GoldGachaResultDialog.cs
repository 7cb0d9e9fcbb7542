/*
 * Shows a gold gacha result: GoldGachaDialog calls Set with the base gold, the modifier and the
 * total gold gained, then opens this dialog.
 */
using UnityEngine;
using Corgi.Spec;

namespace Corgi.UI
{
	public class GoldGachaResultDialog : DialogBase
	{
		[SerializeField] protected UILabel baseGoldLabel;
		[SerializeField] protected UILabel modifierLabel;
		[SerializeField] protected UILabel totalGoldLabel;

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GoldGachaResultDialog;
			base.Awake();
		}

		/// <summary>
		/// Each value goes into its label through a localized format string; labels left unassigned
		/// are skipped.
		/// </summary>
		public void Set(int baseGold, int modifier, int totalGold)
		{
			if (baseGoldLabel != null)
			{
				baseGoldLabel.text = baseGold.ToString();
			}

			if (modifierLabel != null)
			{
				modifierLabel.text = CorgiString.Format(GameDataString.GetString("GoldGachaWinScale"), modifier);
			}

			if (totalGoldLabel != null)
			{
				totalGoldLabel.text = CorgiString.Format(GameDataString.GetString("GoldGachaTotalGold"), totalGold);
			}
		}
	}
}

/*
 * Dialog for buying gold with gems a limited number of times. SetDialog runs before each Open. It
 * reads the player's used and maximum gold gacha counts, plus the static price and base gold data,
 * to fill the labels and the buy button. Pressing the button sends a ShopBuyGold request. On
 * success the callback fills and opens GoldGachaResultDialog with the base gold, the modifier and
 * the gold gained, then closes this dialog.
 */
using UnityEngine;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class GoldGachaDialog : DialogBase
	{
		[SerializeField] protected UILabel gachaCountLabel;
		[SerializeField] protected UILabel gemAmountLabel;
		[SerializeField] protected UILabel goldAmountLabel;
		[SerializeField] protected UILabel maxModifierLabel;
		[SerializeField] private ResourceButton gachaButton;

		/// <summary>
		/// Write-only setter that prints the value into its label, if one is assigned.
		/// </summary>
		public int GemAmount
		{
			set
			{
				if (gemAmountLabel != null)
				{
					gemAmountLabel.text = value.ToString();
				}
			}
		}
		
		public int GoldAmount
		{
			set
			{
				if (goldAmountLabel != null)
				{
					goldAmountLabel.text = value.ToString();
				}
			}
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GoldGachaDialog;
			base.Awake();
		}

		public override void Open()
		{
			SetDialog();
            
			base.Open();
		}

		private void SetDialog()
		{
			int gachaCount = Singleton<Player>.Instance.CurrentGoldGachaCount;
			int gachaMaxCount = Singleton<Player>.Instance.MaxGoldGachaCount;

			// Clamped at 0 so a used count above the maximum never shows as negative; with 3 of 5
			// used, 2 remain.
			int remainGachaCount = System.Math.Max(gachaMaxCount - gachaCount, 0);
            
			string colorGachaCount = remainGachaCount > 0 ?
				CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_GOLD_GACHA_COUNT, remainGachaCount.ToString()) :
				CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_SCARLET, remainGachaCount.ToString());
			
			if (gachaCountLabel != null)
			{
				// The remaining count carries its own colour, and the gold-gacha colour tag is
				// opened again for the " / max" part, e.g. "2 / 5".
				gachaCountLabel.text = string.Format("{0}{1} / {2}",
					colorGachaCount,
					CorgiColor.BBC_COLOR_GOLD_GACHA_COUNT,
					gachaMaxCount);
			}
			
			int goldGachaCount = Singleton<Player>.Instance.CurrentGoldGachaCount;
			
			// The gem price depends on how many gold gachas have been used, so it is read again on
			// each opening.
			int gemAmount = Singleton<CorgiStaticData>.Instance.GetGoldGachaPrice(goldGachaCount);
			GemAmount = gemAmount;

			GoldAmount = Singleton<CorgiStaticData>.Instance.GetGoldGachaBaseAmount();

			if(maxModifierLabel != null)
			{
				maxModifierLabel.text = CorgiString.Format(GameDataString.GetString("GoldGachaMaxModifier"), Singleton<CorgiStaticData>.Instance.GetGoldGachaMaxModifier());
			}

			if (gachaButton != null)
			{
				// The button is disabled once no gachas remain. The label's required resource is
				// the same gem price shown above.
				gachaButton.IsEnabled = (0 == remainGachaCount) ? false : true;

				ResourceButtonLabel buttonLabel = gachaButton.ResourceButtonLabel;
				if (buttonLabel != null)
				{
					buttonLabel.RequiredResource = gemAmount;
					buttonLabel.FormerText = GameDataString.GetString("Gacha");
					buttonLabel.LatterText = gemAmount.ToString();
				}
			}
		}

		private void RequestGoldGacha()
		{
			Singleton<CorgiClient>.Instance.Request(
				new ShopBuyGold(OnShopBuyGoldCallback));
		}

		private void OnShopBuyGoldCallback(CorgiRequest req)
		{
			// A failed request leaves this dialog open and unchanged.
			if (!req.IsOk)
			{
				return;
			}

			GoldGachaResultDialog goldGachaResultDialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.GoldGachaResultDialog) as GoldGachaResultDialog;
			if (goldGachaResultDialog != null)
			{
				ShopBuyGold shopBuyGold = req as ShopBuyGold;
				if (shopBuyGold != null)
				{
					int baseGold = Singleton<CorgiStaticData>.Instance.GetGoldGachaBaseAmount();
					
					int modifier = shopBuyGold.AmountModifier;
					int totalGold = shopBuyGold.ResourceResult.GoldDelta;

					goldGachaResultDialog.Set(baseGold, modifier, totalGold);
					goldGachaResultDialog.Open();
					Close();
				}
			}
		}

		public void OnClickGachaButton()
		{
			RequestGoldGacha();
		}
	}
}

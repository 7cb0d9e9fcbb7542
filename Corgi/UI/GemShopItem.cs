/*
 * Shows one gem product in the shop and drives its purchase or monthly-reward claim. SetItem fills
 * the labels, sprites and buy button from a product spec and the player's purchase and
 * monthly-reward state, and caches the spec and short-description flag. The countdown timer, the
 * reward-claim callback and the purchase callback all redraw by calling SetItem again with that
 * cache, so SetItem must run before any click handler. When isHiveAuthGameServerLoginOk is true, a
 * purchase runs through the ProcessInAppPurchase coroutine, which polls CorgiHiveHelper flags and
 * sends the store receipt to the server; otherwise a plain ShopBuyGem request is sent.
 * OnBuyGemCallback sets _isInAppPurchaseOk, which the coroutine waits on before finishing the
 * transaction.
 */
using System;
using System.Collections;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Protocol;



namespace Corgi.UI 
{
	[System.Serializable]
	public class GemShopItem : MonoBehaviour
	{
		public UIButtonIDEx itemBuyButton;
		public UISprite itemSprite;
		public UISprite itemTagSprite;
		public UISprite bannerSprite;
		public UISprite spriteBonusBG; // 보석 보너스 배경
		public UILabel itemNameLabel;
		public UILabel itemPriceLabel;
		public UILabel itemBonusLabel;
		public UILabel itemInfoLabel;
		public UILabel itemMainTitleLabel;

		/// <summary>
		/// Last non-null spec given to SetItem; null until then, and both OnClickBuyGemButton and
		/// the redraw paths read it.
		/// </summary>
		Spec.SpecShopProductGemInfo _cachedShopGemInfo;
		/// <summary>
		/// The useShortDesc flag from the last SetItem, replayed on every redraw so the row keeps
		/// the same description length.
		/// </summary>
		bool _useShortDesc;



		public string ItemName
		{
			set
			{
				if (itemNameLabel != null)
				{
					itemNameLabel.text = value;
				}
			}
		}

		public string ItemPrice
		{
			set
			{
				if (itemPriceLabel != null)
				{
					// The caller passes plain price text, for example "$0.99", and it is shown
					// between CorgiColor.BBC_COLOR_MUSTARD and BBC_COLOR_END.
					itemPriceLabel.text = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_MUSTARD, value, CorgiColor.BBC_COLOR_END);
				}
			}
		}

		public string ItemBonus
		{
			set
			{
				if (itemBonusLabel != null)
				{
					itemBonusLabel.text = value;
				}
			}
		}

		public string ItemMainTitle
		{
			set
			{
				if (itemMainTitleLabel != null)
				{
					itemMainTitleLabel.text = value;
				}
			}
		}


		public string ItemSpriteName
		{
			set
			{
				if (itemSprite != null)
				{
					itemSprite.spriteName = value;
				}
			}
		}


		public string BannerSpriteName
		{
			set
			{
				if (bannerSprite != null)
				{
					bannerSprite.spriteName = value;
				}
			}
		}

		public string TagSpriteName
		{
			set
			{
				if (itemTagSprite != null)
				{
					itemTagSprite.spriteName = value;
				}
			}
		}


		/// <summary>
		/// Writes the fields shared by every product kind; the product code is stored on the button
		/// as ButtonLongID, and the tag sprite comes from the event type (BEST for a first
		/// purchase, None otherwise).
		/// </summary>
		private void Set(long productCode, string name, string priceText, string spriteName, string bonus, ShopEventType shopEventType)
		{
			if (itemBuyButton != null)
			{
				itemBuyButton.ButtonLongID = productCode;
			}
			ItemName = name;
			ItemPrice = priceText;
			ItemBonus = bonus;
			ItemSpriteName = spriteName;
			TagSpriteName = SpriteNameStringHelper.GetShopEventTypeSprite(shopEventType);
			if (spriteBonusBG != null) 
			{
				// Only a null bonus hides the background (alpha 0); an empty string still shows it
				// at 0.9.
				spriteBonusBG.alpha = (bonus == null) ? 0.0f : 0.9f;
			}
		}

		// 월 정액 상품 다음 보상까지 남은 시간
		private void ProcessMonthlyRewardRemainTime()
		{
			// Runs once a second through InvokeRepeating while a monthly reward is waiting,
			// counting down to CorgiTime.resetServerTimestamp; once that moment passes it stops
			// itself and calls SetItem, which reads IsActiveReward again.
			long utcNowMillisOffset = CorgiTime.GetUtcNowMillisOffset();

			long remainMS = CorgiTime.resetServerTimestamp - utcNowMillisOffset;
			if (remainMS <= 0)
			{
				CancelInvoke("ProcessMonthlyRewardRemainTime");
				SetItem(_cachedShopGemInfo, _useShortDesc);
				return;
			}
			DateTime now = CorgiTime.ConvertToDatetime(utcNowMillisOffset);
			DateTime remainTime = CorgiTime.ConvertToDatetime(CorgiTime.resetServerTimestamp);
			// Only Hours, Minutes and Seconds reach the label, so whole days are dropped: 1 day 3
			// h 5 m 9 s shows as 3, 5, 9.
			TimeSpan timeRemain = remainTime - now;
			
			if (itemBuyButton != null)
				itemBuyButton.Label = CorgiString.Format(GameDataString.GetString("NextMonthlyRewardGet"), timeRemain.Hours, timeRemain.Minutes, timeRemain.Seconds);
		}

		// 월 정액 상품 만료까지 남은 일수
		private int GetMonthlyRewardRemainDay()
		{
			long utcNowMillisOffset = CorgiTime.GetUtcNowMillisOffset();

			long endMS = Singleton<Player>.Instance.MonthlyReward.monthlyProductEndTimestamp;

			DateTime now = CorgiTime.ConvertToDatetime(utcNowMillisOffset);
			DateTime end = CorgiTime.ConvertToDatetime(endMS);
			TimeSpan timeRemain = end - now;

			// Days truncates, so 2 days 23 hours left gives 2; an end time already passed gives
			// zero or a negative count.
			return timeRemain.Days;
		}

		// 월 정액 상품 만료 정보
		private void UpdateMonthlyRewardEndInfo()
		{
			if (itemInfoLabel == null) 
				return;
			
			long utcNowMillisOffset = CorgiTime.GetUtcNowMillisOffset();

			long endMS = Singleton<Player>.Instance.MonthlyReward.monthlyProductEndTimestamp;

			DateTime now = CorgiTime.ConvertToDatetime(utcNowMillisOffset);
			DateTime end = CorgiTime.ConvertToDatetime(endMS);
			TimeSpan timeRemain = end - now;

			// Stops the ping-pong alpha tween a non-monthly product may have left on this label;
			// without this the tween would keep overwriting the alpha set next.
			LeanTween.cancel(itemInfoLabel.gameObject);
			SetInfoLabelAlpha(1.0f);
			// Format arguments are the days left, then the end date's year, month and day.
			itemInfoLabel.text = CorgiString.Format(GameDataString.GetString("RemainMonthlyReward"), timeRemain.Days, end.Year, end.Month, end.Day);
		}

		/// <summary>
		/// Items are reused across refreshes and products, so every visual setting a branch can
		/// change is reset first: countdown, info text, button enabled state and font size.
		/// </summary>
		public void SetItem(Corgi.Spec.SpecShopProductGemInfo shopItemInfo, bool useShortDesc)
		{
			if (shopItemInfo == null)
				return;

			_cachedShopGemInfo = shopItemInfo;

			_useShortDesc = useShortDesc;

			// Stops a countdown started by an earlier call, so a row that no longer shows a
			// waiting monthly reward does not keep rewriting its button label.
			CancelInvoke("ProcessMonthlyRewardRemainTime");

			if (itemInfoLabel != null)
			{
				itemInfoLabel.text = string.Empty;
			}

			if (itemBuyButton != null)
			{
				itemBuyButton.IsEnabled = true;
				if (itemBuyButton.buttonLabel != null)
				{
					// Restores the 28 size because the waiting-reward branch shrinks the label to
					// 21.
					itemBuyButton.buttonLabel.fontSize = 28;
					itemBuyButton.buttonLabel.MakePixelPerfect();
				}
			}

			bool isPurchased = Singleton<Player>.Instance.IsPurchasedGemProduct(shopItemInfo.productCode);

			// The first-purchase texts and BEST tag apply only to products that are not monthly
			// and have never been bought; a monthly product always uses the regular description
			// and bonus.
			if (isPurchased == false && shopItemInfo.monthlyProduct == false)
			{
				// 첫구매
				string name = (useShortDesc == false) ? shopItemInfo.firstDesc : shopItemInfo.firstShortDesc;
				string priceText = Singleton<CorgiHiveHelper>.Instance.GetInAppFormatedString(shopItemInfo.productCode);
				if (priceText == null)
				{
					// A missing store price shows "n/a" instead of leaving the label empty.
					priceText = "n/a";
					Debug.LogWarning("realInappPrice == null : " + shopItemInfo.productCode);
				}
				Set(shopItemInfo.productCode, name, priceText, shopItemInfo.productSprite, shopItemInfo.firstBonusText, ShopEventType.BEST);
			}
			else
			{
				string name = (useShortDesc == false) ? shopItemInfo.desc : shopItemInfo.shortDesc;
				string priceText = Singleton<CorgiHiveHelper>.Instance.GetInAppFormatedString(shopItemInfo.productCode);
				if (priceText == null)
				{
					priceText = "n/a";
					Debug.LogWarning("realInappPrice == null : " + shopItemInfo.productCode);
				}
				Set(shopItemInfo.productCode, name, priceText, shopItemInfo.productSprite, shopItemInfo.bonusText, ShopEventType.None);
			}

			// 월간 상품 추가 설정
			if (shopItemInfo.monthlyProduct == true)
			{
				// Monthly products get the green banner; all other products get the blue one
				// further down.
				BannerSpriteName = "deco_flag_shop_green";

				if (Singleton<Player>.Instance.HasMonthlyReward)
				{
					// IsActiveReward true means the reward can be claimed now, so the button reads
					// "Get"; otherwise the button is disabled and turned into a countdown.
					if (Singleton<Player>.Instance.MonthlyReward.IsActiveReward == true)
					{					
						if (itemBuyButton != null)
							itemBuyButton.Label = GameDataString.GetString("Get");

						int dailyGemAmount = shopItemInfo.dailyGemAmount;
						ItemMainTitle = CorgiString.Format(GameDataString.GetString("monthlyGemMainTexNotGet"), dailyGemAmount);
					}
					else
					{
						if (itemBuyButton != null)
						{
							itemBuyButton.IsEnabled = false;
							itemBuyButton.Label = GameDataString.GetString("NextMonthlyRewardGet");
							if (itemBuyButton.buttonLabel != null)
							{
								itemBuyButton.buttonLabel.fontSize = 21;
								itemBuyButton.buttonLabel.MakePixelPerfect();
							}
						}

						// Cancel previous invoke
						CancelInvoke("ProcessMonthlyRewardRemainTime");
						// Periodically
						InvokeRepeating("ProcessMonthlyRewardRemainTime", 0.0f, 1.0f);
						
						int remainDay = GetMonthlyRewardRemainDay();
						ItemMainTitle = CorgiString.Format(GameDataString.GetString("monthlyGemMainTexLast"), remainDay);
					}

					// Both subscribed states, claimable or waiting, show the remaining days and
					// end date.
					UpdateMonthlyRewardEndInfo();
				}
				else
				{
					itemBuyButton.Label = GameDataString.GetString("Purchase");

					if (itemInfoLabel != null)
					{
						LeanTween.cancel(itemInfoLabel.gameObject);
						SetInfoLabelAlpha(1.0f);
						itemInfoLabel.text = shopItemInfo.info;
					}
					ItemMainTitle = GameDataString.GetString("monthlyGemMainTexNotBuy");
				}
			}
			else
			{
				// Only unpurchased non-monthly products show firstInfo, greyed and pulsing;
				// purchased ones keep the info text cleared at the top.
				if (isPurchased == false && itemInfoLabel != null)
				{
					LeanTween.cancel(itemInfoLabel.gameObject);
					itemInfoLabel.text = CorgiColor.GetColoredText(CorgiColor.BBC_COLOR_LIGHT_GREY, shopItemInfo.firstInfo);
					SetInfoLabelAlpha(0.55f);
					// Tweens alpha from 0.55 to 1 over one second; setRepeat(-1) loops forever and
					// ping-pong fades it back, until a later LeanTween.cancel on this label.
					LeanTween.value(itemInfoLabel.gameObject, SetInfoLabelAlpha, 0.55f, 1.0f, 1.0f).setRepeat(-1).setLoopPingPong();
				}
				BannerSpriteName = "deco_flag_shop_blue";
				itemBuyButton.Label = GameDataString.GetString("Purchase");
			}
		}

		private void SetInfoLabelAlpha(float alpha)
		{
			if (itemInfoLabel != null)
			{
				itemInfoLabel.alpha = alpha;
			}
		}

		public void OnClickBuyGemButton()
		{
			// A subscribed monthly product asks to claim the daily reward; any other case goes to
			// the purchase confirmation below.
			if (_cachedShopGemInfo.monthlyProduct == true && Singleton<Player>.Instance.HasMonthlyReward)
			{
				Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
				if (dialog != null)
				{	
					var cachedShopGemInfo = _cachedShopGemInfo;
					string text = CorgiString.Format(GameDataString.GetString("ConfirmTextMonthlyReward"), cachedShopGemInfo.dailyGemAmount);
					dialog.ShowDialog(text, DialogType.YesNo, new Dialog.DialogHandler(ConfirmRewardMonthlyGemHandler));
				}
				return;
			}

			var productGemInfo = _cachedShopGemInfo;
			var productCode = _cachedShopGemInfo.productCode;

			Dialog dialog2 = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (dialog2 != null)
			{
				// An unbought product uses firstBonusAmount, otherwise bonusAmount; a negative
				// bonus is ignored. With gemAmount 100, a bonus of 20 gives 120 and a bonus of -1
				// gives 100.
				int bonusGemAmount = (Singleton<Player>.Instance.IsPurchasedGemProduct(productGemInfo.productCode) == false) ? productGemInfo.firstBonusAmount : productGemInfo.bonusAmount;
				int totalGemAmount = (bonusGemAmount < 0) ? productGemInfo.gemAmount : productGemInfo.gemAmount + bonusGemAmount;

				string text = null;
				string priceText = null;
				priceText = Singleton<CorgiHiveHelper>.Instance.GetInAppFormatedString(productGemInfo.productCode);
				if (priceText == null)
				{
					priceText = "n/a";
					Debug.LogWarning("priceText == null : " + productGemInfo.productCode);
				}
				if(_cachedShopGemInfo.monthlyProduct) {
					// For Korean, the subscription info sub-page is chosen before the dialog is
					// shown.
					if(DefaultLanguage.Lang == LangType.ko) {
						dialog2.SetSubPage(DialogSubType.ConfirmSubscriptionInfo);						
					}
					// The monthly text lists gemAmount, dailyGemAmount and price instead of the
					// bonus-adjusted total.
					text = CorgiString.Format(GameDataString.GetString("DialogTextBuyDailyGem"), productGemInfo.gemAmount, productGemInfo.dailyGemAmount, priceText);
				}
				else {
					text = CorgiString.Format(GameDataString.GetString("ConfirmTextBuyGem"), priceText, totalGemAmount);
				}
				dialog2.ShowDialog(text, DialogType.YesNo, new Dialog.DialogHandler(ConfirmBuyGemHandler));
				dialog2.Title = GameDataString.GetString("ConfirmTitleBuyGem");
			}
		}


		private void ConfirmRewardMonthlyGemHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes)
			{
				// The reward request's callback redraws the row once the server answers.
				Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.ShopGetMonthlyProduct(OnRewardMonthlyGemCallback));
			}
		}

		void OnRewardMonthlyGemCallback(CorgiRequest req)
		{
			// A failed claim leaves the row as it was.
			if (req.IsOk == false)
				return;

			// UI 갱신
			SetItem(_cachedShopGemInfo, _useShortDesc);
		}

		/// <summary>
		/// Shows the network cover, starts the store purchase, then polls CorgiHiveHelper every
		/// frame: first until _isProcessingInAppPurchase clears, then until _isInAppPurchaseOk
		/// turns true after the server request, and finally calls InAppFinish and removes the
		/// cover.
		/// </summary>
		IEnumerator ProcessInAppPurchase(string pid)
		{	
			GamePhaseManager gamePhaseMgr = Singleton<GamePhaseManager>.Instance;			
			gamePhaseMgr.ShowHiveNetworkCover(true);

			yield return 0;
			
			Debug.Log("start ProcessInAppPurchase : " + pid);
			Singleton<CorgiHiveHelper>.Instance.InAppPuarchase(pid);
			
			while(Singleton<CorgiHiveHelper>.Instance._isProcessingInAppPurchase)
				yield return 0;
			// An empty receipt after the store step is treated as cancelled: the cover is removed
			// and nothing is sent to the server.
			if(Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt == string.Empty)
			{
				Debug.Log("cancel ProcessInAppPurchase");
				StopCoroutine ("ProcessInAppPurchase");
				gamePhaseMgr.ShowHiveNetworkCover(false);
				yield break;				
			}

			Debug.Log("process Request Buy Gem : " + _cachedShopGemInfo.productCode);
			RequestBuyGem(_cachedShopGemInfo.productCode, Singleton<CorgiHiveHelper>.Instance._processingInAppReceipt);
			
			while(Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk == false)
			{
				yield return 0;
			}
			
			Debug.Log("finish ProcessInAppPurchase");
			Singleton<CorgiHiveHelper>.Instance.InAppFinish();
			
			yield return 0;	
			gamePhaseMgr.ShowHiveNetworkCover(false);
		}

		void ConfirmBuyGemHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes)
			{
				if (Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
				{
					string inAppItemId = Singleton<CorgiHiveHelper>.Instance.GetInAppItemId(_cachedShopGemInfo.productCode);
					// Started by name so that StopCoroutine("ProcessInAppPurchase") inside the
					// coroutine can stop it, since Unity's string overload only stops coroutines
					// started by name.
					StartCoroutine("ProcessInAppPurchase", inAppItemId);
				}
				else
				{
					// Without that login no store step runs; RequestBuyGem then takes its
					// ShopBuyGem branch and the empty receipt goes unused.
					RequestBuyGem(_cachedShopGemInfo.productCode, string.Empty);
				}				
			}
		}

		/// <summary>
		/// The login flag picks the request type: ShopBuyGemProduct with the numeric code and
		/// receipt, or ShopBuyGem with the code as a string. A null receipt sends nothing.
		/// </summary>
		void RequestBuyGem(int productCode, string receipt)
		{
			if (Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
			{
				if (receipt != null)
					Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.ShopBuyGemProduct(productCode, receipt, OnBuyGemCallback));
			}
			else
			{
				Singleton<CorgiClient>.Instance.Request(new Corgi.Protocol.ShopBuyGem(productCode.ToString(), OnBuyGemCallback));
			}
		}

		void OnBuyGemCallback(CorgiRequest req)
		{
			// The cast below follows the same login flag RequestBuyGem used, so that flag must be
			// unchanged between request and reply for the reply's type to match.
			Corgi.GameLogic.ResourceResult resourceResult = null;
			if (Singleton<CorgiUserInfo>.Instance.isHiveAuthGameServerLoginOk)
			{
				Corgi.Protocol.ShopBuyGemProduct shopBuyGemProduct = req as Corgi.Protocol.ShopBuyGemProduct;
				resourceResult = shopBuyGemProduct.ResourceResult;
			}
			else
			{
				Corgi.Protocol.ShopBuyGem shopBuyGem = req as Corgi.Protocol.ShopBuyGem;
				resourceResult = shopBuyGem.ResourceResult;
			}

			// Set whether or not the purchase succeeded, so the coroutine's wait loop ends in both
			// cases.
			Singleton<CorgiHiveHelper>.Instance._isInAppPurchaseOk = true;			

			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

			
			// Success shows GemDelta, the gem change the server reported; a failed request or
			// missing result shows the generic failure text.
			if (req.IsOk == true && resourceResult != null)
			{
				if (dialog != null)
				{
					dialog.ShowDialog(GameDataString.GetDialogTextBuyGem(true, resourceResult.GemDelta), DialogType.OKOnly);
				}
			}
			else
			{
				if (dialog != null)
				{
					dialog.ShowDialog(GameDataString.GetDialogTextBuyGem(false), DialogType.OKOnly);
				}
			}			

			// UI 갱신
			SetItem(_cachedShopGemInfo, _useShortDesc);
		}

		public void OnClickGetFreeGemButton()
		{
			// The free-gem row opens the offerwall instead of a purchase.
			Singleton<CorgiHiveHelper>.Instance.ShowOfferwall();
		}

		// 월간 상품
		public void OnClickMainMonthlyGemButton()
		{
			// The monthly banner button uses the same claim-or-buy flow as the buy button.
			OnClickBuyGemButton();
		}
    }
}

/*
 * Fills the gem shop page with one GemShopItem per product spec each time it opens. Rows are kept
 * in _gemShopItemList and reused on later opens; new rows are cloned from the hidden
 * baseGemShopItem template only when the list is too short. The optional freeGemItem takes row 0
 * while the offerwall is active. Open also sizes the scroll clip region by language and calls
 * InAppRestore. A separate product-code purchase path confirms the price, sends ShopBuyGem and
 * shows a cover until the reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;


namespace Corgi.UI
{
    public class GemShopPage : ShopPage
    {
		public UIScrollView scrollView;
		public UITable table;
		public GemShopItem baseGemShopItem;
		public GemShopItem freeGemItem;
		[SerializeField] GameObject subscriptionInfo;

		/// <summary>
		/// Product code held between OnClickBuyGemButton and the Yes answer in
		/// ConfirmBuyGemHandler.
		/// </summary>
		int _productCode;

		/// <summary>
		/// Rows in display order; index 0 is freeGemItem when the offerwall is active.
		/// </summary>
		List<GemShopItem> _gemShopItemList = new List<GemShopItem>();
		

		protected override void Awake()
		{
			base.Awake();

			_shopType = ShopPageType.Gem;

			if (baseGemShopItem != null)
			{
				// Both templates stay hidden; SetGemItems shows the clones and, when needed, the
				// free item.
				baseGemShopItem.gameObject.SetActive(false);
			}
			if (freeGemItem != null)
			{
				freeGemItem.gameObject.SetActive(false);
			}
		}

		public override void Open()
		{			
			base.Open();

			SetGemItems();

			if (scrollView != null && subscriptionInfo != null)
			{				
				if (DefaultLanguage.Lang == LangType.ko) {					
					subscriptionInfo.SetActive(true);					
					if (scrollView.panel != null) {						
						// NGUI reads this as centre x, centre y, width, height. The top edge stays
						// at 390 in both branches, while the bottom rises from -390 to -300,
						// freeing 90 units at the bottom for the Korean layout.
						Vector4 clipregion = new Vector4(0f, 45f, 700f, 690f);
						scrollView.panel.baseClipRegion = clipregion;
					}
				} else {
					if (subscriptionInfo != null) {
						subscriptionInfo.SetActive(false);	
					}					
					if (scrollView.panel != null) {						
						Vector4 clipregion = new Vector4(0f, 0f, 700f, 780f);
						scrollView.panel.baseClipRegion = clipregion;
					}
				}
			}

			Singleton<CorgiHiveHelper>.Instance.InAppRestore();
		}

		void SetGemItems()
		{
			// free gem item
			int gemItemIndex = 0;
			if (freeGemItem != null)
			{
				freeGemItem.gameObject.SetActive(false);
				// Removed first and reinserted at 0 only when the offerwall is active, so it is
				// never listed twice and never fills a product row when inactive.
				_gemShopItemList.Remove(freeGemItem);
			}
			if (CommonModuleDelegate.IsActiveOfferwall && freeGemItem != null)
			{
				freeGemItem.gameObject.SetActive(true);
				if (_gemShopItemList.Contains(freeGemItem) == false)
				{
					_gemShopItemList.Insert(0, freeGemItem);
				}
				gemItemIndex = 1;
			}

			List<Spec.SpecShopProductGemInfo> productGemInfoList = CorgiLogicHelper.GetShopProductGemInfoList();
			foreach (Spec.SpecShopProductGemInfo info in productGemInfoList)
			{
				// A new clone is made only when there is no row yet for this index; on a later
				// open the existing rows are refilled in place.
				if (gemItemIndex >= _gemShopItemList.Count)
				{
					GameObject cloneItem = GameObject.Instantiate(baseGemShopItem.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
					// Parenting under the table lets the Reposition call below lay out the clone.
					cloneItem.transform.parent = table.transform;
					cloneItem.transform.localScale = Vector3.one;

					cloneItem.SetActive(true);
					_gemShopItemList.Add(cloneItem.GetComponent<GemShopItem>());
				}

				if(null != _gemShopItemList[gemItemIndex]) {
					_gemShopItemList[gemItemIndex].SetItem(info, false);
				}

				gemItemIndex++;
			}			

			table.Reposition();
		}

		public void OnClickBuyGemButton(int productCode)
		{
			_productCode = productCode;
			var productGemInfo = Corgi.GameLogic.CorgiLogicHelper.GetShopProductGemInfo(productCode);
			if (productGemInfo == null)
				return;

			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
			if (dialog != null)
			{
				int price = 0;
				string text = null;
				// A numeric priceString such as "1200" goes in as the int 1200; any other string
				// is passed through unchanged.
				if (int.TryParse(productGemInfo.priceString, out price))
				{
					text = CorgiString.Format(GameDataString.GetString("ConfirmTextBuyGem"), price, productGemInfo.gemAmount);
				}
				else
				{
					text = CorgiString.Format(GameDataString.GetString("ConfirmTextBuyGem"), productGemInfo.priceString, productGemInfo.gemAmount);
				}				
				dialog.ShowDialog(text, DialogType.YesNo, new Dialog.DialogHandler(ConfirmBuyGemHandler));
				dialog.Title = GameDataString.GetString("ConfirmTitleBuyGem");
			}
		}

		void ConfirmBuyGemHandler(DialogAnswerType type)
		{
			if (type == DialogAnswerType.Yes)
			{
				RequestBuyGem(_productCode.ToString());
			}
		}

		public void RequestBuyGem(string productCode)
		{
			if (productCode != null)
			{
				var client = Singleton<CorgiClient>.Instance;
				client.Request(new Corgi.Protocol.ShopBuyGem(productCode, OnBuyGemCallback));
				// The cover stays up until OnBuyGemCallback hides it.
				Singleton<GamePhaseManager>.Instance.ShowCover(true);
			}
		}

		public void OnBuyGemCallback(CorgiRequest req)
		{
			Singleton<GamePhaseManager>.Instance.ShowCover(false);
			var shopBuyGem = req as Corgi.Protocol.ShopBuyGem;
			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();

			if (req.IsOk == true && shopBuyGem != null)
			{
				if (dialog != null)
				{
					// Success requires the reply to be a ShopBuyGem; its GemDelta is the amount
					// shown.
					dialog.ShowDialog(GameDataString.GetDialogTextBuyGem(true, shopBuyGem.ResourceResult.GemDelta), DialogType.OKOnly);
				}
			}
			else
			{
				if (dialog != null)
				{
					dialog.ShowDialog(GameDataString.GetDialogTextBuyGem(false), DialogType.OKOnly);
				}
			}
		}
		
		public void ClickGotoPackageShop()
		{
			Debug.LogWarning("OnClickPackageShopButton()");
			// Opens the package shop only if the widget is registered as a PackageShopDialog.
			var dialog = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(UIWidgetType.PackageShopDialog) as
				PackageShopDialog;
			if (dialog != null)
			{
				dialog.Active = true;
				dialog.Open();
			}
		}
	}
}

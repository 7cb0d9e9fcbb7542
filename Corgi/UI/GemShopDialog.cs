/*
 * Gem shop dialog that builds its product rows once, on the first Open, from the shop's gem
 * product specs, skipping monthly products. Later openings reuse the same rows, and OnOpenComplete
 * re-enables each row and lays out the table again. Open also sizes the frame and shows or hides
 * the subscription info by the current language. Close hides the game phase manager's cover.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public class GemShopDialog : DialogBase
	{
		public UITable gemItemParentTrans;
		public GameObject gemItemPrefab;

		[SerializeField]
		private UISprite frameBG;
		[SerializeField]
		private GameObject subscriptionInfo;

		/// <summary>
		/// Set by SetGemItems so the rows are instantiated only once per dialog instance.
		/// </summary>
		private bool _init = false;

		// To destroy quickly
		private List<GemShopItem> _gemShopItemList = new List<GemShopItem>();

		private void OnDestroy()
		{
			for (int i = 0; i < _gemShopItemList.Count; i++)
			{
				_gemShopItemList[i] = null;
			}
			_gemShopItemList.Clear();
		}

		protected override void Awake()
		{
			CorgiWidgetType = UIWidgetType.GemShopDialog;
			base.Awake();
		}

		public override void Open()
		{
			if (!_init)
			{
				SetGemItems();
			}

			base.Open();

			if (frameBG != null && dialogBG != null && subscriptionInfo != null)
			{
				// Korean shows the subscription block, so both backgrounds are 110 units taller:
				// 550 instead of 440, and 708 instead of 598.
				if (DefaultLanguage.Lang == LangType.ko)
				{
					subscriptionInfo.SetActive(true);
					frameBG.height = 550;
					dialogBG.height = 708;
				}
				else
				{
					subscriptionInfo.SetActive(false);
					frameBG.height = 440;
					dialogBG.height = 598;
				}
			}
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			UpdateGemItems();
		}

		public override void Close()
		{
			base.Close();

			Singleton<GamePhaseManager>.Instance.ShowCover(false);
		}

		#region Set methods

		private void SetGemItems()
		{
			_gemShopItemList.Clear();
					
			int inxTemp = 0;

			// Load datas
			List<SpecShopProductGemInfo> productGemInfoList = CorgiLogicHelper.GetShopProductGemInfoList();

			Debug.LogWarning("SetGemItems L " + productGemInfoList.Count);

			foreach (SpecShopProductGemInfo productGemInfo in productGemInfoList)
			{
				if (productGemInfo != null)
				{
					if(productGemInfo.monthlyProduct)
					{
						continue;
					}
					GemShopDialogItem gemItem = CreateGemShopDialogItem(inxTemp);

					if (gemItem != null)
					{
						gemItem.SetItem(productGemInfo, true);

						_gemShopItemList.Add(gemItem);

						inxTemp++;
					}
				}
			}

			if (gemItemParentTrans != null)
			{
				gemItemParentTrans.Reposition();
			}

			_init = true;
		}

		private void UpdateGemItems()
		{
			for (int i = 0; i < _gemShopItemList.Count; i++)
			{
				GemShopItem gemItem = _gemShopItemList[i];

				if (gemItem != null)
				{
					// 기간제 아이템 정리
					gemItem.gameObject.SetActive(false);
					// Switching the object off and on makes Unity call OnDisable and OnEnable
					// again on the row's components.
					gemItem.gameObject.SetActive(true);
				}
			}
			if (gemItemParentTrans != null)
			{
				gemItemParentTrans.Reposition();
			}
		}

		private GemShopDialogItem CreateGemShopDialogItem(int index)
		{
			if (gemItemPrefab != null)
			{
				GameObject obj = GameObject.Instantiate(gemItemPrefab);
				if (gemItemParentTrans != null && obj != null)
				{
					obj.SetActive(true);
					obj.transform.parent = gemItemParentTrans.transform;
					// Rows are placed one unit apart by creation index; the table's Reposition
					// call lays them out afterwards.
					obj.transform.localPosition = Vector3.right * index;
					obj.transform.localScale = Vector3.one;

					// Returns null when the prefab or the parent table is missing. The caller then
					// skips that product without advancing the index.
					return obj.GetComponent<GemShopDialogItem>();
				}
			}

			return null;
		}

		#endregion
	}
}

/*
 * Lets the player buy extra boss raid summons or entries with gems, limited by a VIP allowance.
 * Opening the dialog runs OnInit, which prices both buttons from the boss raid shop data and shows
 * how many purchases the player's VIP bonus still allows. Each button asks for confirmation
 * through the shared dialog UI. An OK sends a ShopBuyBossRaidItem request for the matching shop
 * entry. A successful purchase reruns OnInit and refreshes the raid list popup so the new counts
 * appear.
 */
using UnityEngine;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class BossRaidGemChargeDialog : DialogBase
    {
		/// <summary>
		/// Shop lookup keys passed to GetSpecShopBossRaidInfo, one for each button.
		/// </summary>
		const string PRODUCE_TYPE_SUMMON = "bossRaidSummon";
		const string PRODUCE_TYPE_ENTER = "bossRaidParticipate";

		[SerializeField]
		private UILabel			m_lbSummonInfo;
		[SerializeField]
		private UILabel			m_lbEnterInfo;
		[SerializeField]
		private UILabel			m_lbVipInfo;
		[SerializeField]
		private ResourceButton				m_btnSummon;
		[SerializeField]
		private ResourceButton				m_btnEnter;

		#region Mecanim
		protected override void Awake()
        {
			CorgiWidgetType = UIWidgetType.BossRaidGemChargeDialog;
			
			base.Awake();
        }
		#endregion

		public override void Open()
		{
			base.Open ();

			OnInit();
		}

		private void OnInit()
		{
			SpecVipBonusInfo vipBonusInfo = CorgiLogicHelper.GetVipBonusInfo(Singleton<Player>.Instance.VipType);

			// Without VIP bonus info for the player's VIP type, nothing on the dialog is updated.
			if(null != vipBonusInfo)
			{
				if(null != m_lbVipInfo)
				{
					m_lbVipInfo.text = vipBonusInfo.name;
				}

				if(null != m_btnSummon)
				{
					SpecShopBossRaidInfo specShopBossRaidInfo = CorgiLogicHelper.GetSpecShopBossRaidInfo(PRODUCE_TYPE_SUMMON);

					// A missing shop entry shows a price of 0.
					int price = (null == specShopBossRaidInfo) ? 0 : specShopBossRaidInfo.price;

					m_btnSummon.ResourceButtonLabel.ResourceType = ResourceType.Gem;
					m_btnSummon.RequiredResource = price;
					m_btnSummon.LatterText = price.ToString ();
				}

				if(null != m_btnEnter)
				{
					SpecShopBossRaidInfo specShopBossRaidInfo = CorgiLogicHelper.GetSpecShopBossRaidInfo(PRODUCE_TYPE_ENTER);
					
					int price = (null == specShopBossRaidInfo) ? 0 : specShopBossRaidInfo.price;
					
					m_btnEnter.ResourceButtonLabel.ResourceType = ResourceType.Gem;
					m_btnEnter.RequiredResource = price;
					m_btnEnter.LatterText = price.ToString ();
				}

				if(null != m_lbSummonInfo)
				{
					// Remaining purchases are the VIP allowance minus the uses, floored at 0. For
					// example, an allowance of 3 with 5 uses gives 0 and disables the button. The
					// button state is set here only when the label is assigned.
					int countGetItem = vipBonusInfo.bossRaidSummon - Singleton<RaidManager>.Instance.bossRaidStat.vipOpenCount;
					countGetItem = Mathf.Max(countGetItem, 0);

					if(null != m_btnSummon)
					{
						m_btnSummon.IsEnabled = 0 < countGetItem;
					}

					m_lbSummonInfo.text = CorgiString.Format (GameDataString.GetLabelString ("labelString_BossRaidGemCharge_2"), countGetItem);
				}

				if(null != m_lbEnterInfo)
				{
					// Same calculation for entries, using the participate allowance and the VIP
					// entry count.
					int countGetItem = vipBonusInfo.bossRaidParticipate - Singleton<RaidManager>.Instance.bossRaidStat.vipEnterCount;
					countGetItem = Mathf.Max(countGetItem, 0);
					
					if(null != m_btnEnter)
					{
						m_btnEnter.IsEnabled = 0 < countGetItem;
					}

					m_lbEnterInfo.text = CorgiString.Format (GameDataString.GetLabelString ("labelString_BossRaidGemCharge_3"), countGetItem);
				}
			}
		}

		public void ClickChargeSummonButton()
		{
			Debug.Log ("ClickChargeSummonButton");

			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI ();
			
			if(null != dialog)
			{
				string message = GameDataString.GetLabelString("labelString_BossRaidGemCharge_4");
				
				dialog.ShowDialog (message, DialogType.OKCancel, OnConfirmChargeSummon);
			}
		}

		public void ClickChargeEnterButton()
		{
			Debug.Log ("ClickChargeEnterButton");

			Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI ();
			
			if(null != dialog)
			{
				// Both buttons show the same confirmation text.
				string message = GameDataString.GetLabelString("labelString_BossRaidGemCharge_4");
				
				dialog.ShowDialog (message, DialogType.OKCancel, OnConfirmChargeEnter);
			}
		}

		private void OnConfirmChargeSummon(DialogAnswerType dialogAnswer)
		{
			if(DialogAnswerType.OK == dialogAnswer)
			{
				// The shop entry is looked up again on confirmation; if it is missing, no request
				// is sent.
				SpecShopBossRaidInfo specShopBossRaidInfo = CorgiLogicHelper.GetSpecShopBossRaidInfo(PRODUCE_TYPE_SUMMON);
								
				if(null != specShopBossRaidInfo)
				{
					CorgiRequestCallback dlgOnShopBuyBossRaidItem = OnShopBuyBossRaidItemCallback;
					
					Singleton<CorgiClient>.Instance.Request(new ShopBuyBossRaidItem(specShopBossRaidInfo.code, dlgOnShopBuyBossRaidItem));
				}
			}
		}
		
		private void OnConfirmChargeEnter(DialogAnswerType dialogAnswer)
		{
			if(DialogAnswerType.OK == dialogAnswer)
			{
				SpecShopBossRaidInfo specShopBossRaidInfo = CorgiLogicHelper.GetSpecShopBossRaidInfo(PRODUCE_TYPE_ENTER);
				
				if(null != specShopBossRaidInfo)
				{
					CorgiRequestCallback dlgOnShopBuyBossRaidItem = OnShopBuyBossRaidItemCallback;
					
					Singleton<CorgiClient>.Instance.Request(new ShopBuyBossRaidItem(specShopBossRaidInfo.code, dlgOnShopBuyBossRaidItem));
				}
			}
		}
		
		private void OnShopBuyBossRaidItemCallback(CorgiRequest req)
		{
			if(false == req.IsOk)
			{
				return;
			}

			// Rerunning OnInit reloads the VIP counts, prices and button states after the
			// purchase.
			OnInit();

			RaidListPopup raidListPopup = Singleton<GamePhaseManager>.Instance.GetRaidListDialog();

			if(null != raidListPopup)
			{
				raidListPopup.UpdateSetBossRaidInfo();
			}
		}
    }
}

/*
 * Confirms removal of the jewel bound to an equipment item and sends the unbind request. ShowPopup
 * must be called first to cache both items and show the gem cost; on a successful reply the
 * callback refills the fusion dialog with the returned equipment and closes the popup.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.Protocol;

namespace Corgi.UI
{
	public class JewelUnBindPopup : DialogBase
	{
		public InventorySlot luxurySlot;
		public UILabel Name;
		public UILabel Desc;
		public ResourceButton UnBindButton;

		private EquipItem cachedEquipItem =null;
		private LuxuryItem cachedLuxuryItem=null;
		private int unBindCost;

		/// <summary>
		/// luxuryItem must not be null, because its Code is read at once. If no spec is found,
		/// unBindCost keeps its previous value.
		/// </summary>
		public void ShowPopup(EquipItem equipItem, LuxuryItem luxuryItem)
		{
			cachedEquipItem = equipItem;
			cachedLuxuryItem = luxuryItem;
			SpecLuxuryInfo luxuryInfo = (SpecLuxuryInfo)Singleton<CorgiStaticData>.Instance.GetData("luxuryInfo", luxuryItem.Code);
			if (luxuryInfo != null)
			{
				SpecLuxuryAdvanceInfo lvInfo = CorgiLogicHelper.GetLuxuryAdvanceInfo(luxuryInfo.luxuryType, luxuryInfo.luxuryGrade);
				unBindCost = lvInfo.luxuryClearBindGem;
			}

			luxurySlot.SetItem(luxuryItem);
			Name.text = luxuryItem.GetTooltipTitle();
			string temp = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "LuxuryEquipClearPop");
			Desc.text = CorgiString.Format(temp, unBindCost);

			if (UnBindButton != null) 
			{
				UnBindButton.FormerText = GameDataString.GetString("LuxuryResetButton");
				UnBindButton.LatterText = unBindCost.ToString();
				UnBindButton.RequiredResource = unBindCost;
			}
		}

		public void OnClickUnBindButton()
		{
			if (cachedEquipItem == null)
				return;
			Singleton<CorgiClient>.Instance.Request(new LuxuryUnEquip(cachedEquipItem, LuxuryUnEquipCallBack));
		}
		private void LuxuryUnEquipCallBack(CorgiRequest req)
		{
			// Replies of another request type and failed replies are ignored, and the popup stays
			// open.
			LuxuryUnEquip luxuryUnEquip = req as LuxuryUnEquip;
			if (luxuryUnEquip == null)
				return;

			if (!req.IsOk)
				return;
			JewelFusionDialogS2 JewelFusion = Singleton<GamePhaseManager>.Instance.GetJewelFusionDialogS2();

			if (JewelFusion == null)
				return;
			JewelFusion.Active = true;
			JewelFusion.SetJewelFusion(luxuryUnEquip.resultEquip);
			Close();
		}
	}
}

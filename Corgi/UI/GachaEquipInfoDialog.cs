/*
 * Lists equipment gacha information: a table with one row per gacha level, the equipment offered
 * at the player's current gacha level, and a reward slot for the mileage ticket. The base class's
 * OnOpenComplete calls the OnSetSlot override here to fill the item grid. The level table is
 * hidden in Open and built only after the open animation finishes, reusing row instances created
 * on earlier openings.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class GachaEquipInfoDialog : GachaItemInfoDialog
	{
		[SerializeField]
		GameObject m_slotEquipLevelPrefab = null;
		[SerializeField]
		UITable m_slotEquipLevelTableRoot = null;
		[SerializeField]
		AttendanceRewardSlot m_rewardSlot = null;

		private List<GachaEquipLevelSlot> m_listEquipLevelSlot = new List<GachaEquipLevelSlot>();

		public override void Open()
		{
			base.Open();

			m_slotEquipLevelTableRoot.gameObject.SetActive(false);
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			m_slotEquipLevelTableRoot.gameObject.SetActive(true);

            int maxLevel = CorgiLogicHelper.GetShopMaxLevel();
            int userMaxLevel = Singleton<CorgiStaticData>.Instance.GetConfig("shopMaxLevel");
            // Levels run from 1 to maxLevel - 1, and levels above the configured shopMaxLevel are
            // skipped. Rows are stored at level - 1, so level 1 uses the first row.
            for (int index = 1; index < maxLevel; index++)
			{
                if (userMaxLevel < index)
                {
                    continue;
                }
                
                int hardIndex = index - 1;
				if (m_listEquipLevelSlot.Count <= hardIndex)
					m_listEquipLevelSlot.Add(NGUITools.AddChild(m_slotEquipLevelTableRoot.gameObject, m_slotEquipLevelPrefab).GetComponent<GachaEquipLevelSlot>());
				var slot = m_listEquipLevelSlot[hardIndex];
				if (null != slot)
				{
					slot.gameObject.SetActive(true);
					SpecEquipGachaLevelInfo equipGachaLevelInfo = CorgiLogicHelper.GetSpecEquipGachaLevelInfo(index);
					slot.SetSpec(equipGachaLevelInfo);
				}
			}
			m_slotEquipLevelTableRoot.Reposition();
			// The table may sit inside a scroll view; resetting it after Reposition scrolls back
			// to the first row.
			UIScrollView scrollView = m_slotEquipLevelTableRoot.GetComponentInParent<UIScrollView>();
			if (scrollView != null)
			{
				scrollView.ResetPosition();
			}

			if (null != m_rewardSlot)
			{
                long ticketCode = Singleton<CorgiStaticData>.Instance.GetConfig("drawingMileageTicketCode");
                m_rewardSlot.SetMailRewardItem("gacha", ticketCode, 1);
			}
		}

		protected override void OnSetSlot()
		{
			if (null != m_slotPrefab && null != m_slotTableRoot)
			{
				// slot set
				SpecEquipGachaLevelInfo spec = CorgiLogicHelper.GetSpecEquipGachaLevelInfo(Singleton<Player>.Instance.equipGachaLevel);
				if (spec != null && spec.commercialEquip != null)
				{
					// At least 25 slots are shown. With 8 commercial equips, slots 0-7 show items
					// and slots 8-24 are cleared.
					for (int index = Mathf.Max(25, spec.commercialEquip.Count), i = 0; i < index; ++i)
					{
						if (m_listInventorySlot.Count <= i)
							m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).GetComponent<InventorySlot>());
						var slot = m_listInventorySlot[i];
						if (null != slot)
						{
							slot.gameObject.SetActive(true);
							if (spec.commercialEquip.Count > i)
							{
								long code = spec.commercialEquip[i];
								SpecEquipInfo equipInfo = CorgiLogicHelper.GetSpecEquipInfo(code);
								slot.SetItem(equipInfo);
							}
							else
							{
								slot.Clear();
							}
						}
					}
				}
			}
		}

		public void ClickChangeTab(float index)
		{
			if (null != m_slotEquipLevelPrefab && null != m_slotEquipLevelTableRoot)
			{
			}
		}
	}
}

/*
 * Fills the inherited gacha info grid with the relics on offer. Relic codes come from the player's
 * gachaRelic banner when it has targets, and otherwise from the relicBannerList config. Each code
 * is loaded into a RelicItem; codes that fail to load, and padding slots, are cleared.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class GachaRelicInfoDialog : GachaItemInfoDialog
	{
		public override void Open()
		{
			base.Open();
		}

		protected override void OnSetSlot()
		{
			if (null != m_slotPrefab && null != m_slotTableRoot)
			{
				// slot set
				BannerInfo bannerInfo = Singleton<Player>.Instance.GetBannerInfo("gachaRelic");
				List<long> targetList = new List<long>();
				// A banner without target data falls back to the static list, so an empty banner
				// still shows the default relics.
				if (bannerInfo != null && bannerInfo.targetData != null && bannerInfo.targetData.Count > 0) 
				{
					targetList = bannerInfo.targetData;
				}
				else
				{
					targetList = Singleton<CorgiStaticData>.Instance.GetConfigList("relicBannerList");
				}
				if (targetList != null)
				{
					// At least 10 slots are shown. A list of 4 codes fills slots 0-3 and clears
					// slots 4-9, while a list of 14 codes makes 14 slots.
					for (int index = Mathf.Max(10, targetList.Count), i = 0; i < index; ++i)
					{
						if (m_listInventorySlot.Count <= i)
							m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).GetComponent<InventorySlot>());
						var slot = m_listInventorySlot[i];
						if (null != slot)
						{
							slot.gameObject.SetActive(true);
							if (targetList.Count > i)
							{
								long code = targetList[i];
								RelicItem tempItem = new RelicItem();
								// The result of Load decides between showing the item and clearing
								// the slot.
								if (tempItem.Load(code))
								{
									slot.SetItem(tempItem);
								}
								else
								{
									slot.Clear();
								}
							}
							else
							{
								slot.Clear();
							}
						}
					}
				}
				
				if (bannerInfo != null && bannerInfo.targetData != null && bannerInfo.targetData.Count > 0)
				{
					for (int index = Mathf.Max(10, bannerInfo.targetData.Count), i = 0; i < index; ++i)
					{
						if (m_listInventorySlot.Count <= i)
							m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).GetComponent<InventorySlot>());
						var slot = m_listInventorySlot[i];
						if (null != slot)
						{
							slot.gameObject.SetActive(true);
							if (bannerInfo.targetData.Count > i)
							{
								long code = bannerInfo.targetData[i];
								RelicItem tempItem = new RelicItem();
								if (tempItem.Load(code))
								{
									slot.SetItem(tempItem);
								}
								else
								{
									slot.Clear();
								}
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
	}
}

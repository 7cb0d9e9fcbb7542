/*
 * Fills the inherited gacha info grid with the skills on offer. Codes come from the player's
 * gachaSkill banner targets, or from the skillBannerList config when there are none. The grid
 * shows at least 10 slots. Each code is loaded into a SkillItem, and a slot is cleared when its
 * code fails to load or lies past the end of the list.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class GachaSkillInfoDialog : GachaItemInfoDialog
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
				BannerInfo bannerInfo = Singleton<Player>.Instance.GetBannerInfo("gachaSkill");
				List<long> targetList = new List<long>();
				if (bannerInfo != null && bannerInfo.targetData != null && bannerInfo.targetData.Count > 0) 
				{
					targetList = bannerInfo.targetData;
				}
				else
				{
					targetList = Singleton<CorgiStaticData>.Instance.GetConfigList("skillBannerList");
				}
				if (targetList != null)
				{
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
								SkillItem tempItem = new SkillItem();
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

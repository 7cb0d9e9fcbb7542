/*
 * Shows which equipment a dungeon can drop. SetSpecDungeonInfo loads the dungeon's drop codes and
 * fills in the name and reward icon. The OnSetSlot override of the inherited gacha info dialog
 * lays those codes out as inventory slots, and it reads m_listDropItems as the last
 * SetSpecDungeonInfo call left it.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
    public class DropItemInfoDialog : GachaItemInfoDialog
    {
        [SerializeField]
        UISprite m_spIcon;

        [SerializeField]
        UILabel m_lbDesc;

        /// <summary>
        /// Holds the drop codes of the last SetSpecDungeonInfo call. Each call replaces the list
        /// instead of merging into it.
        /// </summary>
        private List<long> m_listDropItems = new List<long>();

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.DropItemInfoDialog;

            base.Awake();

            SetCloseBasePopup(true);
        }

        public override void Open()
        {
            base.Open();
        }

        public void SetSpecDungeonInfo(long dungeonInfoCode)
        {
            m_listDropItems.Clear();

            // The codes are replaced even if the spec lookup below fails. In that case the
            // description and icon keep their earlier values.
            m_listDropItems = CorgiLogicHelper.GetDropItemCode(dungeonInfoCode);

            SpecDungeonInfo specDungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(dungeonInfoCode);
            if (specDungeonInfo == null)
                return;

            if (null != m_lbDesc)
            {
                m_lbDesc.text = specDungeonInfo.name;
            }

            if (null != m_spIcon)
            {
                m_spIcon.spriteName = specDungeonInfo.rewardIcon;
            }
        }

        protected override void OnSetSlot()
        {
            if (null != m_slotPrefab && null != m_slotTableRoot)
            {
                m_slotTableRoot.gameObject.SetActive(true);

                // At least 20 slots are shown and cleared, creating more as needed. Example: 25
                // drop codes prepare 25 slots, and 3 codes still prepare 20.
                int maxSlot = Mathf.Max(20, m_listDropItems.Count);

                for (int i = 0; i < maxSlot; ++i)
                {
                    if (m_listInventorySlot.Count <= i)
                    {
                        m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).
                            GetComponent<InventorySlot>());
                    }

                    InventorySlot slot = m_listInventorySlot[i];
                    if (null != slot)
                    {
                        slot.gameObject.SetActive(true);
                        slot.Clear();
                    }
                }

                // Only codes that resolve to equipment are kept, packed from slot 0. With 3
                // equipment codes, slots 0 to 2 get items and the rest stay cleared.
                List<SpecEquipInfo> listItem = new List<SpecEquipInfo>();
                for (int i = 0; i < m_listDropItems.Count; ++i)
                {
                    long code = m_listDropItems[i];
                    SpecEquipInfo t_sepcEquipInfo = CorgiLogicHelper.GetSpecEquipInfo(code);
                    if ( null != t_sepcEquipInfo)
                    {
                        listItem.Add(t_sepcEquipInfo);
                    }
                }

                for (int i = 0; i < listItem.Count; ++i)
                {
                    if (m_listInventorySlot.Count <= i)
                    {
                        m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).
                            GetComponent<InventorySlot>());
                    }

                    InventorySlot slot = m_listInventorySlot[i];
                    if (null != slot)
                    {
                        slot.gameObject.SetActive(true);

                        SpecEquipInfo equipItem = listItem[i];
                        if (equipItem != null)
                        {
                            slot.SetItem(equipItem);
                        }
                    }
                }
            }
        }
    }
}

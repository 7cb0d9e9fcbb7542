/*
 * Base dialog for gacha item info. Open hides the slot table and every pooled slot. OnOpenComplete
 * shows the table again, lets OnSetSlot fill the slots, then lays them out and resets the scroll
 * view. Subclasses override OnSetSlot; slots are made from m_slotPrefab on demand and kept for
 * reuse.
 */
using Corgi.GameLogic;
using Corgi.Spec;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
	public class GachaItemInfoDialog : DialogBase
	{
		[SerializeField] protected GameObject m_slotPrefab = null;
		[SerializeField] protected UITable m_slotTableRoot = null;

		/// <summary>
		/// Slots created so far; the list only grows.
		/// </summary>
		protected List<InventorySlot> m_listInventorySlot = new List<InventorySlot>();

		public override void Open()
		{
			base.Open();

			if (null != m_slotTableRoot)
			{
				m_slotTableRoot.gameObject.SetActive(false);
			}
			foreach (InventorySlot slot in m_listInventorySlot)
				slot.gameObject.SetActive(false);
		}

		public void ClickHelp()
		{
			Debug.Log("ClickHelp");
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			if (null != m_slotPrefab && null != m_slotTableRoot)
			{
				m_slotTableRoot.gameObject.SetActive(true);
				
				OnSetSlot();

				m_slotTableRoot.Reposition();
				UIScrollView scrollView = m_slotTableRoot.GetComponentInParent<UIScrollView>();
				if (scrollView != null)
				{
					scrollView.ResetPosition();
				}
			}
		}

		protected virtual void OnSetSlot()
		{
			if (null != m_slotPrefab && null != m_slotTableRoot)
			{
				m_slotTableRoot.gameObject.SetActive(true);

				// Default fill: 50 slots, each showing the same icon.
				for (int index = 0; index < 50; ++index)
				{
					if (m_listInventorySlot.Count <= index)
						m_listInventorySlot.Add(NGUITools.AddChild(m_slotTableRoot.gameObject, m_slotPrefab).GetComponent<InventorySlot>());
					var slot = m_listInventorySlot[index];
					if (null != slot)
					{
						slot.gameObject.SetActive(true);
						slot.SetIcon("icon_00000");
					}
				}
			}
		}
	}
}

/*
 * Shows the outcome of fusing items: Set fills a pool of pre-placed result slots from an
 * ItemChanges record, and Open and OnOpenComplete fade the result panel in. Set first clears and
 * hides every slot, then walks the added items and after them the updated items. Entries that
 * share a Code merge into one slot; otherwise an entry takes the next unused slot in order.
 * Updated stacks are shown as the gain since before the fuse, using originDustList keyed by item
 * Id. Close asks the game phase manager to check for and show achievements and feats.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;

namespace Corgi.UI
{
	public class FuseResultDialog : DialogBase
	{
		public UILabel labelDesc;
		public UIPanel resultPanel;
		public UIGrid grid;
		public List<FuseResultSlot> slotList = new List<FuseResultSlot>();

		protected override void Awake()
		{
			base.CorgiWidgetType = UIWidgetType.FuseResultDialog;
			base.Awake();
		}

		public override void Close()
		{
			base.Close();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
			Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
		}

		public override void Open()
		{
			if (resultPanel != null)
			{
				// The panel stays hidden while the open animation plays; OnOpenComplete makes it
				// visible again.
				resultPanel.alpha = 0f;
			}

			base.Open();
		}

		protected override void OnOpenComplete()
		{
			base.OnOpenComplete();

			resultPanel.alpha = 1f;
			SoundHelper.PlayUISound("sound_ui_fuse");
		}

		public void Set(ItemChanges itemChanges, Dictionary<string, int> originDustList, int fuseItemCount)
		{
			labelDesc.text = CorgiString.Format(GameDataString.GetString("DialogTextFuseResult"), fuseItemCount);

			foreach (var slot in slotList)
			{
				if (slot == null)
				{
					return;
				}

				slot.Clear();
				slot.gameObject.SetActive(false);
			}

			// Next free slot. It advances only when an entry gets a slot of its own, so merged
			// codes do not use up a slot.
			int itemIndex = 0;

			foreach (IInventoryItem addItem in itemChanges.AddItems)
			{
				// Is it already this item?
				bool findFlag = false;

				for (int i = 0; i < slotList.Count; i++)
				{
					if (slotList[i].CachedItem == null)
					{
						continue;
					}

					if (slotList[i].CachedItem.Code == addItem.Code)
					{
						findFlag = true;

						DustItem tempItem = slotList[i].CachedItem as DustItem;
						// Adds into the DustItem the slot already holds. For example, two added
						// entries of one code with stacks 3 and 2 show as one slot of 5.
						tempItem.CurStack += addItem.CurStack;

						slotList[i].gameObject.SetActive(true);
						slotList[i].Set(tempItem);
						break;
					}
				}

				if (!findFlag)
				{
					DustItem newItem = new DustItem();
					newItem.Load(addItem.Code);
					newItem.CurStack = addItem.CurStack;

					slotList[itemIndex].gameObject.SetActive(true);
					slotList[itemIndex].Set(newItem);
					itemIndex++;
				}
			}

			foreach (IInventoryItem updateItem in itemChanges.UpdateItems)
			{
				int curStack = updateItem.CurStack;

				if (originDustList.ContainsKey(updateItem.Id))
				{
					int originStack = originDustList[updateItem.Id];
					// Turns the absolute stack into the amount gained: 12 now with 10 before shows
					// 2. Ids missing from originDustList show their full stack.
					curStack -= originStack;
				}

				// Is it already this item?
				bool findFlag = false;

				for (int i = 0; i < slotList.Count; i++)
				{
					if (slotList[i].CachedItem == null)
					{
						continue;
					}

					if (slotList[i].CachedItem.Code == updateItem.Code)
					{
						findFlag = true;

						DustItem tempItem = slotList[i].CachedItem as DustItem;
						tempItem.CurStack += curStack;
						slotList[i].Set(tempItem);
						break;
					}
				}

				if (!findFlag)
				{
					if (updateItem.ItemType == InventoryItemType.SoulStone)
					{
						SoulStoneItem newItem = new SoulStoneItem();
						// Soul stones are shown without setting a stack count.
						newItem.Load(updateItem.Code);

						slotList[itemIndex].gameObject.SetActive(true);
						slotList[itemIndex].Set(newItem as SoulStoneItem);
						itemIndex++;
					}
					else
					{
						DustItem newItem = new DustItem();
						newItem.Load(updateItem.Code);
						newItem.CurStack = curStack;

						slotList[itemIndex].gameObject.SetActive(true);
						slotList[itemIndex].Set(newItem);
						itemIndex++;
					}
				}
			}

			grid.Reposition();

			resultPanel.GetComponent<UIScrollView>().ResetPosition();
		}
	}
}

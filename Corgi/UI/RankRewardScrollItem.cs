/*
 * Fills one row of a ranking-reward list: a rank banner, a rank label, a reward title and a fixed
 * row of inventory slots. Each of the three public setup methods takes a reward record, uses its
 * minimum rank for the banner and label, and builds the title from one of two localized format
 * strings. They then place rewards into rewardSlotList from the last slot toward the first, in the
 * order tickets, items, gem, and hide every slot left before them. The private helpers all
 * bounds-check the index and look reward data up in CorgiStaticData by code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Corgi.Spec;

namespace Corgi.UI
{
	public class RankRewardScrollItem : MonoBehaviour
	{
		public UILabel rankLabel;
		public UILabel rewardNameLabel;
		public UISprite bannerSprite;

		/// <summary>
		/// Slots are filled from the end of this list backwards, so its count sets how many rewards
		/// fit; rewards beyond that count are dropped.
		/// </summary>
		public List<InventorySlot> rewardSlotList = new List<InventorySlot>();

		/// <summary>
		/// Write-only; the banner sprite is chosen from the rank number, and the assignment is
		/// skipped when no banner sprite is assigned.
		/// </summary>
		public int RankBG
		{
			set
			{
				if (bannerSprite != null)
				{
					bannerSprite.spriteName = SpriteNameStringHelper.GetRankBannerSprite(value);
				}
			}
		}

		/// <summary>
		/// Write-only, like RankText's siblings; the assignment is skipped when the label is not
		/// assigned.
		/// </summary>
		public string RankText
		{
			set
			{
				if (rankLabel != null)
				{
					rankLabel.text = value;
				}
			}
		}

		public string RewardName
		{
			set
			{
				if (rewardNameLabel != null)
				{
					rewardNameLabel.text = value;
				}
			}
		}

		/// <summary>
		/// The rank label shows only the minimum rank followed by a line break and a tilde, for
		/// example 4 becomes "4", then "~" on the next line.
		/// </summary>
		public void SetRankRewardInfo(SpecRankingRewardInfo rankRewardInfo, SpecRewardSetInfo rewardSetInfo)
		{
			this.RankBG = rankRewardInfo.rankingRangeMin;
			this.RankText = CorgiString.Format("{0}\n~", rankRewardInfo.rankingRangeMin);

			// A single-rank record uses the one-argument format, a range uses the two-argument
			// one; if formatting throws, the title is set to null and slot setup still runs.
			try
			{
				if (rankRewardInfo.rankingRangeMin == rankRewardInfo.rankingRangeMax)
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardName"), rankRewardInfo.rankingRangeMin);
				}
				else
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardNameRange"), rankRewardInfo.rankingRangeMin, rankRewardInfo.rankingRangeMax);
				}
			}
			catch
			{
				this.RewardName = null;
			}

			// With a null reward set the slots keep whatever they showed before, since none are
			// filled or hidden.
			if (rewardSetInfo != null)
			{
				// Worked case with 4 slots, 1 ticket, 2 items and gem 50: the ticket goes to slot
				// 3, the items to 2 and 1, the gem to 0 and nothing is hidden; with gem 0, slot 0
				// is hidden instead.
				int nextSlotIndex = rewardSlotList.Count - 1;

				// 티켓
				if (rewardSetInfo.ticketList != null && rewardSetInfo.ticketList.Count > 0)
				{
					for (int i = 0; i < rewardSetInfo.ticketList.Count; i++)
					{
						// Stops once slot 0 has been used, so remaining tickets are not shown.
						if (nextSlotIndex < 0)
						{
							break;
						}

						long ticketCode = rewardSetInfo.ticketList[i];
						// Each ticket in this record type counts as a quantity of 1; SetRewardSlot
						// sets the icon and count and shows the slot, then SetRewardTicket hands
						// the ticket data to the same slot.
						SetRewardSlot(nextSlotIndex, GetTicketIcon(ticketCode), 1);
						SetRewardTicket(nextSlotIndex, ticketCode);
						--nextSlotIndex;
					}
				}

				// 아이템
				if (rewardSetInfo.itemList != null && rewardSetInfo.itemList.Count > 0)
				{
					for (int i = 0; i < rewardSetInfo.itemList.Count; i++)
					{
						if (nextSlotIndex < 0)
						{
							break;
						}

						List<long> dataList = rewardSetInfo.itemList[i];
						// Entries are expected as a code and an amount; any other length is
						// skipped without using up a slot.
						if (dataList.Count == 2)
						{
							long itemCode = dataList[0];
							int stack = (int)dataList[1];

							SetRewardItem(nextSlotIndex, itemCode, stack);
							--nextSlotIndex;
						}
					}
				}

				// 잼
				if (nextSlotIndex >= 0 && rewardSetInfo.gem > 0)
				{
					SetRewardSlot(nextSlotIndex, "icon_gem", rewardSetInfo.gem);
					--nextSlotIndex;
				}

				// 남는 슬롯은 비활성화시킵니다
				for (; nextSlotIndex >= 0; --nextSlotIndex)
				{
					SetActiveRewardSlot(nextSlotIndex, false);
				}
			}
		}

		/// <summary>
		/// Same layout steps as the other overload, for term-ranking records and their reward-set
		/// type.
		/// </summary>
		public void SetRankRewardInfo(SpecTermRankingRewardInfo rankRewardInfo, SpecRankingRewardSetInfo rewardSetInfo)
		{
			this.RankBG = rankRewardInfo.rankingRangeMin;
			this.RankText = CorgiString.Format("{0}\n~", rankRewardInfo.rankingRangeMin);

			try
			{
				if (rankRewardInfo.rankingRangeMin == rankRewardInfo.rankingRangeMax)
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardName"), rankRewardInfo.rankingRangeMin);
				}
				else
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardNameRange"), rankRewardInfo.rankingRangeMin, rankRewardInfo.rankingRangeMax);
				}
			}
			catch
			{
				this.RewardName = null;
			}

			if (rewardSetInfo != null)
			{
				int nextSlotIndex = rewardSlotList.Count - 1;

				// 티켓
				if (rewardSetInfo.ticketList != null && rewardSetInfo.ticketList.Count > 0)
				{
					for (int i = 0; i < rewardSetInfo.ticketList.Count; i++)
					{
						if (nextSlotIndex < 0)
						{
							break;
						}

						long ticketCode = rewardSetInfo.ticketList[i];
						SetRewardSlot(nextSlotIndex, GetTicketIcon(ticketCode), 1);
						SetRewardTicket(nextSlotIndex, ticketCode);
						--nextSlotIndex;
					}
				}

				// 아이템
				if (rewardSetInfo.itemList != null && rewardSetInfo.itemList.Count > 0)
				{
					for (int i = 0; i < rewardSetInfo.itemList.Count; i++)
					{
						if (nextSlotIndex < 0)
						{
							break;
						}

						List<long> dataList = rewardSetInfo.itemList[i];
						if (dataList.Count == 2)
						{
							long itemCode = dataList[0];
							int stack = (int)dataList[1];

							SetRewardItem(nextSlotIndex, itemCode, stack);
							--nextSlotIndex;
						}
					}
				}

				// 잼
				if (nextSlotIndex >= 0 && rewardSetInfo.gem > 0)
				{
					SetRewardSlot(nextSlotIndex, "icon_gem", rewardSetInfo.gem);
					--nextSlotIndex;
				}

				// 남는 슬롯은 비활성화시킵니다
				for (; nextSlotIndex >= 0; --nextSlotIndex)
				{
					SetActiveRewardSlot(nextSlotIndex, false);
				}
			}
		}

		/// <summary>
		/// Guild records carry their rewards directly, and their tickets are code and count pairs,
		/// so a ticket's quantity comes from the data instead of being fixed at 1.
		/// </summary>
		public void SetGuildRankingReward(SpecGuildRankingRewardInfo rankRewardInfo)
		{
			this.RankBG = rankRewardInfo.rankingRangeMin;
			this.RankText = CorgiString.Format("{0}\n~", rankRewardInfo.rankingRangeMin);

			try
			{
				if (rankRewardInfo.rankingRangeMin == rankRewardInfo.rankingRangeMax)
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardName"), rankRewardInfo.rankingRangeMin);
				}
				else
				{
					this.RewardName = CorgiString.Format(GameDataString.GetString("rankingRewardNameRange"), rankRewardInfo.rankingRangeMin, rankRewardInfo.rankingRangeMax);
				}
			}
			catch
			{
				this.RewardName = null;
			}

			if (rankRewardInfo != null)
			{
				int nextSlotIndex = rewardSlotList.Count - 1;

				// 티켓
				if (rankRewardInfo.ticket != null && rankRewardInfo.ticket.Count > 0)
				{
					for (int i = 0; i < rankRewardInfo.ticket.Count; i++)
					{
						if (nextSlotIndex < 0)
						{
							break;
						}

						List<long> dataList = rankRewardInfo.ticket[i];
						if (dataList.Count == 2)
						{
							long ticketCode = dataList[0];
							int count = (int)dataList[1];

							SetRewardSlot(nextSlotIndex, GetTicketIcon(ticketCode), count);
							SetRewardTicket(nextSlotIndex, ticketCode);
							--nextSlotIndex;
						}
					}
				}

				// 아이템
				if (rankRewardInfo.item != null && rankRewardInfo.item.Count > 0)
				{
					for (int i = 0; i < rankRewardInfo.item.Count; i++)
					{
						if (nextSlotIndex < 0)
						{
							break;
						}

						List<long> dataList = rankRewardInfo.item[i];
						if (dataList.Count == 2)
						{
							long itemCode = dataList[0];
							int stack = (int)dataList[1];

							SetRewardItem(nextSlotIndex, itemCode, stack);
							--nextSlotIndex;
						}
					}
				}

				// 잼
				if (nextSlotIndex >= 0 && rankRewardInfo.gem > 0)
				{
					SetRewardSlot(nextSlotIndex, "icon_gem", rankRewardInfo.gem);
					--nextSlotIndex;
				}

				// 남는 슬롯은 비활성화시킵니다
				for (; nextSlotIndex >= 0; --nextSlotIndex)
				{
					SetActiveRewardSlot(nextSlotIndex, false);
				}
			}
		}

		/// <summary>
		/// Sets the icon name and count and shows the slot; returns false without changes when the
		/// index is out of range or the slot entry is null.
		/// </summary>
		private bool SetRewardSlot(int slotIndex, string iconName, int stack)
		{
			if (slotIndex < 0 || slotIndex >= rewardSlotList.Count)
			{
				return false;
			}

			InventorySlot inventorySlot = this.rewardSlotList[slotIndex];
			if (inventorySlot != null)
			{
				inventorySlot.SetIcon(iconName);
				inventorySlot.Stack = stack;
				inventorySlot.gameObject.SetActive(true);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Looks the item up by code in the itemInfo table; when the lookup gives no SpecItemInfo
		/// or the slot is null, the slot is left as it was.
		/// </summary>
		private void SetRewardItem(int slotIndex, long itemCode, int stack)
		{
			if (slotIndex < 0 || slotIndex >= rewardSlotList.Count)
			{
				return;
			}

			SpecItemInfo itemInfo = CorgiStaticData.Instance.GetData("itemInfo", itemCode) as SpecItemInfo;
			InventorySlot inventorySlot = this.rewardSlotList[slotIndex];

			if (inventorySlot != null && itemInfo != null)
			{
				// stackCount is set before SetItem so the item handed to the slot already carries
				// this reward's count, then restored because the record is shared static data.
				var previousStackCount = itemInfo.stackCount;
				itemInfo.stackCount = stack;
				inventorySlot.SetItem(itemInfo);
				itemInfo.stackCount = previousStackCount;
				// Stack is written again after SetItem so the slot shows this reward's count.
				inventorySlot.Stack = stack;
				inventorySlot.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Only passes the ticket data to the slot; it does not show the slot, so it runs after
		/// SetRewardSlot, which does.
		/// </summary>
		private void SetRewardTicket(int slotIndex, long ticketCode)
		{
			if (slotIndex < 0 || slotIndex >= rewardSlotList.Count)
			{
				return;
			}

			// A direct cast, so data of another type at this code throws instead of giving null.
			SpecShopTicketSetInfo specTicketInfo = (SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", ticketCode);
			InventorySlot inventorySlot = this.rewardSlotList[slotIndex];

			if (inventorySlot != null)
			{
				inventorySlot.SetItem(specTicketInfo);
			}
		}

		private void SetActiveRewardSlot(int slotIndex, bool active)
		{
			if (slotIndex < 0 || slotIndex >= rewardSlotList.Count)
			{
				return;
			}

			InventorySlot inventorySlot = this.rewardSlotList[slotIndex];
			if (inventorySlot != null)
			{
				inventorySlot.gameObject.SetActive(active);
			}
		}

		private string GetItemIcon(long itemCode)
		{
			SpecItemInfo itemInfo = CorgiStaticData.Instance.GetData("itemInfo", itemCode) as SpecItemInfo;
			return (itemInfo == null) ? null : itemInfo.iconName;
		}

		/// <summary>
		/// Returns null when the lookup finds nothing; that null is then passed on to SetRewardSlot
		/// as the icon name.
		/// </summary>
		private string GetTicketIcon(long ticketCode)
		{
			SpecShopTicketSetInfo specTicketInfo = (SpecShopTicketSetInfo)CorgiStaticData.Instance.GetData("shopTicketSetInfo", ticketCode);
			return (specTicketInfo == null) ? null : specTicketInfo.icon;
		}
	}
}

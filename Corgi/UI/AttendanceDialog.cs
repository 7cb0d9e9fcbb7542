/*
 * Shows the daily attendance reward calendar and claims today's reward. Init checks whether the
 * player's last daily reward came before the latest server reset and, if so, asks the server for
 * it. The response callback then fills the slot grid from the loginReward static data, marks and
 * highlights today's entry, and opens the dialog. _isInit is set only once the grid has been
 * filled, so later Init calls return false without clearing the slots or sending another request.
 * _isWaitingResponce stays true from sending the request until its callback runs.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;

namespace Corgi.UI
{
    public class AttendanceDialog : DialogBase
    {
		/// <summary>
		/// Slots per row; GetSlot splits a flat reward index into a row of slotListGroup and a
		/// position inside that row.
		/// </summary>
		const int NUM_IN_ROW = 7;
		/// <summary>
		/// Length of the reward cycle; with seven slots per row this fills four rows.
		/// </summary>
		const int MAX_DAILY_REWARD_COUNT = 28;
        
		[UnityEngine.SerializeField]
		protected AttendanceRewardSlot todayRewardSlot;

		[UnityEngine.SerializeField]
		protected UILabel totdayRewardMessageLabel;

		[UnityEngine.SerializeField]
		protected System.Collections.Generic.List<SlotList> slotListGroup = new System.Collections.Generic.List<SlotList>();

		protected bool _isInit;
		protected bool _isWaitingResponce;

		public bool IsWaitingResponce { get { return _isWaitingResponce; } }

        protected override void Awake()
        {
			CorgiWidgetType = UIWidgetType.AttendanceRewardDialog;

			base.Awake();
        }

		public bool Init()
		{
			if(_isInit)
			{
				return false;
			}

			ClearSlots();

			var vipInfo = Singleton<Player>.Instance.VipStateInfo;
			
			// A request is sent only when the last reward came before the most recent reset, and
			// only in that case does Init return true.
			if(vipInfo.dailyRewardTimestamp < CorgiTime.pastResetServerTimestamp)
			{
				RequestGetDailyReward();
				return true;
			}
			return false;
		}
		
		private bool SetDailyReward(bool getRewardNow)
		{
			Active = true;
			var slotIndex = 0;
			var dailyRewardSequence = Singleton<Player>.Instance.VipStateInfo.dailyRewardSequence;
			// A sequence of zero or less leaves the dialog active but unfilled, with _isInit still
			// unset.
			if(dailyRewardSequence <= 0)
			{
				return false;
			}
			// Wraps the sequence into 1..28: 28 stays 28, 29 becomes 1, and 57 also becomes 1.
			dailyRewardSequence = (dailyRewardSequence - 1) % MAX_DAILY_REWARD_COUNT + 1;
            var specLoginRewardGroup = Singleton<CorgiStaticData>.Instance.GetData("loginReward");

			foreach (Corgi.Spec.StaticSpecData staticSpecData in specLoginRewardGroup)
			{
				// Only SpecLoginReward entries advance slotIndex, so the order of the static data
				// decides which day each slot shows.
				var specLoginReward = staticSpecData as SpecLoginReward;
				if(null != specLoginReward)
				{
					// When no slot exists for this index, nothing is drawn for it, but the index
					// still advances.
					AttendanceRewardSlot slot = GetSlot(slotIndex);
					if(null != slot)
					{
						slot.SetSlot(slotIndex+1, dailyRewardSequence, specLoginReward);
					}

					// slotIndex is zero-based and the sequence is one-based, so the entry at index
					// 2 is day 3.
					if(slotIndex + 1 == dailyRewardSequence)
					{
						slot.todayMarkSprite.SetActive(true);
						if(null != todayRewardSlot)
						{
							todayRewardSlot.SetSlot(slotIndex+1, dailyRewardSequence, specLoginReward);
							todayRewardSlot.SetVisibleTagSprite(false);

							if(getRewardNow)
							{
								// With getRewardNow, the today slot starts at zero scale before
								// Emphasize runs on it.
								todayRewardSlot.transform.localScale = UnityEngine.Vector3.zero;
								todayRewardSlot.Emphasize(4.0f, 0.5f);
							}
						}

						if(null != totdayRewardMessageLabel)
						{
							var loginRewardName = GetLoginRewardName(specLoginReward);
							totdayRewardMessageLabel.text = CorgiString.Format(GameDataString.GetString("LoginRewardTodayGet"), dailyRewardSequence, loginRewardName);
						}
					}
					++slotIndex;
				}
			}
			_isInit = true;
			return true;
		}

		private void ClearSlots()
		{
			foreach (SlotList slotList in slotListGroup)
			{
				if(null != slotList)
				{
					slotList.Clear();
				}
			}
		}

		/// <summary>
		/// Builds the reward's display text by type. Gold, gems and FP show the amount with a
		/// localized unit; items, tickets and stamina potions show the label of their looked-up
		/// spec. A missing spec or an unhandled type returns null.
		/// </summary>
		private string GetLoginRewardName(SpecLoginReward specLoginReward)
		{
			string name = null;
			switch(specLoginReward.type)
			{
			case LoginRewardType.Gold:
				name = CorgiString.Format(GameDataString.GetString("PackageItemGoldInfo"), specLoginReward.amount);
				break;
			case LoginRewardType.Gem:
				name = CorgiString.Format("{0} {1}", specLoginReward.amount, GameDataString.GetString("Gem"));
				break;
			case LoginRewardType.Fp:
				name = CorgiString.Format("{0} {1}", specLoginReward.amount, GameDataString.GetString("FP"));
				break;
			case LoginRewardType.Item:
				SpecItemInfo specItemInfo = (Corgi.Spec.SpecItemInfo)Singleton<CorgiStaticData>.Instance.GetData("itemInfo", specLoginReward.itemCode);
				if(null != specItemInfo)
				{
					name = specItemInfo.name;
				}
				break;
			case LoginRewardType.Ticket:
				SpecShopTicketSetInfo specShopTicket = (Corgi.Spec.SpecShopTicketSetInfo)Singleton<CorgiStaticData>.Instance.GetData("shopTicketSetInfo", specLoginReward.itemCode);
				if(null != specShopTicket)
				{
					name = specShopTicket.label;
				}
				break;
			case LoginRewardType.Stamina:
				SpecShopStaminaPotionInfo specShopStaminaPotionInfo = (Corgi.Spec.SpecShopStaminaPotionInfo)Singleton<CorgiStaticData>.Instance.GetData("shopStaminaPotionInfo", specLoginReward.itemCode);
				if(null != specShopStaminaPotionInfo)
				{
					name = specShopStaminaPotionInfo.label;
				}
				break;
			}
			return name;
		}

		private AttendanceRewardSlot GetSlot(int index)
		{
			// Index 9 gives row 1, position 2. Returns null when the row is outside slotListGroup,
			// the row is null, or the slot is not an AttendanceRewardSlot.
			var slotListIndex = index / NUM_IN_ROW;
			var slotIndex = index % NUM_IN_ROW;
			if(slotListIndex < slotListGroup.Count)
			{
				var slotList = slotListGroup[slotListIndex];
				if(null != slotList)
				{
					var baseSlot = slotList.GetSlot(slotIndex);
					return baseSlot as AttendanceRewardSlot;
				}
			}
			return null;
		}

		public void RequestGetDailyReward()
		{
			_isWaitingResponce = true;
			Singleton<CorgiClient>.Instance.Request(new UserGetDailyReward(OnUserGetDailyRewardCallback));
		}

		private void OnUserGetDailyRewardCallback(CorgiRequest req)
		{
			// The waiting flag is cleared before the result check, so a failed request also ends
			// the wait; on failure nothing is shown.
			_isWaitingResponce = false;
			if(null == req || false == req.IsOk)
			{
				return;
			}
			//활성화 한다.
			Active = true;
			// The new tag and Open run only when the grid was filled; the guild mission data is
			// loaded from the response either way.
			if(SetDailyReward(true))
			{
				Singleton<NewTagIconManager>.Instance.ShowNew(NewTagIconType.Attendance);
				Open();
			}
			Singleton<GuildManager>.Instance.guildContributeMissions.Load(req.Response["result"]);
		}
    }
}

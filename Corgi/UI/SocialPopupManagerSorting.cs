using System.Collections.Generic;
using Corgi.GameLogic;

namespace Corgi.UI
{
	public partial class SocialPopupManager : DialogBase, ISlotItemFriendContainer
	{
		/// <summary>
		/// The friend list orders in the order of the sort popup's items.
		/// </summary>
		private static readonly SocialSortType[] FriendSortTypeList = new SocialSortType[]
		{
			SocialSortType.LastelyConnectionOrder,
			SocialSortType.AgainstLastelyConnectionOrder,
			SocialSortType.CSHighOrder,
			SocialSortType.CSLowOrder,
			SocialSortType.LevelHighOrder,
			SocialSortType.FriendRegistrationOrder,
			SocialSortType.FriendRegistrationOrderReverse,
			SocialSortType.ClassTypeOrder,
			SocialSortType.ClassTypeOrderReverse,
		};

		/// <summary>
		/// Fills the sort popup and selects the order saved in the options (the first one when the
		/// saved order is not listed).
		/// </summary>
		private void SetFriendSocialSortingTypeList()
		{
			if (friendSortingTypePopupList == null)
			{
				return;
			}

			friendSortingTypePopupList.items.Clear();
			foreach (SocialSortType sortType in FriendSortTypeList)
			{
				friendSortingTypePopupList.items.Add(GameDataString.GetString("SocialSort" + sortType.ToString(), sortType.ToString()));
			}

			int index = System.Array.IndexOf(FriendSortTypeList, OptionManager.Instance.FriendSortType);
			friendSortingTypePopupList.value = friendSortingTypePopupList.items[index < 0 ? 0 : index];
		}

		/// <summary>
		/// The order chosen in the sort popup; the saved option when there is no popup.
		/// </summary>
		private SocialSortType GetFriendSocialSortingType()
		{
			if (friendSortingTypePopupList == null || friendSortingTypePopupList.items == null)
			{
				return OptionManager.Instance.FriendSortType;
			}

			int index = friendSortingTypePopupList.items.IndexOf(friendSortingTypePopupList.value);
			if (index < 0 || index >= FriendSortTypeList.Length)
			{
				return OptionManager.Instance.FriendSortType;
			}
			return FriendSortTypeList[index];
		}
	}
}

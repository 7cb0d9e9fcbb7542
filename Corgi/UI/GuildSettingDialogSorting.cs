using System;
using System.Collections.Generic;

namespace Corgi.UI
{
	public partial class GuildSettingDialog
	{
		/// <summary>
		/// Fills the member sort drop-down with the sort names, in GuildMemberSortType order
		/// without None, the first time; a choice made earlier is kept.
		/// </summary>
		private void SetGuildMemberSocialSortingTypeList()
		{
			if(guildSortingTypePopupList == null)
				return;

			if(guildSortingTypePopupList.items == null)
				guildSortingTypePopupList.items = new List<string>();

			if(guildSortingTypePopupList.items.Count > 0)
				return;

			foreach(GuildMemberSortType sortType in Enum.GetValues(typeof(GuildMemberSortType)))
			{
				if(sortType == GuildMemberSortType.None)
					continue;
				guildSortingTypePopupList.items.Add(GameDataString.GetGuildMemberSortTypeName(sortType));
			}

			guildSortingTypePopupList.value = guildSortingTypePopupList.items[0];
		}

		/// <summary>
		/// The sort type whose name the drop-down shows; AuthOrder until the list is filled.
		/// </summary>
		private GuildMemberSortType GetGuildMemberSocialSortingType()
		{
			if(guildSortingTypePopupList != null && guildSortingTypePopupList.value != null)
			{
				foreach(GuildMemberSortType sortType in Enum.GetValues(typeof(GuildMemberSortType)))
				{
					if(GameDataString.GetGuildMemberSortTypeName(sortType) == guildSortingTypePopupList.value)
						return sortType;
				}
			}
			return GuildMemberSortType.AuthOrder;
		}
	}
}

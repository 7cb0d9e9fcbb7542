/*
 * Applies parsed server results to the Player singleton, then updates "new" badge markers through
 * NewTagIconManager and sets invalidation flags on GamePhaseManager. Request classes call these
 * static helpers from their PostProcess overrides and pass a JSON fragment of the response. Each
 * Update method first lets Player, or its achievement, feat or abyss object, take in the data,
 * then decides from the outcome which badges to show or hide. The Check methods read only current
 * Player state and toggle badges without any server input.
 */
using UnityEngine;

using Corgi.GameLogic;
using Corgi.UI;

namespace Corgi.Protocol
{
	internal static class ApiPostProcessor
	{
		/// <summary>
		/// Returns the ItemChanges built by Player so calling requests can expose it to their
		/// callbacks.
		/// </summary>
		public static ItemChanges UpdateItemChanges(JSONObject itemChanges)
		{
			ItemChanges changes = Player.Instance.UpdateItemChanges(itemChanges);
			// Inventory badges are only ever shown here, never hidden, so a response that only
			// removes items leaves them as they were.
			if( changes.AddItems.Count > 0)
			{
				NewTagIconManager.Instance.ShowNew(NewTagIconType.InventoryButton );

				NewTagIconManager.Instance.ShowNew(NewTagIconType.Inventory_Cat );

				NewTagIconManager.Instance.ShowNew(NewTagIconType.Inventory_Push );

				// Each added item lights one category badge: Equip lights the weapon tab,
				// StoryItem the item tab, and every other type the card tab. For example, one
				// Equip item plus two items of another type shows the weapon and card badges.
				foreach( IInventoryItem item in changes.AddItems)
				{
					if( item.ItemType == InventoryItemType.Equip )
						NewTagIconManager.Instance.ShowNew(NewTagIconType.Inventory_Weapon );
					else if( item.ItemType == InventoryItemType.StoryItem)
						NewTagIconManager.Instance.ShowNew(NewTagIconType.Inventory_Item );
					else
						NewTagIconManager.Instance.ShowNew(NewTagIconType.Inventory_Card );
				}
			}

			// Runs after Player has applied the changes, so the count checked against the maximum
			// already includes the new items.
			CheckUpdateInventoryFull();

			GamePhaseManager.Instance.CheckInvalidateInventory(changes);

			return changes;
		}

		/// <summary>
		/// Shows the full badge once the count reaches or passes the maximum (50 of 50 shows it, 49
		/// of 50 hides it). Returns true in both cases.
		/// </summary>
		public static bool CheckUpdateInventoryFull()
		{
			if( Player.Instance.InventoryMaxCount <= Player.Instance.InventoryCount )
				NewTagIconManager.Instance.ShowNew( NewTagIconType.GNB_Character_InventoryFull );
			else
				NewTagIconManager.Instance.HideNew( NewTagIconType.GNB_Character_InventoryFull );

			return true;
		}

		/// <summary>
		/// Stops at the first non-null character whose upgrade condition holds and shows the sortie
		/// badge. Null entries are skipped, and only when no character qualifies is the badge
		/// hidden and false returned.
		/// </summary>
		public static bool CheckCanAllCharacterUpgrade()
		{
			foreach( CharacterItem charItem in Player.Instance.CharList )
			{
				if( charItem != null )
				{
					CharacterUpgradeCondition upgradeCondition = charItem.GetCharacterUpgradeCondition();
					if( upgradeCondition.bIsCondition == true )
					{
						NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_CharacterSortie );
						return true;
					}
				}
			}

			NewTagIconManager.Instance.HideNew( NewTagIconType.GameMenu_CharacterSortie );

			return false;
		}

		/// <summary>
		/// A null character returns false without touching the upgrade badge.
		/// </summary>
		public static bool CheckCanCharacterUpgrade( CharacterItem i_char )
		{
			if( i_char == null )
				return false;

			CharacterUpgradeCondition upgradeCondition = i_char.GetCharacterUpgradeCondition();
			if( upgradeCondition.bIsCondition == true )
			{
				NewTagIconManager.Instance.ShowNew( NewTagIconType.GNB_Character_Upgrade );
				return true;
			}
			else
			{
				NewTagIconManager.Instance.HideNew( NewTagIconType.GNB_Character_Upgrade );
			}
			return false;
		}

		/// <summary>
		/// Also flags resources for refresh so resource displays pick up the reward.
		/// </summary>
		public static ResourceResult UpdateRewardResult(JSONObject rewardResult)
		{
			ResourceResult result = Player.Instance.UpdateRewardResult(rewardResult);
			GamePhaseManager.Instance.InvalidateResource = true;
			return result;
		}

		/// <summary>
		/// Flags resources for refresh in the same way as a reward, after Player has subtracted the
		/// consumed amounts.
		/// </summary>
		public static ResourceResult UpdateConsumeResult(JSONObject consumeResult)
		{
			ResourceResult result = Player.Instance.UpdateConsumeResult(consumeResult);
			GamePhaseManager.Instance.InvalidateResource = true;
			return result;
		}

		/// <summary>
		/// Only shows badges and never hides them when nothing is pending. Missing achievement data
		/// or a missing list returns false.
		/// </summary>
		public static bool CheckUpdateAchievement()
		{
			if(Player.Instance.Achievement == null || Player.Instance.Achievement.AchievementList == null)
				return false;

			for( int nIndex = 0; nIndex < Player.Instance.Achievement.AchievementList.Count; ++nIndex)
			{
				AchievementState state = Player.Instance.Achievement.AchievementList[nIndex];
				// An entry is pending when it is accomplished but not yet rewarded, and one such
				// entry is enough to show the badges.
				if( state != null && state.Accomplished == true && state.Rewarded == false)
				{
					NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_Menu );
					NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_Quest );
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reads Player.Instance.Achievement directly, without the null check that
		/// CheckUpdateAchievement makes.
		/// </summary>
		public static bool UpdateAchievement(JSONObject json)
		{
			bool bUpdated = Player.Instance.Achievement.UpdateAchievement(json);

			if( bUpdated )
			{
				NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_Menu );
				NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_Quest );
			}

			return bUpdated;
		}

		public static bool UpdateFeat(JSONObject json)
		{
			bool bUpdated = Player.Instance.UpdateAccomplishFeats.Load(json);

			if( bUpdated )
			{
				NewTagIconManager.Instance.ShowNew( NewTagIconType.GameMenu_Menu );
				NewTagIconManager.Instance.ShowNew( NewTagIconType.FeatButton );
			}
			
			return bUpdated;
		}

		/// <summary>
		/// Returns true in every case, whatever Load does with the data.
		/// </summary>
		public static bool UpdateAbyssInfo(JSONObject json)
		{
			Player.Instance.AbyssInfo.Load(json);
			return true;
		}

	}
}

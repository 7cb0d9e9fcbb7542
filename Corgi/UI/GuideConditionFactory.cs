/*
 * Builds guide condition objects from a GuideConditionType and its string parameters. The params
 * overload copies the strings into a list and hands it to the list overload. That overload picks
 * the concrete condition class through one if/else branch per type, calls Parse with the type and
 * list, and returns the instance. Every branch treats a false Parse as a data error: it calls
 * DebugUtils.Assert(false) and returns null. A type with no branch is logged as an error,
 * asserted, and also returns null, so callers must be ready for a null condition.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Corgi.UI
{
	/// <summary>
	/// Guide condition factory.
	/// </summary>
	public static class GuideConditionFactory
	{
		#region etc method
		/// <summary>
		/// Create the specified ConditionType and paramter.
		/// </summary>
		/// <param name="guideConditionType">guideConditionType</param>
		/// <param name="args">args</param>
		public static IGuideCondition Create(GuideConditionType guideConditionType, params string[] args)
		{
			// 1. create param list.
			List<string> paramList = new List<string>();
			
			// 2. fetch param data and put param to list.
			if (args == null)
			{ }
			else
			{
				// A null args array is handled like no arguments and gives an empty list. Each
				// element, including null strings, is copied in order, so parameter positions
				// match those in args.
				for (int i = 0; i < args.Length; ++i)
				{
					paramList.Add(args[i]);
				}
			}

			// 3. create guide condition.
			return Create(guideConditionType, paramList);
		}

		/// <summary>
		/// Create the specified ConditionType and paramList.
		/// </summary>
		/// <param name="guideConditionType">guideConditionType</param>
		/// <param name="paramList">paramList</param>
		public static IGuideCondition Create(GuideConditionType guideConditionType, List<string> paramList)
		{
			// Dungeon Clear Condition.
			if (guideConditionType == GuideConditionType.DungeonClear)
			{
				// Every branch follows the same pattern: a fresh instance per call, then Parse
				// decides whether the parameters are acceptable before the object is handed out.
				GuideConditionDungeonClear guideConditionDungeonClear = new GuideConditionDungeonClear();
				
				if (guideConditionDungeonClear.Parse(guideConditionType, paramList))
				{ }
				else
				{
					// Parse returned false, so the object, whose fields Parse may have partly set,
					// is dropped and null is returned in its place.
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideConditionDungeonClear;
			}
			// Dungeon Select Condition.
			else if (guideConditionType == GuideConditionType.DungeonSelect)
			{
				// DungeonSelect, RequestError, HaveNewMail and the other branches down to
				// CompleteGuide differ only in the class constructed. Their parameter rules live
				// in those classes' Parse overrides.
				GuideConditionDungeonSelect guideConditionDungeonSelect = new GuideConditionDungeonSelect();
				
				if (guideConditionDungeonSelect.Parse(guideConditionType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideConditionDungeonSelect;
			}
			// Error Condition.
			else if (guideConditionType == GuideConditionType.RequestError)
			{
				GuideConditionRequestError guideConditionRequestError = new GuideConditionRequestError();

				if (guideConditionRequestError.Parse(guideConditionType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideConditionRequestError;
			}
			// new mail receive condition.
			else if (guideConditionType == GuideConditionType.HaveNewMail)
			{
				GuideConditionHaveNewMail guideConditionRecieveNewMail = new GuideConditionHaveNewMail();
				
				if (guideConditionRecieveNewMail.Parse(guideConditionType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideConditionRecieveNewMail;
			}
			// Periodic towar open Condition.
			else if (guideConditionType == GuideConditionType.PeriodicDungeonOpen)
			{
				GuideConditionPeriodicDungeonOpen guideConditionPeriodicDungeonOpen = new GuideConditionPeriodicDungeonOpen();
				
				if (guideConditionPeriodicDungeonOpen.Parse(guideConditionType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideConditionPeriodicDungeonOpen;
			}
			// Lucky guide type.
			else if (guideConditionType == GuideConditionType.Lucky)
			{
				GuideConditionLucky guideConditionLucky = new GuideConditionLucky();
				
				if (guideConditionLucky.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return guideConditionLucky;
			}
			// Low Health Guide Type
			else if (guideConditionType == GuideConditionType.HPUnderPercent)
			{
				GuideConditionHPUnderPercent guideConditionHPUnderPercent = new GuideConditionHPUnderPercent();
				
				if (guideConditionHPUnderPercent.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return guideConditionHPUnderPercent;
			}
			// Mezzanine update guide type
			else if (guideConditionType == GuideConditionType.MezUpdate)
			{
				GuideConditionMezUpdate guideConditionMezUpdate = new GuideConditionMezUpdate();
				
				if (guideConditionMezUpdate.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return guideConditionMezUpdate;
			}
			// Players can't do any business matters
			else if (guideConditionType == GuideConditionType.Disable)
			{
				GuideConditionDisable guideConditionDisable = new GuideConditionDisable();
				
				if (guideConditionDisable.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return guideConditionDisable;
			}
			// Players can't do any business matters
			else if (guideConditionType == GuideConditionType.DISABLE4COMBAT)
			{
				// DISABLE4COMBAT reuses GuideConditionDisable and passes
				// GuideConditionType.Disable to Parse instead of its own type, so the object is
				// parsed exactly as a Disable condition would be.
				GuideConditionDisable guideConditionDisable = new GuideConditionDisable();
				
				if (guideConditionDisable.Parse(GuideConditionType.Disable, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return guideConditionDisable;
			}
			// Clear Reward
			else if (guideConditionType == GuideConditionType.GetDungeonClearReward)
			{
				GuideConditionDugeonClearReward GDCR = new GuideConditionDugeonClearReward();
				
				if (GDCR.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GDCR;
			}
			// ActiveCharacterLevelOver
			else if (guideConditionType == GuideConditionType.ActiveCharacterLevelOver)
			{
				GuideConditionActiveCharacterLevelOver GACLO = new GuideConditionActiveCharacterLevelOver();
				
				if (GACLO.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GACLO;
			}
			// VIP Rank condition
			else if (guideConditionType == GuideConditionType.VIPRankOver)
			{
				GuideConditionVIPRankOver GVIPRankOver = new GuideConditionVIPRankOver();
				
				if (GVIPRankOver.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GVIPRankOver;
			}
			else if (guideConditionType == GuideConditionType.QualifyCharacterUpgrade)
			{
				GuideConditionQualifyCharacterUpgrade GCharUpgrade = new GuideConditionQualifyCharacterUpgrade();
				if (GCharUpgrade.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCharUpgrade;
			}
			// Jump From Continuous Dungeon Condition
			else if (guideConditionType == GuideConditionType.HaveContinuous)
			{
				GuideConditionHaveContinuous GHaveContinuous = new GuideConditionHaveContinuous();
				if (GHaveContinuous.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GHaveContinuous;
			}
			// Current Stage Turn
			else if (guideConditionType == GuideConditionType.StageTurn)
			{
				GuideConditionStageTurn GStageTurn = new GuideConditionStageTurn();
				if (GStageTurn.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GStageTurn;
			}
			else if (guideConditionType == GuideConditionType.SkillUsed)
			{
				GuideConditionSkillUsed GSkillUsed = new GuideConditionSkillUsed();
				if (GSkillUsed.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GSkillUsed;
			}
			else if (guideConditionType == GuideConditionType.CompleteGuide)
			{
				GuideConditionCompleteGuide GCompleteGuide = new GuideConditionCompleteGuide();
				if (GCompleteGuide.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCompleteGuide;
			}
			// check can explore
			else if (guideConditionType == GuideConditionType.CanExplore)
			{
				GuideConditionCanExplore GCanExplore = new GuideConditionCanExplore();
				if (GCanExplore.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCanExplore;
			}
			// 시즌 2 장비를 가진 경우
			else if (guideConditionType == GuideConditionType.EquipS2InEquipDialog)
			{
				// GCEquipS2InEquipDialog turns a missing or unreadable flag into false rather than
				// failing, so this branch returns null only if the base Parse rejects the list.
				GCEquipS2InEquipDialog GCEquipS2 = new GCEquipS2InEquipDialog();
				if (GCEquipS2.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCEquipS2;
			}
			// 던젼을 클리어했는지
			else if (guideConditionType == GuideConditionType.DungeonProcessClear)
			{
				// Needs exactly one positive whole-number dungeon code. An empty list, extra
				// entries, non-numeric text or a code of 0 make Parse return false, and this
				// branch then returns null.
				GuideConditionDungeonProcessClear GCDPC = new GuideConditionDungeonProcessClear();
				if (GCDPC.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCDPC;
			}
			// 인벤토리 아이템을 소유하고 있는 지 - 아이템 타입
			else if (guideConditionType == GuideConditionType.HaveInventoryItemType)
			{
				// Accepts exactly one name: an InventoryItemType name, or an EquipType name that
				// switches the condition to equip-type lookup. Any other number of parameters
				// returns null here.
				GuideConditionHaveInventoryItemType GCHInvenItemType = new GuideConditionHaveInventoryItemType();
				if (GCHInvenItemType.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCHInvenItemType;
			}
			// 인벤토리 아이템을 소유하고 있는 지 - 아이템 코드
			else if (guideConditionType == GuideConditionType.HaveInventoryItemCode)
			{
				// Uses the same single-positive-code rule as the dungeon-process branch. The code
				// is later checked against both inventory stacks and relic stacks.
				GuideConditionHaveInventoryItemCode GCHInvenItemCode = new GuideConditionHaveInventoryItemCode();
				if (GCHInvenItemCode.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCHInvenItemCode;
			}
			// 시즌2로 진입했는지
			else if (guideConditionType == GuideConditionType.EnterSeason2)
			{
				// The expected option value defaults to true when no usable boolean is given, so
				// an empty parameter list still yields a working condition.
				GuideConditionEnterSeason2 GHEnterSeason2 = new GuideConditionEnterSeason2();
				if (GHEnterSeason2.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GHEnterSeason2;
			}
			else if (guideConditionType == GuideConditionType.IsGuildPage)
			{
				// As with InAnyGuild below, a missing or unreadable flag defaults to true instead
				// of failing.
				GuideConditionIsGuildPage GIsGuildPage = new GuideConditionIsGuildPage();
				if (GIsGuildPage.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GIsGuildPage;
			}
			else if (guideConditionType == GuideConditionType.InAnyGuild)
			{
				// Compared with GuildManager's HasGuild at evaluation time; the default true makes
				// the condition require guild membership.
				GuideConditionInAnyGuild GInAnyGuild = new GuideConditionInAnyGuild();
				if (GInAnyGuild.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GInAnyGuild;
			}
			else if (guideConditionType == GuideConditionType.MaxSmeltEquipOnSmeltDialog)
			{
				// GCMaxSmeltEquipOnSmeltDialog and GuideConditionHaveEquippedRelic do not override
				// Parse, so only the base class decides whether their parameter lists are
				// acceptable.
				GCMaxSmeltEquipOnSmeltDialog GCMaxSmeltEquip = new GCMaxSmeltEquipOnSmeltDialog();
				if (GCMaxSmeltEquip.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCMaxSmeltEquip;
			}
			else if (guideConditionType == GuideConditionType.Test)
			{
				// The Test type gets its own GuideConditionTest object and follows the same
				// Parse-or-null rule as every other type.
				GuideConditionTest GCTest = new GuideConditionTest();
				if (GCTest.Parse(guideConditionType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GCTest;
			}
			else if (guideConditionType == GuideConditionType.HaveEquippedRelic)
			{
				// Evaluated only in the Dungeon game phase, through the unit-index scan in
				// GuideConditionHaveEquippedRelic.
				GuideConditionHaveEquippedRelic GHaveEquippedRelic = new GuideConditionHaveEquippedRelic();
				if (GHaveEquippedRelic.Parse(guideConditionType, paramList))
				{
				}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				return GHaveEquippedRelic;
			}
			
			// Reached only when no branch above matches. A new GuideConditionType needs its own
			// branch above, or it comes back as null with this error.
			Debug.LogError(string.Format("Unknown GuideCondition Type : {0}", guideConditionType));
			DebugUtils.Assert(false);

			// Returning null here makes an unknown type look the same to callers as a failed
			// Parse.
			return null;
		}
		#endregion
	}
}

/*
 * Builds guide event objects from a GuideEventType and string parameters. The params overload
 * copies args into a list for the list overload. That overload constructs the class for the type,
 * runs its Parse and returns the object. A false Parse, or a type with no branch, triggers
 * DebugUtils.Assert(false) and a null result. Parse failures here come from a wrong parameter
 * count; bad enum names or numbers in the event classes throw instead.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
	/// <summary>
	/// Guide event factory.
	/// </summary>
	public static class GuideEventFactory
	{
		#region etc method
		/// <summary>
		/// Create the specified GuideEventType and params.
		/// </summary>
		/// <param name="guideEventType">guideEventType</param>
		/// <param name="args">args</param>
		public static IGuideEvent Create(GuideEventType guideEventType, params string[] args)
		{
			// 1. create param list.
			List<string> paramList = new List<string>();
			
			// 2. fetch param data and put param to list.
			for (int i = 0; i < args.Length; ++i)
			{
				// args must not be null; a call with no extra arguments gives an empty list.
				paramList.Add(args[i]);
			}
			
			// 3. create guide event,
			return Create(guideEventType, paramList);
		}

		public static IGuideEvent Create(GuideEventType guideEventType, List<string> paramList)
		{
			// 1. param을 이용한 button 클릭 발생.
			if (guideEventType ==  GuideEventType.Click)
			{
				// Click, UIOpen, UIUpdate, SceneChange and EnterStage each need exactly one
				// parameter. Any other count makes Parse return false and this method return null.
				GuideEventClick guideEventClick = new GuideEventClick();
				
				if (guideEventClick.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return guideEventClick;
			}
			// 2. param을 설정한 ui가 열림.
			else if (guideEventType ==  GuideEventType.UIOpen)
			{
				GuideEventUIOpen guideEventUIOpen = new GuideEventUIOpen();
				
				if (guideEventUIOpen.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideEventUIOpen;
			}
			else if (guideEventType == GuideEventType.UIUpdate)
			{
				// GuideEventUIUpdate inherits UIOpen's parsing and matching, so it also takes one
				// UIWidgetType name and differs only in its event type.
				GuideEventUIUpdate guideEventUIUpdate = new GuideEventUIUpdate();
				if (guideEventUIUpdate.Parse(guideEventType, paramList))
				{}
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return guideEventUIUpdate;
			}
			// 3. param을 설정한 scene으로 변경.
			else if (guideEventType ==  GuideEventType.SceneChange)
			{
				GuideEventSceneChange guideEventSceneChange = new GuideEventSceneChange();
				
				if (guideEventSceneChange.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideEventSceneChange;
			}
			// 4. 처리 보상 받기.
			else if (guideEventType ==  GuideEventType.GetCombatReward)
			{
				// GetCombatReward, PlayerAction, HaveNewMail and ActiveCharacterCanUpgrade keep
				// the base Parse, which accepts any parameter list, so these branches never return
				// null.
				GuideEventGetCombatReward guideEventGetCombatReward = new GuideEventGetCombatReward();
				
				if (guideEventGetCombatReward.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return guideEventGetCombatReward;
			}			
			// 5. 플레이어의 행동 발생.
			else if (guideEventType ==  GuideEventType.PlayerAction)
			{
				GuideEventPlayerAction guideEventPlayerAction = new GuideEventPlayerAction();
				
				if (guideEventPlayerAction.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideEventPlayerAction;
			}
			else if (guideEventType ==  GuideEventType.EnterStage)
			{
				GuideEventEnterStage guideEventEnterStage = new GuideEventEnterStage();
				
				if (guideEventEnterStage.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}
				
				return guideEventEnterStage;
			}
			else if (guideEventType ==  GuideEventType.HaveNewMail)
			{
				GuideEventHaveNewMail guideEventNewMail = new GuideEventHaveNewMail();
				
				if (guideEventNewMail.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return guideEventNewMail;
			}
			else if (guideEventType ==  GuideEventType.ActiveCharacterCanUpgrade)
			{
				GuideEventActiveCharacterCanUpgrade eventActiveCharacterCanUpgrade = new GuideEventActiveCharacterCanUpgrade();
				
				if (eventActiveCharacterCanUpgrade.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return eventActiveCharacterCanUpgrade;
			}
			else if (guideEventType ==  GuideEventType.WorldmapOpenComplete)
			{
				// The worldmap event takes up to two optional parameters and substitutes defaults
				// for unreadable ones, so it cannot fail here either.
				GuideEventWorldmapOpenComplete eventWorldmapOpenComplete = new GuideEventWorldmapOpenComplete();
				
				if (eventWorldmapOpenComplete.Parse(guideEventType, paramList))
				{ }
				else
				{
					DebugUtils.Assert(false);
					return null;
				}

				return eventWorldmapOpenComplete;
			}
	
			// Unlike an unknown condition type, an unknown event type is not logged; it is only
			// asserted before null is returned.
			DebugUtils.Assert(false);
			
			return null;
		}
		#endregion
	}

}

/*
 * Builds tutorial condition objects from a condition type and its string parameters. The array
 * overload copies its arguments into a list and hands off to the list overload. That overload
 * picks one concrete condition class per type, lets the new object parse the parameters, and
 * returns it. Both a failed parse and an unrecognised type pass false to DebugUtils.Assert and
 * return null, so every caller has to be ready for a null condition.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public static class TutorialConditionFactory
    {
        /// <summary>
        /// Convenience overload for inline parameters. With no arguments the params array is empty,
        /// so the list overload receives an empty list rather than null.
        /// </summary>
        public static ITutorialCondition Create(TutorialConditionType tutorialConditionType, params string[] args)
        {
            // Argument order is kept, so the first argument becomes paramList[0].
            List<string> paramList = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                paramList.Add(args[i]);
            }
            return Create(tutorialConditionType, paramList);
        }

        /// <summary>
        /// Each branch follows the same pattern: create the condition for this type, call its Parse
        /// with the type and parameter list, and return it only when Parse reports success. The
        /// list is passed on as is, so what each entry means is decided by the condition class, not
        /// here.
        /// </summary>
        public static ITutorialCondition Create(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            if (tutorialConditionType == TutorialConditionType.InDungeon)
            {
                TutorialConditionInDungeon condition = new TutorialConditionInDungeon();
                // A false Parse ends this branch at once with null, and the partly set up
                // condition object is discarded.
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if (tutorialConditionType == TutorialConditionType.InStage)
            {
                TutorialConditionInStage condition = new TutorialConditionInStage();
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if (tutorialConditionType == TutorialConditionType.DungeonState)
            {
                TutorialConditionDungeonState condition = new TutorialConditionDungeonState();
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if (tutorialConditionType == TutorialConditionType.ItemTooltipOpen)
            {
                TutorialConditionItemTooltipOpen condition = new TutorialConditionItemTooltipOpen();
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if (tutorialConditionType == TutorialConditionType.HaveCharacter)
            {
                TutorialConditionHaveCharacter condition = new TutorialConditionHaveCharacter();
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if(tutorialConditionType == TutorialConditionType.IsActiveWorldmapRaidButton)
            {
                TCWorldmapRaidButtonAcitve condition = new TCWorldmapRaidButtonAcitve();
                if(!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if(tutorialConditionType == TutorialConditionType.IsActiveWorldmapSpecialDungeonButton)
            {
                TCWorldmapSpecialDungeonButtonAcitve condition = new TCWorldmapSpecialDungeonButtonAcitve();
                if(!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if(tutorialConditionType == TutorialConditionType.CloseEpilogue)
            {
                TCCloseEpilogue condition = new TCCloseEpilogue();
                if(!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if (tutorialConditionType == TutorialConditionType.IsWidgetOpen)
            {
                TConditionIsWidgetOpen condition = new TConditionIsWidgetOpen();
                if (!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }
            else if(tutorialConditionType == TutorialConditionType.DungeonFinalized)
            {
                TConditionDungeonFinalized condition = new TConditionDungeonFinalized();
                if(!condition.Parse(tutorialConditionType, paramList))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return condition;
            }

            // Reached only when the type matches none of the ten branches above, meaning any
            // TutorialConditionType value without a branch here; the result is null, just like a
            // failed parse.
            DebugUtils.Assert(false);
            return null;
        }
    }
}

using UnityEngine;
using Corgi.Spec;

namespace Corgi.UI
{
    /// <summary>
    /// Maps a command type to its concrete class and loads its spec by code.
    /// </summary>
    public static class TutorialCommandFactory
    {
        /// <summary>
        /// Returns null when the type has no branch here or when Load fails. Both cases also
        /// assert, so callers must handle null. Each type appears in exactly one branch, so the
        /// order of branches does not change the result.
        /// </summary>
        public static ITutorialCommand Create(long code, TutorialCommandType commandType)
        {
            // The concrete class names do not always match the enum name. For example, _20_TAG
            // builds TutorialCommandTag, and _38_DUNGEON_CONTINUE builds TCDungeonContinue. Check
            // the class when adding a type.
            if (commandType == TutorialCommandType._20_TAG)
            {
                TutorialCommandTag newObj = new TutorialCommandTag();
                // Load can fail when the code is in neither tutorial sheet. The partly built
                // object is discarded rather than returned.
                if(false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._01_HIGHLIGHT)
            {
                TutorialHighlight newObj = new TutorialHighlight();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._25_HIGHLIGHT_INVENTORY_SLOT)
            {
                TutorialHighlightInventorySlot newObj = new TutorialHighlightInventorySlot();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._04_ADD_EVENT)
            {
                TutorialAddEvent newObj = new TutorialAddEvent();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._02_SHOW_MESSAGE)
            {
                TutorialShowMessage newObj = new TutorialShowMessage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._03_HIDE_MESSAGE)
            {
                TutorialHideMessage newObj = new TutorialHideMessage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._05_ENTER_DUNGEON)
            {
                TutorialEnterDungeon newObj = new TutorialEnterDungeon();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._06_SELECT_DUNGEON_GROUP)
            {
                TutorialSelectDungeonGroup newObj = new TutorialSelectDungeonGroup();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._07_CALL_METHOD)
            {
                TutorialCallMethod newObj = new TutorialCallMethod();
                if(false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._08_ENABLE_CAMERA)
            {
                TutorialEnableCamera newObj = new TutorialEnableCamera();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._09_DISABLE_CAMERA)
            {
                TutorialDisableCamera newObj = new TutorialDisableCamera();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._16_SHOW_LEFT_TOP_ICON ||
                     commandType == TutorialCommandType._17_SHOW_LEFT_BOTTOM_ICON ||
                     commandType == TutorialCommandType._18_SHOW_RIGHT_TOP_ICON ||
                     commandType == TutorialCommandType._19_SHOW_RIGHT_BOTTOM_ICON)
            {
                TutorialShowGroup newObj = new TutorialShowGroup();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._12_HIDE_LEFT_TOP_ICON ||
                     commandType == TutorialCommandType._13_HIDE_LEFT_BOTTOM_ICON ||
                     commandType == TutorialCommandType._14_HIDE_RIGHT_TOP_ICON ||
                     commandType == TutorialCommandType._15_HIDE_RIGHT_BOTTOM_ICON)
            {
                TutorialHideGroup newObj = new TutorialHideGroup();
                if (false == newObj.Load(code))
                {
                    Debug.LogError("TutorialHideGroup command's initObject() is failed");
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._10_PAUSE_SCENE_CHANGE)
            {
                TutorialPauseSceneChange newObj = new TutorialPauseSceneChange();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._11_RESUME_SCENE_CHANGE)
            {
                TutorialResumeSceneChange newObj = new TutorialResumeSceneChange();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._21_NEXT_TUTORIAL)
            {
                TutorialNextTutorial newObj = new TutorialNextTutorial();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._24_SHOW_CHARACTER_INFO)
            {
                TutorialShowCharacterInfo newObj = new TutorialShowCharacterInfo();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._26_SHOW_SHOP_PAGE_BY_TYPE)
            {
                TutorialShowShopPage newObj = new TutorialShowShopPage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._27_MOVE_TO_WORLDMAP)
            {
                TutorialMoveToWorldmap newObj = new TutorialMoveToWorldmap();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._22_HOLD_COMBAT)
            {
                TutorialHoldCombat newObj = new TutorialHoldCombat();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._23_RESUME_COMBAT)
            {
                TutorialResumeCombat newObj = new TutorialResumeCombat();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._28_LOAD_ASSET)
            {
                TutorialLoadAsset newObj = new TutorialLoadAsset();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._29_UNLOAD_ASSET)
            {
                TutorialUnloadAsset newObj = new TutorialUnloadAsset();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._30_JUMP_TO_CHARACTER_SKILLBOOK)
            {
                TutorialJumpToCharacterSkillBook newObj = new TutorialJumpToCharacterSkillBook();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._31_JUMP_TO_CHARACTER_EQUIP)
            {
                TutorialJumpToCharacterEquip newObj = new TutorialJumpToCharacterEquip();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._32_MOVE_TO_NEXT_DUNGEON)
            {
                TutorialMoveToNextDungeon newObj = new TutorialMoveToNextDungeon();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._33_OPEN_EPILOGUE)
            {
                TutorialOpenEpilogue newObj = new TutorialOpenEpilogue();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._34_JUMP_CHAPTER_TO)
            {
                TutorialJumpChapterTo newObj = new TutorialJumpChapterTo();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._35_SET_PARTY_MEMEBER)
            {
                TutorialSetPartyMember newObj = new TutorialSetPartyMember();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._37_CLOSE_WIDGET)
            {
                TutorialCommandCloseWidget newObj = new TutorialCommandCloseWidget();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._36_OPEN_WIDGET)
            {
                TutorialCommandOpenWidget newObj = new TutorialCommandOpenWidget();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._38_DUNGEON_CONTINUE)
            {
                TCDungeonContinue newObj = new TCDungeonContinue();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._39_SET_CHARACTER)
            {
                TutorialSetCharacter newObj = new TutorialSetCharacter();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._40_SET_GUIDE_DONE)
            {
                TutorialSetGuideDone newObj = new TutorialSetGuideDone();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._41_GOTO_WORLDMAP)
            {
                TutorialGotoWorldmap newObj = new TutorialGotoWorldmap();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._42_OPEN_SEASON2_PROLOGUE)
            {
                TutorialOpenPrologueS2 newObj = new TutorialOpenPrologueS2();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType._43_GOTO_WORLDMAP_SEASON2)
            {
                TutorialGotoWorldmapS2 newObj = new TutorialGotoWorldmapS2();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else
            {
                DebugUtils.Assert(false);
                return null;
            }
        }
    }
}

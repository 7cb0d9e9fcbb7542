/*
 * Turns a command type and spec code from tutorial data into a ready command object. Create walks
 * an if/else chain on the type, builds a new instance of the matching class with no constructor
 * arguments, and calls Load with the code so the object fills itself from its spec before it is
 * returned as ITutorialCommand. Nothing is cached, so two calls with the same code give two
 * separate objects and run Load twice. The class holds no state, so calls may come in any order
 * and from any caller.
 */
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
            if (commandType == TutorialCommandType.Tag)
            {
                // Create passes the object nothing except the code through Load. The command type
                // is not handed over, so anything the object needs beyond its spec row has to be
                // set by the caller after Create returns.
                TutorialCommandTag newObj = new TutorialCommandTag();
                // Load can fail when the code is in neither tutorial sheet. The partly built
                // object is discarded rather than returned.
                if(false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                // The concrete class is returned through ITutorialCommand, so a class can only be
                // added to a branch if it implements that interface. The compiler rejects the
                // return otherwise.
                return newObj;
            }
            else if (commandType == TutorialCommandType.Highlight)
            {
                TutorialHighlight newObj = new TutorialHighlight();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.HighlightInventorySlot)
            {
                // Highlight and HighlightInventorySlot have separate classes and separate
                // branches. A change to how one loads does not reach the other.
                TutorialHighlightInventorySlot newObj = new TutorialHighlightInventorySlot();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.AddEvent)
            {
                TutorialAddEvent newObj = new TutorialAddEvent();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ShowMessage)
            {
                TutorialShowMessage newObj = new TutorialShowMessage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.HideMessage)
            {
                TutorialHideMessage newObj = new TutorialHideMessage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.EnterDungeon)
            {
                TutorialEnterDungeon newObj = new TutorialEnterDungeon();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.SelectDungeonGroup)
            {
                TutorialSelectDungeonGroup newObj = new TutorialSelectDungeonGroup();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.CallMethod)
            {
                TutorialCallMethod newObj = new TutorialCallMethod();
                if(false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.EnableCamera)
            {
                // EnableCamera and DisableCamera are built here from their own codes with no link
                // between the two objects. Create does not check that a disable follows an enable.
                TutorialEnableCamera newObj = new TutorialEnableCamera();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.DisableCamera)
            {
                TutorialDisableCamera newObj = new TutorialDisableCamera();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ShowUI ||
                     commandType == TutorialCommandType.ShowMonster ||
                     commandType == TutorialCommandType.ShowCharacter ||
                     commandType == TutorialCommandType.ShowEffect)
            {
                // All four Show types produce the same TutorialShowGroup, and Load receives only
                // the code. This method therefore returns objects of one class for ShowUI,
                // ShowMonster, ShowCharacter and ShowEffect, and any difference between them comes
                // from the spec row for the code or from the caller.
                TutorialShowGroup newObj = new TutorialShowGroup();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.HideUI ||
                     commandType == TutorialCommandType.HideMonster ||
                     commandType == TutorialCommandType.HideCharacter ||
                     commandType == TutorialCommandType.HideEffect)
            {
                // The four Hide types likewise share TutorialHideGroup, with the same rule that
                // only the code reaches Load.
                TutorialHideGroup newObj = new TutorialHideGroup();
                if (false == newObj.Load(code))
                {
                    // This is the only branch that writes an error to the log before asserting. A
                    // failed hide group is therefore the one Load failure that leaves a message
                    // naming its class.
                    Debug.LogError("TutorialHideGroup command's initObject() is failed");
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.PauseSceneChange)
            {
                // PauseSceneChange and ResumeSceneChange are built from separate codes, as are
                // HoldCombat and ResumeCombat, and LoadAsset and UnloadAsset. Create never pairs
                // them, so one of a pair can be created without the other and nothing here detects
                // it.
                TutorialPauseSceneChange newObj = new TutorialPauseSceneChange();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ResumeSceneChange)
            {
                TutorialResumeSceneChange newObj = new TutorialResumeSceneChange();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.NextTutorial)
            {
                // NextTutorial is built like any other command. Create does not treat it
                // differently, and any change of tutorial happens only inside the object it
                // returns.
                TutorialNextTutorial newObj = new TutorialNextTutorial();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ShowCharacterInfo)
            {
                TutorialShowCharacterInfo newObj = new TutorialShowCharacterInfo();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ShowShopPage)
            {
                TutorialShowShopPage newObj = new TutorialShowShopPage();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.MoveToWorldmap)
            {
                // MoveToWorldmap, GotoWorldmap and GotoWorldmapS2 are three distinct classes in
                // three branches. Editing one leaves the other two unchanged.
                TutorialMoveToWorldmap newObj = new TutorialMoveToWorldmap();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.HoldCombat)
            {
                TutorialHoldCombat newObj = new TutorialHoldCombat();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.ResumeCombat)
            {
                TutorialResumeCombat newObj = new TutorialResumeCombat();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.LoadAsset)
            {
                TutorialLoadAsset newObj = new TutorialLoadAsset();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.UnloadAsset)
            {
                TutorialUnloadAsset newObj = new TutorialUnloadAsset();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.JumpToCharacterSkillBook)
            {
                // The two JumpToCharacter types each get their own class. They share no branch, so
                // SkillBook and Equip load independently.
                TutorialJumpToCharacterSkillBook newObj = new TutorialJumpToCharacterSkillBook();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.JumpToCharacterEquip)
            {
                TutorialJumpToCharacterEquip newObj = new TutorialJumpToCharacterEquip();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.MoveToNextDungeon)
            {
                TutorialMoveToNextDungeon newObj = new TutorialMoveToNextDungeon();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.OpenEpilogue)
            {
                TutorialOpenEpilogue newObj = new TutorialOpenEpilogue();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.JumpChapterTo)
            {
                TutorialJumpChapterTo newObj = new TutorialJumpChapterTo();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.SetPartyMember)
            {
                TutorialSetPartyMember newObj = new TutorialSetPartyMember();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.CloseWidget)
            {
                // CloseWidget and OpenWidget build classes with a TutorialCommand prefix, unlike
                // most branches. Search by the full class name when tracing them.
                TutorialCommandCloseWidget newObj = new TutorialCommandCloseWidget();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.OpenWidget)
            {
                TutorialCommandOpenWidget newObj = new TutorialCommandOpenWidget();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.DungeonContinue)
            {
                TCDungeonContinue newObj = new TCDungeonContinue();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.SetMessageCharacter)
            {
                // SetMessageCharacter builds TutorialSetCharacter, whose name drops the word
                // Message. Look up the class from this branch, not from the enum name.
                TutorialSetCharacter newObj = new TutorialSetCharacter();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.SetGuideDone)
            {
                TutorialSetGuideDone newObj = new TutorialSetGuideDone();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.GotoWorldmap)
            {
                TutorialGotoWorldmap newObj = new TutorialGotoWorldmap();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.OpenPrologueS2)
            {
                // OpenPrologueS2 has its own class, apart from OpenEpilogue. A prologue or
                // epilogue change needs the matching branch.
                TutorialOpenPrologueS2 newObj = new TutorialOpenPrologueS2();
                if (false == newObj.Load(code))
                {
                    DebugUtils.Assert(false);
                    return null;
                }
                return newObj;
            }
            else if (commandType == TutorialCommandType.GotoWorldmapS2)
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
                // Reached for any TutorialCommandType value that has no branch above, including
                // one added to the enum without a branch here. No object is built and no code is
                // loaded on this path.
                DebugUtils.Assert(false);
                // A null from this path looks the same to the caller as a null from a failed Load.
                // The return value alone cannot tell an unknown type from a code whose spec did
                // not load.
                return null;
            }
        }
    }
}

/*
 * Groups the tutorial commands that run together as one step and collects the step-wide settings
 * and conditions from them. AddCommand sets the step's scene type from the first accepted command
 * that names one, takes the start chapter and skip-button flag from the commands, and merges each
 * command's conditions into one list without duplicates. Callers use IsValidScene and
 * IsConditionSatisfied to decide whether the step applies now, Execute or Rollback to run every
 * command against a popup type, and Clear to release the commands.
 */
using System;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class TutorialStep
    {
        private List<ITutorialCommand> _tutorialCommandList;
        /// <summary>
        /// Starts as All, which accepts any command; after each add it holds that command's scene
        /// type, and later commands are filtered against it.
        /// </summary>
        private TutorialSceneType _tutorialSceneType = TutorialSceneType.All;
        private bool _showSkipButton;
        private List<ITutorialCondition> _tutorialConditionList = new List<ITutorialCondition>();
        /// <summary>
        /// Stays -1 until a command is added; after that it holds the start chapter of the most
        /// recently added command.
        /// </summary>
        private int _startChapter = -1;

        public TutorialStep()
        {
            _tutorialCommandList = new List<ITutorialCommand> ();
        }

        public List<ITutorialCommand> TutorialCommandList {
            get {
                return _tutorialCommandList;
            }
            set {
                _tutorialCommandList = value;
            }
        }

        public int StartChapter {
            get {
                return _startChapter;
            }
        }

        public int CommandCount {
            get {
                return _tutorialCommandList.Count;
            }
        }

        public bool ShowSkipButton {
            get {
                return _showSkipButton;
            }
        }

        public TutorialSceneType TutorialSceneType {
            get {
                return _tutorialSceneType;
            }
        }

        public List<ITutorialCondition> TutorialConditionList {
            get {
                return _tutorialConditionList;
            }
        }

        /// <summary>
        /// Null commands are dropped without notice, and so are commands whose scene type differs
        /// from a step already tied to another scene. A differing start chapter is only logged: the
        /// new command's chapter and skip-button flag overwrite the step's, so the last added
        /// command wins. Example: a Lobby step ignores a Combat command, while an All step accepts
        /// it and becomes Combat.
        /// </summary>
        public void AddCommand(ITutorialCommand tutorialCommand)
        {
            if (tutorialCommand == null) {
                return;
            }
            if (_tutorialSceneType != TutorialSceneType.All && _tutorialSceneType != tutorialCommand.SceneType) {
                return;
            }

            if (_startChapter != -1 && _startChapter != tutorialCommand.StartChapter) {
                UnityEngine.Debug.LogError(CorgiString.Format("different startChapters from tutorialCommands. {0} != {1}", _startChapter, tutorialCommand.StartChapter));
            }
            _startChapter = tutorialCommand.StartChapter;
            _tutorialSceneType = tutorialCommand.SceneType;
            _showSkipButton = tutorialCommand.ShowSkipButton;
            _tutorialCommandList.Add(tutorialCommand);

            if (tutorialCommand.ConditionList != null && tutorialCommand.ConditionList.Count > 0) {
                foreach (TutorialCondition condition in tutorialCommand.ConditionList) {
                    // IndexOf keeps a condition shared by several commands from being listed, and
                    // later checked, twice; null entries are left out.
                    if (condition != null && _tutorialConditionList.IndexOf(condition) == -1) {
                        _tutorialConditionList.Add(condition);
                    }
                }
            }
        }

        /// <summary>
        /// Releases each command and empties the command list; the conditions, scene type, start
        /// chapter and skip flag keep their values.
        /// </summary>
        public void Clear()
        {
            int length = _tutorialCommandList.Count;
            for (int i = 0; i < length; ++i) {

                if (_tutorialCommandList [i] != null) {
                    _tutorialCommandList [i].Clear();
                }
                _tutorialCommandList [i] = null;
            }
            _tutorialCommandList.Clear();
        }

        /// <summary>
        /// Runs the commands in the order they were added and skips null entries; Rollback walks
        /// the list in the same order.
        /// </summary>
        public void Execute(TutorialPopupType popupType)
        {
            foreach (ITutorialCommand tutorialCommand in _tutorialCommandList) {
                if (tutorialCommand != null) {
                    tutorialCommand.Execute(popupType);
                }
            }
        }

        public void Rollback(TutorialPopupType popupType)
        {
            foreach (ITutorialCommand tutorialCommand in _tutorialCommandList) {
                if (tutorialCommand != null) {
                    tutorialCommand.Rollback(popupType);
                }
            }
        }

        /// <summary>
        /// A step is valid once it holds one command, regardless of its scene or conditions.
        /// </summary>
        public bool IsValid()
        {
            return CommandCount > 0 ? true : false;
        }

        /// <summary>
        /// When the conditions are not satisfied, the step can always be skipped. When they are
        /// satisfied, it can be skipped only if every command just pauses or resumes scene changes.
        /// A step with PauseSceneChange and ShowMessage returns false, one with only
        /// ResumeSceneChange returns true, and an empty step returns true.
        /// </summary>
        public bool CanSkip()
        {
            if (IsConditionSatisfied()) {
                for (int i = 0; i < _tutorialCommandList.Count; ++i) {
                    ITutorialCommand tutorialCommand = _tutorialCommandList [i];
                    if (tutorialCommand != null) {
                        if (tutorialCommand.CommandType != TutorialCommandType.PauseSceneChange && tutorialCommand.CommandType != TutorialCommandType.ResumeSceneChange) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A Combat step needs the combat phase and a combat scene manager. A Lobby step needs any
        /// non-combat phase with a main, world map, shop or character scene manager. A step still
        /// set to All, or to any other scene type, is never valid here.
        /// </summary>
        public bool IsValidScene()
        { 
            SceneManager sceneManager = GamePhaseManager.Instance.GetSceneManager();
            switch (_tutorialSceneType) {
            case TutorialSceneType.Combat:
                if (GamePhaseManager.Instance.GamePhase == EGamePhase.Combat) {
                    CombatSceneManager combatSceneManager = sceneManager as CombatSceneManager;
                    if (combatSceneManager != null) {
                        return true;
                    }
                }
                break;
            case TutorialSceneType.Lobby:
                if (GamePhaseManager.Instance.GamePhase != EGamePhase.Combat) {
                    MainSceneManager mainSceneManager = sceneManager as MainSceneManager;
                    if (mainSceneManager != null) {
                        return true;
                    }

                    NewWorldmapSceneManager worldmapSceneManager = sceneManager as NewWorldmapSceneManager;
                    if (worldmapSceneManager != null) {
                        return true;
                    }

                    ShopSceneManager shopSceneManager = sceneManager as ShopSceneManager;
                    if (shopSceneManager != null) {
                        return true;
                    }

                    CharacterSceneManager characterSceneManager = sceneManager as CharacterSceneManager;
                    if (characterSceneManager != null) {
                        return true;
                    }
                }
                break;
            }
            return false;
        }

        public bool HaveCommandType(TutorialCommandType commandType)
        {
            for (int i = 0; i < _tutorialCommandList.Count; ++i) {
                ITutorialCommand tutorialCommand = _tutorialCommandList [i];
                if (tutorialCommand != null) {
                    if (tutorialCommand.CommandType == commandType) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every condition must hold; null entries are skipped, so a step without conditions is
        /// always satisfied.
        /// </summary>
        public bool IsConditionSatisfied()
        {
            for (int i = 0; i < _tutorialConditionList.Count; ++i) {
                ITutorialCondition tutorialCondition = _tutorialConditionList [i];
                if (tutorialCondition != null) {
                    if (!tutorialCondition.IsSatisfying()) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reports whether any in-dungeon condition of this step names the given dungeon code; it
        /// only compares codes and does not evaluate the condition.
        /// </summary>
        public bool IsInDungeon(long dungeonCode)
        {
            for (int i = 0; i < _tutorialConditionList.Count; ++i) {
                ITutorialCondition tutorialCondition = _tutorialConditionList[i];
                if (tutorialCondition != null) {
                    if (tutorialCondition.TutorialConditionType == TutorialConditionType.InDungeon) {
                        TutorialConditionInDungeon tutorialConditionInDungeon = tutorialCondition as TutorialConditionInDungeon;
                        if (tutorialConditionInDungeon != null) {
                            if (tutorialConditionInDungeon.DungeonCode == dungeonCode) {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same search as IsInDungeon, but over in-stage conditions and their stage code.
        /// </summary>
        public bool IsInStage(long stageCode)
        {
            for (int i = 0; i < _tutorialConditionList.Count; ++i) {
                ITutorialCondition tutorialCondition = _tutorialConditionList [i];
                if (tutorialCondition != null) {
                    if (tutorialCondition.TutorialConditionType == TutorialConditionType.InStage) {
                        TutorialConditionInStage tutorialConditionInStage = tutorialCondition as TutorialConditionInStage;
                        if (tutorialConditionInStage != null) {
                            if (tutorialConditionInStage.StageCode == stageCode) {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}

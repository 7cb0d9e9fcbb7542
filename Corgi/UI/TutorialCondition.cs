/*
 * Defines the checks a tutorial step uses to test game state, each reading live data through
 * singletons. TutorialCondition is the base: Parse records the condition type and IsSatisfying
 * returns false. Most subclasses override Parse to demand an exact argument count and convert it,
 * and only then call the base to record the type, so a rejected list leaves the type unset. Each
 * subclass then overrides IsSatisfying with one query on dungeon, player, scene or UI state. These
 * checks return false when the dungeon, scene manager, popup or widget they inspect is missing.
 */
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    public class TutorialCondition : ITutorialCondition
    {
        protected TutorialConditionType _tutorialConditionType;
        
        public TutorialConditionType TutorialConditionType { get { return _tutorialConditionType; } }
        /// <summary>
        /// Conditions without arguments report "none".
        /// </summary>
        public virtual string Param { get { return "none"; } }
        
        public virtual bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            _tutorialConditionType = tutorialConditionType;
            return true;
        }

        public virtual bool IsSatisfying()
        {
            // The base check always fails; subclasses supply the real tests.
            return false;
        }
    }

    /// <summary>
    /// 튜토리얼 조건
    /// </summary>
    public class TutorialConditionInDungeon : TutorialCondition
    {
        protected long _dungeonCode = 0;

        public long DungeonCode { get { return _dungeonCode; } }

        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            // Exactly one argument, the dungeon code, is accepted; long.Parse throws on
            // non-numeric text instead of returning false.
            if(1 != paramList.Count)
            {
                return false;
            }

            _dungeonCode = long.Parse(paramList[0]);

            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            DungeonManager dungeonManager = Singleton<DungeonManager>.Instance;
            // Passes only while a dungeon is running and its Code equals the parsed code.
            if(null != dungeonManager && null != dungeonManager.GetCurDungeon() && dungeonManager.GetCurDungeon().Code == _dungeonCode)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 튜토리얼 조건
    /// </summary>
    public class TutorialConditionInStage : TutorialCondition
    {
        protected long _stageCode = 0;

        public long StageCode { get { return _stageCode; } }

        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            if (1 != paramList.Count)
            {
                return false;
            }

            _stageCode = long.Parse(paramList[0]);

            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            DungeonManager dungeonManager = Singleton<DungeonManager>.Instance;
            // A current dungeon and a current stage within it are both required before the stage
            // code is compared.
            if (null != dungeonManager && null != dungeonManager.GetCurDungeon() && null != dungeonManager.GetCurDungeon().GetCurStage()
                && dungeonManager.GetCurDungeon().GetCurStage().Code == _stageCode)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 튜토리얼 조건
    /// </summary>
    public class TutorialConditionDungeonState : TutorialCondition
    {
        protected DungeonState _dungeonState;

        public DungeonState DungeonState { get { return _dungeonState; } }

        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            if (1 != paramList.Count)
            {
                return false;
            }

            // The argument is a DungeonState member name.
            _dungeonState = (DungeonState)CorgiSpecHelper.ParseEnum(typeof(DungeonState), paramList[0]);

            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            DungeonManager dungeonManager = Singleton<DungeonManager>.Instance;
            // The state is read from the manager, not from the dungeon, but a current dungeon is
            // still required.
            if (null != dungeonManager && null != dungeonManager.GetCurDungeon() && dungeonManager.State == _dungeonState)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 튜토리얼 조건
    /// 아이템 툴팁이 열려있으면 true
    /// </summary>
    public class TutorialConditionItemTooltipOpen : TutorialCondition
    {
        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            // Takes no arguments; any argument makes Parse fail.
            if (0 != paramList.Count)
            {
                return false;
            }
            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            ItemTooltipDialog tooltipDialog = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
            if (null != tooltipDialog && tooltipDialog.IsOpen)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 튜토리얼 조건
    /// 캐릭터를 소유하고 있으면 true
    /// </summary>
    public class TutorialConditionHaveCharacter : TutorialCondition
    {
        protected long _characterCode = 0;

        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            if (1 != paramList.Count)
            {
                return false;
            }

            // A parse error is caught here, so the code keeps 0 and Parse still returns true.
            try
            {
                _characterCode = long.Parse(paramList[0]);
            }
            catch
            {
            }

            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            // Player data is checked only once the player has an Id; after that, any owned
            // character with a matching Code passes.
            if (null != Singleton<Player>.Instance.Id)
            {
                foreach (CharacterItem character in Singleton<Player>.Instance.CharList)
                {
                    if (null != character && character.Code == _characterCode)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }


    /// <summary>
    /// 튜토리얼 조건
    /// 월드맵에서 레이드 버튼이 활성화되었으면 true
    /// </summary>
    public class TCWorldmapRaidButtonAcitve : TutorialCondition
    {
        /// <summary>
        /// There is no Parse override, so any argument list is accepted. The check is true only in
        /// the new world map scene while its raid button is active.
        /// </summary>
        public override bool IsSatisfying()
        {
            NewWorldmapSceneManager nwsm = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
            return (null != nwsm && nwsm.IsActiveRaidButton);
        }
    }

    /// <summary>
    /// 특수 던전 일 경우 활성화되었을 때 true
    /// </summary>
    public class TCWorldmapSpecialDungeonButtonAcitve : TutorialCondition
    {
        public override bool IsSatisfying()
        {
            NewWorldmapSceneManager nwsm = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
            return (null != nwsm && nwsm.IsActiveSpecialDungeonButton);
        }
    }

    /// <summary>
    /// 에필로그가 닫혔을 때 true
    /// </summary>
    public class TCCloseEpilogue : TutorialCondition
    {
        public override bool IsSatisfying()
        {
            // Passes only when the epilogue popup exists and is closed; a missing GlobalUI or
            // popup counts as not satisfied.
            return (null != MonoSingleton<GlobalUI>.instance && null != MonoSingleton<GlobalUI>.instance.uiEpiloguePopup && 
                    false == MonoSingleton<GlobalUI>.instance.uiEpiloguePopup.IsOpen);
        }
    }

    public class TConditionIsWidgetOpen : TutorialCondition
    {
        protected UIWidgetType _widgetType;

        public override bool Parse(TutorialConditionType tutorialConditionType, List<string> paramList)
        {
            if (1 != paramList.Count)
            {
                return false;
            }

            // As with the character code, a parse failure is caught and the widget type keeps its
            // default value.
            try
            {
                _widgetType = (UIWidgetType)CorgiSpecHelper.ParseEnum(typeof(UIWidgetType), paramList[0]);
            }
            catch
            {
            }

            return base.Parse(tutorialConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            // Only a registered widget that is a PopupBase can pass, and only while it is open.
            ICorgiRegistableWidget w = Singleton<GamePhaseManager>.Instance.GetRegisteredWidget(_widgetType);
            if (null == w) { return false; }
            PopupBase p = w as PopupBase;
            return null != p && p.IsOpen;
        }
    }

    public class TConditionDungeonFinalized : TutorialCondition
    {
        public override bool IsSatisfying()
        {
            DungeonManager dungeonManager = Singleton<DungeonManager>.Instance;
            // Passes once the dungeon reaches Destroy and the combat scene has triggered its scene
            // change; outside a combat scene it stays false.
            if(null != dungeonManager && null != dungeonManager.GetCurDungeon() && DungeonState.Destroy == dungeonManager.State)
            {
                CombatSceneManager combatSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<CombatSceneManager>();
                if(null != combatSceneManager)
                {
                    return combatSceneManager.IsSceneChangeTriggered;
                }
            }
            return false;
        }
    }
}

// --------------------------------------------
// Name : GuideCondition
// Desc : guide contion to invoke guide
// --------------------------------------------

using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Base guide condition holding only a type. IsSatisfying finds the condition of the same type
    /// registered with GuideManager and asks that registered one whether this condition is met, so
    /// the receiver of IsSatisfyingCondition is the current state and its argument is the
    /// requirement.
    /// </summary>
    public class GuideCondition : IGuideCondition
    {
        protected GuideConditionType _guideConditionType;

        public GuideConditionType GuideConditionType { get { return _guideConditionType; } }

        /// <summary>
        /// Text describing the parameters; only some parameterized subclasses override it.
        /// </summary>
        public virtual string Param { get { return "none"; } }

        /// <summary>
        /// Records the type and accepts any parameter list; subclasses validate their parameters
        /// first and call this last, so a rejected list leaves the type unset.
        /// </summary>
        public virtual bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            _guideConditionType = guideConditionType;

            return true;
        }

        public virtual bool IsSatisfying()
        {
            // No registered condition of the same type means not satisfied.
            IGuideCondition registeredGuideCondition = Singleton<GuideManager>.Instance.FindRegisteredGuideCondtion(_guideConditionType);

            return registeredGuideCondition != null && registeredGuideCondition.IsSatisfyingCondition(this);
        }

        /// <summary>
        /// Matches on type alone; subclasses add their parameter checks after this passes.
        /// </summary>
        public virtual bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (necessaryCondition == null || _guideConditionType != necessaryCondition.GuideConditionType)
                return false;

            return true;
        }

        /// <summary>
        /// For the base class a null old condition is always replaceable and one of a different
        /// type never is.
        /// </summary>
        public virtual bool CanReplace(IGuideCondition oldCondition)
        {
            if (oldCondition == null)
                return true;

            if (_guideConditionType != oldCondition.GuideConditionType)
                return false;

            return true;
        }
    }

    #region GuideConditionRequestError
    public class GuideConditionRequestError : GuideCondition
    {
        protected string _errorCode;

        public string ErrorCode { get { return _errorCode; } }

        public override string Param { get { return "errorCode : " + _errorCode.ToString(); } }

        /// <summary>
        /// Needs exactly one parameter, the error code, which is later compared as a string.
        /// </summary>
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            _errorCode = paramList[0];

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var requestError = necessaryCondition as GuideConditionRequestError;
            if (requestError == null)
                return false;

            // ErrorCode가 같아야 만족
            if (_errorCode != requestError.ErrorCode)
                return false;

            return true;
        }
    }
    #endregion

    #region GuideConditionDungeonSelect
    /// <summary>
    /// Met only when the registered and required dungeon codes are equal and positive.
    /// </summary>
    public class GuideConditionDungeonSelect : GuideCondition
    {
        /// <summary>
        /// Starts at -1 so an instance whose Parse never succeeded fails the positive-code check in
        /// IsSatisfyingCondition.
        /// </summary>
        protected long _dungeonCode = -1;

        public long DungeonCode { get { return _dungeonCode; } }

        public override string Param { get { return "dungeonCode : " + _dungeonCode.ToString(); } }

        /// <summary>
        /// Rejects anything but exactly one positive integer code.
        /// </summary>
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (long.TryParse(paramList[0], out _dungeonCode) == false)
                return false;

            if (_dungeonCode <= 0)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var dungeonSelect = necessaryCondition as GuideConditionDungeonSelect;
            if (dungeonSelect == null)
                return false;

            if (_dungeonCode <= 0 || _dungeonCode != dungeonSelect.DungeonCode)
                return false;

            return true;
        }
    }
    #endregion

    #region GuideConditionDungeonClear
    /// <summary>
    /// Reuses dungeon-code parsing and matching unchanged; the base type check keeps it apart from
    /// conditions parsed with a different type.
    /// </summary>
    public class GuideConditionDungeonClear : GuideConditionDungeonSelect
    {
    }
    #endregion

    #region GuideConditionHaveNewMail
    /// <summary>
    /// No parameters: met whenever GuideManager has a registered condition of the same type, as
    /// with the two classes below.
    /// </summary>
    public class GuideConditionHaveNewMail : GuideCondition
    {
    }
    #endregion

    #region GuideConditionPeriodicDungeonOpen
    public class GuideConditionPeriodicDungeonOpen : GuideCondition
    {
    }
    #endregion

    #region GuideConditionLucky
    public class GuideConditionLucky : GuideCondition
    {
    }
    #endregion

    #region GuideConditionDisable
    /// <summary>
    /// IsSatisfying returns false without consulting GuideManager, so this condition is never met.
    /// </summary>
    public class GuideConditionDisable : GuideCondition
    {
        public override bool IsSatisfying()
        {
            return false;
        }
    }
    #endregion

    #region GuideConditionTest
    /// <summary>
    /// Never met, by the same override as the disable condition.
    /// </summary>
    public class GuideConditionTest : GuideCondition
    {
        public override bool IsSatisfying()
        {
            return false;
        }
    }
    #endregion

    #region GuideConditionHPUnderPercent
    /// <summary>
    /// Met when the registered HP value is at or below the required criterion: required 30 with
    /// registered 25 is met, with registered 40 it is not.
    /// </summary>
    public class GuideConditionHPUnderPercent : GuideCondition
    {
        protected float _hpCriteria;

        public float HpCriteria { get { return _hpCriteria; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            // float.Parse throws on a non-numeric parameter rather than returning false.
            _hpCriteria = float.Parse(paramList[0]);

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var paramCondition = necessaryCondition as GuideConditionHPUnderPercent;
            if (paramCondition == null)
                return false;

            if (_hpCriteria > paramCondition.HpCriteria)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only when the old condition is an HP condition with a strictly higher
        /// criterion: new 25 replaces old 40, but new 40 does not replace old 40.
        /// </summary>
        public override bool CanReplace(IGuideCondition oldCondition)
        {
            if (base.CanReplace(oldCondition) == false)
                return false;

            var paramCondition = oldCondition as GuideConditionHPUnderPercent;
            if (paramCondition == null)
                return false;

            if (_hpCriteria >= paramCondition.HpCriteria)
                return false;

            return true;
        }
    }
    #endregion

    #region GuideConditionMezUpdate
    /// <summary>
    /// Met when the registered mez list contains every mez type the requirement lists; an empty
    /// requirement list is met by any registered mez condition of this type.
    /// </summary>
    public class GuideConditionMezUpdate : GuideCondition
    {
        List<MezType> _mezList = new List<MezType>();

        public List<MezType> MezList { get { return _mezList; } }

        /// <summary>
        /// Clears first so a reparse replaces the list; each non-null parameter is converted with
        /// CorgiSpecHelper.ParseEnum.
        /// </summary>
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            _mezList.Clear();

            foreach (var param in paramList)
            {
                if (param != null)
                {
                    _mezList.Add((MezType)CorgiSpecHelper.ParseEnum(typeof(MezType), param));
                }
            }

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var paramCondition = necessaryCondition as GuideConditionMezUpdate;
            if (paramCondition == null)
                return false;

            // One required type absent from the registered list fails the match; required [A, B]
            // against registered [A] fails.
            if (paramCondition.MezList.Count > 0)
            {
                foreach (MezType mez in paramCondition.MezList)
                {
                    if (_mezList.Exists(x => x == mez) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A registered mez condition is never replaced; AddMezType adds a type to an existing list
        /// only if it is absent.
        /// </summary>
        public override bool CanReplace(IGuideCondition oldCondition)
        {
            return false;
        }

        public void AddMezType(MezType mezType)
        {
            if (_mezList.Exists(x => x == mezType) == false)
            {
                _mezList.Add(mezType);
            }
        }
    }
    #endregion

    #region GuideConditionDugeonClearReward
    /// <summary>
    /// Met when the registered reward list contains every code in the required list; order and
    /// extra codes do not matter.
    /// </summary>
    public class GuideConditionDugeonClearReward : GuideCondition
    {
        protected List<string> _rewardCodeList = new List<string>();

        public List<string> RewardItemCodeList { get { return _rewardCodeList; } }

        /// <summary>
        /// Accepts any number of codes, including none, each appended as given.
        /// </summary>
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            foreach (var param in paramList)
            {
                _rewardCodeList.Add(param);
            }

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var paramCondition = necessaryCondition as GuideConditionDugeonClearReward;
            if (paramCondition == null)
                return false;

            // 가지고 있어야 할 리스트
            foreach (string itemCode in paramCondition.RewardItemCodeList)
            {
                // 1개라고 없으면 실패
                if (_rewardCodeList.IndexOf(itemCode) == -1)
                    return false;
            }

            return true;
        }
    }
    #endregion

    #region GuideConditionActiveCharacterLevelOver
    /// <summary>
    /// Met when additional levels are in use and the registered level is at least the required one:
    /// required 30 is met by 30 or 31 but not by 29.
    /// </summary>
    public class GuideConditionActiveCharacterLevelOver : GuideCondition
    {
        protected int _level;

        public int Level { get { return _level; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (int.TryParse(paramList[0], out _level) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            if (Singleton<CorgiStaticData>.Instance.UseAdditionalLevel() == false)
                return false;

            var paramCondition = necessaryCondition as GuideConditionActiveCharacterLevelOver;
            if (paramCondition == null)
                return false;

            if (_level < paramCondition.Level)
                return false;

            return true;
        }
    }
    #endregion

    #region GuideConditionVIPRankOver
    /// <summary>
    /// Met when the registered VIP rank is at least the required rank.
    /// </summary>
    public class GuideConditionVIPRankOver : GuideCondition
    {
        protected int _VIPRank;

        public int VIPRank { get { return _VIPRank; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (int.TryParse(paramList[0], out _VIPRank) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            var paramCondition = necessaryCondition as GuideConditionVIPRankOver;
            if (paramCondition == null)
                return false;

            // 수치가 높아야 함
            if (_VIPRank < paramCondition.VIPRank)
                return false;

            return true;
        }
    }
    #endregion

    #region GuideConditionQualifyCharacterUpgrade
    /// <summary>
    /// Accepts any parameters, and IsSatisfyingCondition returns false whatever it is given, so a
    /// check through GuideManager never succeeds for this type.
    /// </summary>
    public class GuideConditionQualifyCharacterUpgrade : GuideCondition
    {
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
                return false;

            return false;
        }
    }
    #endregion

    #region GuideConditionHaveContinuous
    /// <summary>
    /// IsSatisfying is overridden to read the combat scene directly, so it does not go through
    /// IsSatisfyingCondition, which returns false in every case here.
    /// </summary>
    public class GuideConditionHaveContinuous : GuideCondition
    {
        protected long _continuousCode;

        public long ContinuousCode { get { return _continuousCode; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (long.TryParse(paramList[0], out _continuousCode) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        /// <summary>
        /// Outside a combat scene the cast gives null and the condition is not met.
        /// </summary>
        public override bool IsSatisfying()
        {
            var combatSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
            if (combatSceneManager != null && combatSceneManager.HaveUnitContinuous(_continuousCode))
            {
                return true;
            }
            return false;
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
            {
                return false;
            }

            var paramCondition = necessaryCondition as GuideConditionHaveContinuous;
            if (paramCondition == null)
            {
                return false;
            }

            return false;
        }
    }
    #endregion

    #region GuideConditionSkillUsed
    /// <summary>
    /// Like the continuous condition: met when the current combat scene reports the skill as used,
    /// while the registry comparison returns false in every case.
    /// </summary>
    public class GuideConditionSkillUsed : GuideCondition
    {
        protected long _skillCode;

        public long SkillCode { get { return _skillCode; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (long.TryParse(paramList[0], out _skillCode) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            var combatSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
            if (combatSceneManager != null && combatSceneManager.SkillUsed(_skillCode))
            {
                return true;
            }

            return false;
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
            {
                return false;
            }

            var paramCondition = necessaryCondition as GuideConditionSkillUsed;
            if (paramCondition == null)
            {
                return false;
            }

            return false;
        }
    }
    #endregion

    #region GuideConditionStageTurn
    /// <summary>
    /// Met when the current combat scene's stage turn equals the parsed turn; the registry
    /// comparison likewise requires equal turns.
    /// </summary>
    public class GuideConditionStageTurn : GuideCondition
    {
        protected int _stageTurn;

        public int StageTurn { get { return _stageTurn; } }


        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (int.TryParse(paramList[0], out _stageTurn) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            var combatSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as CombatSceneManager;
            // The turn is compared exactly, so the condition holds only during that one turn.
            if (combatSceneManager != null && combatSceneManager.GetStageTurn() == _stageTurn)
            {
                return true;
            }
            return false;
        }

        public override bool IsSatisfyingCondition(IGuideCondition necessaryCondition)
        {
            if (base.IsSatisfyingCondition(necessaryCondition) == false)
            {
                return false;
            }

            var paramCondition = necessaryCondition as GuideConditionStageTurn;
            if (paramCondition == null)
            {
                return false;
            }

            if (_stageTurn == paramCondition.StageTurn)
            {
                return true;
            }

            return false;
        }
    }
    #endregion

    #region GuideConditionCompleteGuide
    /// <summary>
    /// Met once GuideManager marks the guide as done and no sequential tutorial popup is still
    /// running.
    /// </summary>
    public class GuideConditionCompleteGuide : GuideCondition
    {
        protected long _guideCode = -1;

        public long GuideCode { get { return _guideCode; } }

        public override string Param { get { return "guideCode : " + _guideCode.ToString(); } }

        /// <summary>
        /// Rejects anything but one positive integer code, so _guideCode stays -1 or holds the
        /// rejected value after a failed parse.
        /// </summary>
        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (long.TryParse(paramList[0], out _guideCode) == false)
                return false;

            if (_guideCode <= 0)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            if (Singleton<GuideManager>.Instance.IsGuideDone(_guideCode))
            {
                var tutorialPopupManager = Singleton<TutorialManager>.Instance.GetTutorialPopupManager(TutorialPopupType.Sequencial);
                // A missing popup manager counts as stopped; any other state keeps the condition
                // unmet until the sequence stops.
                if (tutorialPopupManager != null && tutorialPopupManager.State != TutorialState.Stop)
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
    #endregion

    #region GuideConditionCanExplore
    /// <summary>
    /// Met when the player has normal explore access to the dungeon group and is not already
    /// exploring it.
    /// </summary>
    public class GuideConditionCanExplore : GuideCondition
    {
        protected long _dungeonGroupCode;

        public long DungeonGroupCode { get { return _dungeonGroupCode; } }

        public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
        {
            if (paramList.Count != 1)
                return false;

            if (long.TryParse(paramList[0], out _dungeonGroupCode) == false)
                return false;

            return base.Parse(guideConditionType, paramList);
        }

        public override bool IsSatisfying()
        {
            if (Singleton<Player>.Instance == null)
                return false;

            if (Singleton<Player>.Instance.HaveExploreDungeonNormal(_dungeonGroupCode) && Singleton<GamePhaseManager>.Instance.IsExploring(_dungeonGroupCode) == false)
            {
                return true;
            }

            return false;
        }
    }
    #endregion
}

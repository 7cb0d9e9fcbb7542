/*
 * Base type for a phase-switch check, holding the owning pattern, the switch type and its integer
 * parameter. Its CheckSwitch always returns false, and subclasses override it. Events passed to
 * OnEvent reach the subclass handlers through _eventManager.
 */
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// 변경 조건 → 변경 될 패턴
    /// SpecUnitPatternPhaseInfo 데이터
    /// </summary>
    [System.Serializable]
    public class PhaseSwitchComp : GameObject<SpecUnitPatternPhaseInfo>
    {
        protected MonsterPattern _pattern;
        protected EventManager _eventManager = new EventManager();
        private PhaseSwitchType _switchType; // 변경 체크 조건
        /// <summary>
        /// Its meaning depends on the switch type, such as an HP percentage threshold.
        /// </summary>
        private int _param; // 조건에 필요한 Param

        public PhaseSwitchComp(MonsterPattern monsterPattern, PhaseSwitchType switchType, int param)
        {
            _pattern = monsterPattern;
            _switchType = switchType;
            _param = param;
        }

        public PhaseSwitchType SwitchType
        {
            get
            {
                return _switchType;
            }
        }

        public int Param
        {
            get
            {
                return _param;
            }
        }

        public override bool Load(long code)
        {
            // A false result means no spec row exists for the code.
            _spec = (SpecUnitPatternPhaseInfo) CorgiStaticData.Instance.GetData("unitPatternPhaseInfo", code);
            if (_spec == null)
            {
                return false;
            }
            return true;
        }

        public virtual void OnEvent(CombatEventType eventType, IEventParam eventParam, CombatLogNode logNode)
        {
            _eventManager.OnEvent(eventType, eventParam, logNode);
        }

        /// <summary>
        /// Called with the unit to test. A true result means the switch condition is met.
        /// </summary>
        public virtual bool CheckSwitch(IUnit unit)
        {
            return false;
        }
    }
}

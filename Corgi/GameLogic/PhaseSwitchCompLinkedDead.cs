/*
 * Switches after a monster linked to the owning pattern's monster dies. The OnFriendDead handler
 * sets a flag, and CheckSwitch reports that flag once and then clears it.
 */
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// 연관 있는 몬스터가 사망하면 전환.
    /// </summary>
    [System.Serializable]
    public class PhaseSwitchCompLinkedDead : PhaseSwitchComp
    {
        /// <summary>
        /// Stays set until the next CheckSwitch, so a death between checks is not lost.
        /// </summary>
        private bool _isSwitch; // 연관 있는 몬스터 사망 할 경우 true

        public PhaseSwitchCompLinkedDead(MonsterPattern monsterPattern, PhaseSwitchType switchType, int param) : base(monsterPattern, switchType, param)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();
            // Registers the handler on the event manager that the base class's OnEvent forwards
            // to.
            _eventManager.Register(CombatEventType.OnFriendDead, OnFriendDead);
        }

        private bool OnFriendDead(IEventParam eventParam, CombatLogNode logNode)
        {
            // The dead unit is read from the parent DieLogNode. A log node without one is ignored.
            DieLogNode parent = logNode.Parent as DieLogNode;
            if (parent == null)
            {
                return false;
            }

            // 몬스터가 죽은 경우 연관 여부 확인
            Monster monster = parent.DeadUnit as Monster;
            if (monster == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // 그룹 됨 상태 프레이즈 체크
            if(_pattern.Monster.IsLinked(monster.Code))
            {
                _isSwitch = true;
            }

            // 죽였는지 와 관계 없으니까 false
            return false;
        }

        /// <summary>
        /// Returns true only once per recorded death, because the flag is reset here.
        /// </summary>
        public override bool CheckSwitch(IUnit unit)
        {
            if (_isSwitch)
            {
                _isSwitch = false;
                return true;
            }
            return false;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // The null check means the event manager is torn down at most once.
            _pattern = null;

            if (_eventManager != null)
            {
                _eventManager.OnDestroy();
                _eventManager = null;
            }
        }
    }
}

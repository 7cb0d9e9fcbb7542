/*
 * Passive skill that is applied on entering combat, entering a stage, or an OnPassive event.
 * Applying runs both its active and passive parts and then raises UpdateStat on the owner. It is
 * applied once until the owner dies or InitState clears the flag. CanAction is false, so it is
 * never picked as an action.
 */
using System;
using Corgi;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillPassive : Skill
    {
        private bool _isPassiveActive;

        public SkillPassive(IUnit owner, SkillBook skillBook = null)
            : base(owner, skillBook)
        {
        }

        public SkillPassive(IUnit owner, SoulStoneItem soulStoneItem)
            : base(owner, soulStoneItem)
        {

        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnEnterCombat, OnActive);
            _eventManager.Register(CombatEventType.OnPassive, OnActive);
            _eventManager.Register(CombatEventType.OnEnterStage, OnActive);
            _eventManager.Register(CombatEventType.OnDead, OnDead);
        }

        public override bool InitState()
        {
            _isPassiveActive = false;
            return base.InitState();
        }

        public override bool CanAction()
        {
            return false;
        }

        bool OnActive(IEventParam eventParam, CombatLogNode logNode)
        {
            if (Owner.IsAlive() == false)
                return false;

            if (_isPassiveActive)
                return false;

            // Passive일때 Active로 넘어온것은 무조건 발동해야된다. 타겟이 있든 말든.
            InvokeActive(logNode);
            InvokePassive(logNode);
            // Raised after both parts have run, so the stat update sees the effects just applied.
            Owner.OnEvent(CombatEventType.UpdateStat, EventParamNone.Instance, logNode);
            _isPassiveActive = true;

            return false;
        }
        bool OnDead(IEventParam eventParam, CombatLogNode logNode)
        {
            // The flag is cleared only when the owner is actually dead, so the next enter or
            // passive event applies the skill again.
            if (Owner.IsAlive())
                return false;

            _isPassiveActive = false;

            return false;
        }
    }

}

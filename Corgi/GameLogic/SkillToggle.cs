/*
 * Skill that is switched on and off by acting. An InvokeActive while off applies it and sets
 * _toggle; the next one cancels every component and clears it. It switches itself off when the
 * owner's power drops below PowerCost at turn start or end, on combat entry, when hit or on a stat
 * update. Death or removal of an accessory item also switches it off.
 */
using System;
using Corgi;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillToggle : Skill
    {
        private bool _toggle;

        public SkillToggle(IUnit owner, SkillBook skillBook = null)
            : base(owner, skillBook)
        { }

        public bool ToggleState
        {
            get { return _toggle; }
        }

        /// <summary>
        /// While on, it can always act, even when the base checks would refuse, so it can be
        /// switched off.
        /// </summary>
        public override bool CanAction()
        {
            if (_toggle == true)
                return true;

            return base.CanAction();
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnFinishTurn, OnCheckPower);
            _eventManager.Register(CombatEventType.OnTurn, OnCheckPower);
            _eventManager.Register(CombatEventType.OnEnterCombat, OnCheckPower);
            _eventManager.Register(CombatEventType.OnBeingHit, OnCheckPower);
            _eventManager.Register(CombatEventType.RemoveAccessoryItem, OnDeActive);
            _eventManager.Register(CombatEventType.OnDead, OnDeActive);
            _eventManager.Register(CombatEventType.UpdateStat, OnCheckPower);
        }

        protected override ActionProgress InvokeActive(CombatLogNode logNode)
        {
            if (_toggle == false)
            {
                // Switching on applies the skill, raises UpdateStat on the owner, and only then
                // marks the toggle on.
                var result = base.InvokeActive(logNode);
                Owner.OnEvent(CombatEventType.UpdateStat, EventParamNone.Instance, logNode);
                _toggle = true;
                return result;
            }

            // Switching off cancels each component and reports the current progress without
            // invoking the skill.
            foreach (var comp in _skillCompList)
                comp.DoCancel(logNode);

            _toggle = false;
            return GetActionProgress();
        }

        bool OnCheckPower(IEventParam eventParam, CombatLogNode logNode)
        {
            if (_toggle != true)
                return false;

            // With CurPower 5 and PowerCost 8 the toggle shuts off; equal power keeps it on.
            if (_owner.CurPower < this.PowerCost)
            {
                foreach (var comp in _skillCompList)
                    comp.DoCancel(logNode);

                _toggle = false;
            }

            return false;
        }

        bool OnDeActive(IEventParam eventParam, CombatLogNode logNode)
        {
            if (_toggle != true)
                return false;

            foreach (var comp in _skillCompList)
                comp.DoCancel(logNode);

            _toggle = false;

            return false;
        }
    }
}

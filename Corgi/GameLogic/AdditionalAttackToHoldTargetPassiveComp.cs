/*
 * Makes an extra skill application against the held target each time the owner attacks. Load
 * builds the extra skill component from the code in param2. The attack handler registered in
 * InitGameObject checks activation first, then whether the inherited _target is alive, and only
 * then applies it.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AdditionalAttackToHoldTargetPassiveComp : HoldTargetPassiveComp
    {
        private ISkillComp _skillComp;

        public AdditionalAttackToHoldTargetPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnAttack, OnAttack);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
                return false;

            // param2 is cast to int, and a zero or negative code fails the load.
            int skillCode = (int)_spec.param2;
            if (skillCode <= 0)
                return false;

            _skillComp = SkillCompFactory.CreateSkillComp(_owner, _caster, _skillInst, skillCode);
            if (_skillComp == null)
                return false;
            return true;
        }

        /// <summary>
        /// Reports success without adding anything to targetList.
        /// </summary>
        public override bool GetAvailableTarget(IAction action, IUnit caster, ref List<int> targetList)
        {
            return true;
        }

        private bool OnAttack(IEventParam eventParam, CombatLogNode logNode)
        {
            if (_target == null || _skillComp == null)
                return false;
            // ActiveCount is stored on the component before the alive check, so it is updated even
            // when a dead target stops the apply.
            _skillComp.ActiveCount = _skillComp.CheckActive(_target, null, logNode);
            if (_skillComp.ActiveCount <= 0)
                return false;
            if (!_target.IsAlive())
                return false;
            _skillComp.DoApply(_target, null, logNode);

            // Returns true only when the extra application ran.
            return true;
        }
    }
}

/*
 * Two passive components that build on an accumulated-damage base and fire their skill component
 * at different moments. The HP-percent variant computes an HP-based threshold at load. On each hit
 * it compares the accumulated amount with that threshold, and once the threshold is met it clears
 * the amount and applies the skill with no output object. The on-exit variant waits for the exit
 * event and hands the accumulated amount to its skill through a freshly built active output.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AccDamageHPPercentPassiveComp : AccumulateDamagePassiveComp
    {
        private int _activateHPAmount;

        public AccDamageHPPercentPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnBeingHit, OnBeingHit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }

            // The threshold is fixed at load from the owner's MaxHP at that moment, and the float
            // result is truncated to int. For example, baseAbsolute 100, MaxHP 2000 and
            // basePercent 10 give 100 + 200 = 300.
            _activateHPAmount = (int) (_spec.baseAbsolute + _owner.MaxHP * (float)_spec.basePercent / 100.0f);

            return true;
        }

        public override bool InitState()
        {
            if (!base.InitState())
            {
                return false;
            }

            return true;
        }

        private bool OnBeingHit(IEventParam eventParam, CombatLogNode logNode)
        {
            // Once the threshold is met, _amount starts over, so the skill fires once per threshold.
            if (_amount < _activateHPAmount)
            {
                // While below the threshold nothing is applied and false goes back to the event
                // manager.
                return false;
            }
            _amount = 0;
            return InvokeActive(logNode);
        }

        private bool InvokeActive(CombatLogNode logNode)
        {
            if (_skillComp == null)
            {
                return false;
            }

            // A null output is passed, so the skill receives no accumulated amount, unlike the
            // on-exit variant.
            _skillComp.DoApply(null, logNode);
            return true;
        }
    }

    [Serializable]
    public class AccDamageOnExitPassiveComp : AccumulateDamagePassiveComp
    {
        public AccDamageOnExitPassiveComp(IUnit caster, SkillInst skillInst)
            : base(caster, skillInst)
        {
        }

        protected override void InitGameObject()
        {
            base.InitGameObject();

            _eventManager.Register(CombatEventType.OnExit, OnExit);
        }

        public override bool Load(long code)
        {
            if (!base.Load(code))
            {
                return false;
            }
            return true;
        }

        public override bool InitState()
        {
            if (!base.InitState())
            {
                return false;
            }

            return true;
        }

        private bool OnExit(IEventParam eventParam, CombatLogNode logNode)
        {
            if (_skillComp == null)
            {
                return false;
            }

            // The output has no skill component or target, only the caster and actor taken from
            // the base component.
            var op = new SkillOutputActive(Caster, Actor, null, null);
            if (op == null)
            {
                return false;
            }

            // The accumulated damage travels to the skill as the output's Amount, which
            // AmountFinal later truncates.
            op.Amount = _amount;

            _skillComp.DoApply(op, logNode);
            return false; 
        }
    }
}

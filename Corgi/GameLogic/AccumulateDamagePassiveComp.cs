/*
 * Keeps a running total of the amounts of active skill outputs that hit the owner, and also builds
 * a secondary skill component from the spec. Load reads the amount filter from param0, a target
 * type from param1 and a skill component code from param2, in that order. Loading fails if that
 * code is not positive or the factory returns null. After InitGameObject registers the hit
 * handler, each hit that passes the filter adds to the total.
 */
using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class AccumulateDamagePassiveComp : PassiveSkillComp
    {
        /// <summary>
        /// Filter for which hits count; None accepts every amount type.
        /// </summary>
        private ActiveAmountType _amountType;
        /// <summary>
        /// Sum of AmountFinal from accepted hits; it starts at 0 and this class only ever adds to
        /// it.
        /// </summary>
        protected int _amount = 0;
        protected ISkillComp _skillComp;

        public AccumulateDamagePassiveComp(IUnit caster, SkillInst skillInst)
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
                return false;

            _amountType = (ActiveAmountType)CorgiSpecHelper.ParseEnum(typeof(ActiveAmountType), _spec.param0);

            SkillTargetType skillTargetType = (SkillTargetType)CorgiSpecHelper.ParseEnum(typeof(SkillTargetType), _spec.param1);

            long skillComp = (long)_spec.param2;
            if (skillComp <= 0)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // Owner fills both of the first two factory arguments, with Actor as the third.
            _skillComp = SkillCompFactory.CreateSkillComp(Owner, Owner, Actor, skillComp);
            if (_skillComp == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // The target list is set from the param1 type only after creation succeeded, so a
            // failed creation never reaches this call.
            _skillComp.SetTargetList(skillTargetType);

            return true;
        }

        public override bool InitState()
        {
            if (!base.InitState())
                return false;

            return true;
        }

        private bool OnBeingHit(IEventParam eventParam, CombatLogNode logNode)
        {
            EventParamSkillOutput paramSkillOutput = eventParam as EventParamSkillOutput;
            if (paramSkillOutput == null)
                return false;

            SkillOutputActive output = paramSkillOutput.Output as SkillOutputActive;
            if (output == null)
                return false;

            // Example: with _amountType None, hits of 30 and 45 leave _amount at 75; with a
            // specific type set, a hit of any other type adds nothing.
            if (_amountType == ActiveAmountType.None || _amountType == output.AmountType)
            {
                _amount += output.AmountFinal;
            }

            // Returns false whether or not the hit was counted.
            return false;
        }
    }
}

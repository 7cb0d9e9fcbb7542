/*
 * Mutable result of an active skill application. It carries the caster, actor, skill component and
 * target, along with an amount, a hit count and a set of flags that other combat code can read and
 * set. Load and InitState both read the on-active spec and reset the amount type from it. Absorb
 * moves part of the amount into an absorbed total, clamped by the absorber's capacity, and zeroes
 * the output once all of it is taken.
 */
using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    [Serializable]
    public class SkillOutputActive : GameObject<SpecSkillOnActiveInfo>, ISkillOutput
    {
        private IUnit _caster;
        private ISkillActor _actor;
        private ActiveSkillComp _skillComp;
        private IUnit _target;
        /// <summary>
        /// A hit count of 1 is the default until a caller changes it.
        /// </summary>
        private int _count = 1;
        private float _amount;
        private ActiveAmountType _activeAmountType;
        private float _absorbAmount;
        private bool _isImmune;
        private bool _isCritical;
        private bool _ignoreEvent;
        private bool _isIgnoreDefence;
        private bool _ignoreDefence;
        private bool _ignoreEnhance;
        /// <summary>
        /// Of the flags, only this one starts true; all the others start false.
        /// </summary>
        private bool _ignoreInitial = true;
        private bool _ignoreCritical;
        private bool _ignoreImmune;
        private bool _ignoreMezBlind;
        private bool _forceCritical;
        private bool _isFeatured;
        private bool _isZero;

        public SkillOutputActive(IUnit caster, ISkillActor actor, ActiveSkillComp skillComp, IUnit target)
        {
            _caster = caster;
            _actor = actor;
            _skillComp = skillComp;
            _target = target;
        }

        public IUnit Caster
        {
            get { return _caster; }
        }
        public ISkillActor SkillActor
        {
            get { return _actor; }
        }

        public ISkillComp SkillComp
        {
            get { return _skillComp; }
        }
        public ActiveSkillComp ActiveSkillComp
        {
            get { return _skillComp; }
        }

        public IUnit Target
        {
            get { return _target; }
        }

        public ActiveAmountType AmountType
        {
            get { return _activeAmountType; }
            set { _activeAmountType = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public float Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public float AbsorbAmount => _absorbAmount;

        /// <summary>
        /// The cast truncates toward zero, so an amount of 12.9 yields 12.
        /// </summary>
        public int AmountFinal { get { return (int)_amount; } }

        public bool IsImmune { get { return _isImmune; } set { _isImmune = value; } }

        public bool IsCritical { get { return _isCritical; } set { _isCritical = value; } }

        public bool IsIgnoreDefence { get { return _isIgnoreDefence; } set { _isIgnoreDefence = value; } }

        public bool IgnoreEvent { get { return _ignoreEvent; } set { _ignoreEvent = value; } }

        public bool IgnoreDefence { get { return _ignoreDefence; } set { _ignoreDefence = value; } }

        public bool IgnoreEnhance { get { return _ignoreEnhance; } set { _ignoreEnhance = value; } }

        public bool IgnoreInitial { get { return _ignoreInitial; } set { _ignoreInitial = value; } }

        public bool IgnoreCritical { get { return _ignoreCritical; } set { _ignoreCritical = value; } }

        public bool IgnoreImmune { get { return _ignoreImmune; }set { _ignoreImmune =value; } }

        public bool IgnoreMezBlind { get { return _ignoreMezBlind; } set { _ignoreMezBlind = value; } 
        }
        public bool ForceCritical { get { return _forceCritical; } set { _forceCritical = value; } }
        public bool IsFeatured { get { return _isFeatured; }  set { _isFeatured = value; }}

        public bool IsZero => _isZero;

        /// <summary>
        /// This dereferences _skillComp, so it works only on outputs that were built with a skill
        /// component; IsFeatured picks the feature list over the normal list.
        /// </summary>
        public List<SpecSkillEffectObjectInfo> EffectList
        {
            get
            {
                if(_isFeatured)
                {
                    return _skillComp.FeatureEffectList;
                }
                return _skillComp.EffectList;
            }
        }

        public override bool Load(long code)
        {
            if (code <= 0)
            {
                return true;
            }

            if (Caster == null) DebugUtils.Assert(false);

            _spec = (SpecSkillOnActiveInfo)CorgiStaticData.Instance.GetData("skillOnActiveInfo", code);
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // InitState runs right after this and repeats the lookup, so the value set here is
            // overwritten by the same spec value.
            _activeAmountType = _spec.amountType; // this can be changed at realtime by script.

            return InitState();
        }

        public override bool InitState()
        {
            bool isOk = base.InitState();

            // The spec is read again through Code rather than the Load argument.
            _spec = (SpecSkillOnActiveInfo)CorgiStaticData.Instance.GetData("skillOnActiveInfo", Code);
            if (_spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // Calling InitState again discards any amount type a script changed and restores the
            // spec default.
            _activeAmountType = _spec.amountType; // this can be changed at realtime by script.
            return true;
        }

        /// <summary>
        /// The amount parameter is the absorber's capacity. For example, with AmountFinal 100 and
        /// rate 0.3, the absorb is 30; a capacity of 20 cuts it to 20, leaving 80, and 20 is
        /// returned. With rate 1.5 and capacity 500, the absorb of 150 is clamped to 100 and the
        /// output is zeroed.
        /// </summary>
        public int Absorb(int amount, float absorbRate)
        {
            // The absorb is based on the truncated amount, not on the float _amount.
            int absorbAmount = (int) (AmountFinal * absorbRate);
            if (amount < absorbAmount)
            {
                absorbAmount = amount;
            }

            if (absorbAmount < AmountFinal)
            {
                // Subtracting from the float keeps any fractional part of the remaining amount.
                _amount -= absorbAmount;
            }
            else
            {
                absorbAmount = AmountFinal;
                SetZero();
            }

            // The absorbed total builds up across repeated Absorb calls.
            _absorbAmount += absorbAmount;
            return absorbAmount;
        }

        /// <summary>
        /// This is the only method that sets IsZero, and it is reached from Absorb whenever the
        /// absorb covers the whole amount.
        /// </summary>
        public void SetZero()
        {
            _amount = 0;
            _isZero = true;
        }
    }
}

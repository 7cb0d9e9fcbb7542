/*
 * Records one action outcome: its result type, the units and skill objects involved, an integer
 * parameter and a being-hit flag. Only Param has a setter, so every other value is fixed at
 * construction. GetEffectList decides from the result type whether the outcome carries visual
 * effects and, if so, takes them from the skill component.
 */
using System.Collections.Generic;
using Corgi.Spec;

using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActionResult
    {
        #region Members

        private ActionResultType _actionType;
        private IUnit _caster;
        private IUnit _target;
        private ISkillActor _actor;
        private ISkillComp _skillComp;
        private SkillInst _skillInst;
        private int _param;
        private bool _isBeingHit;

        #endregion Members

        #region Constructor

        // ===================================================================
        public ActionResult( ActionResultType actionType, IUnit caster, IUnit target, ISkillActor actor, ISkillComp skillComp=null, SkillInst skillInst=null, int param=0, bool isBeingHit=false )
        {
            _actionType = actionType;
            _caster = caster;
            _target = target;
            _actor = actor;
            _skillInst = skillInst;
            _skillComp = skillComp;
            _param = param;
            _isBeingHit = isBeingHit;
        }

        #endregion Constructor

        #region Properties

        // ===================================================================
        public ActionResultType ActionType { get { return _actionType; } }

        // ===================================================================
        public IUnit Caster { get { return _caster; } }

        // ===================================================================
        public IUnit Target { get { return _target; } }

        // ===================================================================
        public ISkillActor Actor { get { return _actor; } }

        // ===================================================================
        public ISkillComp SkillComp { get { return _skillComp; } }

        // ===================================================================
        public SkillInst SkillInst { get { return _skillInst; } }

        // ===================================================================
        public int Param { get { return _param; } set { _param = value; } }

        // ===================================================================
        public bool IsBeingHit { get { return _isBeingHit; } }

        #endregion Properties

        #region Functions

        // ===================================================================
        public List<SpecSkillEffectObjectInfo> GetEffectList()
        {
            // Deaths and base attacks carry no effect list.
            if( _actionType == ActionResultType.Die || _actionType == ActionResultType.BaseAttack )
                return null;
            if( _actionType == ActionResultType.Die )
            {
                return null;
            }
            // Removal, expiry and dispel results also return null, so only the remaining types
            // reach the skill component.
            if( _actionType == ActionResultType.RemoveContinuous || _actionType == ActionResultType.RemoveAllContinuous || _actionType == ActionResultType.RemoveRandomContinuous || _actionType == ActionResultType.Expired || _actionType == ActionResultType.DispelBuff )
            {
                return null;
            }
            // A result built without a skill component returns null here, even for a type that
            // passed the checks above.
            if( _skillComp != null )
            {
                return _skillComp.EffectList;
            }
            return null;
        }

        #endregion Functions
    }
}

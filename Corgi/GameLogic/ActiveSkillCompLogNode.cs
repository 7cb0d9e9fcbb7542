/*
 * Logs the output of an active skill component, wrapping a SkillOutputActive and passing its
 * component and target to the base node. ProcessEffect resolves the caster and target UI indices
 * from the output before base processing, and ProcessLogNodeEffect then plays each effect between
 * those indices. Subclasses override the OnAttackedEffect hook to show hit results such as HP
 * changes and floating text. The hook runs at each BeingHit effect, or once at the end if the list
 * has none.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActiveSkillCompLogNode : SkillCompLogNode
    {
        #region Protected Variables

        protected SkillOutputActive _output;
        #endregion Protected Variables

        #region CombatLogNode Functions
        // ===================================================================
        public ActiveSkillCompLogNode( DungeonLogType logType, SkillOutputActive output ) : base( logType, output.SkillComp, output.Target ) { _output = output; }

        // ===================================================================
        public bool IsCritical { get { return _output.IsCritical; } }
        #endregion CombatLogNode Functions

        #region Public Functions
        // ===================================================================
        public override string GetDesc()
        {
            // Immune outputs produce no log line, and subclasses that start from base.GetDesc
            // inherit this.
            if( _output.IsImmune )
                return null;

            return base.GetDesc();
        }

        // ===================================================================
        public override float ProcessEffect( ICombatUIInterface manager, ref float nodeDelay, int depthCount )
        {
            if( _output == null )
                return nodeDelay;

            // -1 marks a missing actor, owner or target. The subclass hooks check _targetIndex
            // against -1 before showing text.
            _casterIndex = _output.SkillActor == null || _output.SkillActor.Owner == null ? -1 : _output.SkillActor.Owner.UnitIndex;
            _targetIndex = _target == null ? -1 : _target.UnitIndex;

            return base.ProcessEffect( manager, ref nodeDelay, depthCount );
        }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            bool isHit = false;
            List<SpecSkillEffectObjectInfo> list = _output.EffectList;
            float endDelay = 0.0f;
            // A null list returns 0 at once, so the hit hook never runs for it.
            if( list == null )
                return endDelay;

            for( int i=0; i < list.Count; ++i )
            {
                SpecSkillEffectObjectInfo effectInfo = list[ i ];
                if( effectInfo != null && effectInfo.EffectType == EffectType.BeingHit )
                {
                    isHit = true;
                    // The hook runs before the BeingHit effect itself is shown, and runs once per
                    // BeingHit entry if there are several.
                    float attackedEndDelay = OnAttackedEffect( manager, ref nodeDelay );
                    endDelay = Math.Max( endDelay, attackedEndDelay );
                }

                // Null entries still reach ShowSkillEffect; only the type check above skips them.
                float visualDelay = manager.ShowSkillEffect( effectInfo, _casterIndex, _targetIndex, ref nodeDelay );
                endDelay = Math.Max( endDelay, visualDelay );
            }

            // Makes sure the hit hook runs once even when the list has no BeingHit entry.
            if( isHit == false )
            {
                float attackedEndDelay = OnAttackedEffect( manager, ref nodeDelay );
                endDelay = Math.Max( endDelay, attackedEndDelay );
            }

            return Math.Max( nodeDelay, endDelay );
        }
        #endregion Public Functions

        #region Protected Functions
        // ===================================================================
        protected virtual float OnAttackedEffect( ICombatUIInterface manager, ref float nodeDelay ) { return nodeDelay; }
        #endregion Protected Functions
    }

}

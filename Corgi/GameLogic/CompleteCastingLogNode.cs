/*
 * Logs a finished cast. It shows a casting effect fetched from static data by a fixed id, then the
 * action's own effects filtered to the Casting type, both at the owner's slot, and schedules an
 * Interrupt status tween. It writes no description and no JSON.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class CompleteCastingLogNode : ActionLogNode
    {
        #region CombatLogNode Implements
        // ===================================================================
        public CompleteCastingLogNode( DungeonLogType logType, IUnit unit, IAction action, ActionInput input ) : base( logType, unit, action, input ) { }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            SpecSkillEffectObjectInfo casting = Singleton< CorgiStaticData >.Instance.GetSkillEffectObjectList( 102 );
            List<SpecSkillEffectObjectInfo> list = _action.EffectList;

            // -1 when the action has no owner.
            int unitIndex = _action.Owner == null ? -1 : _action.Owner.UnitIndex;

            float endDelay = 0.0f;
            // Skipped when static data has no such effect.
            if( casting != null )
                endDelay = manager.ShowSkillEffect( casting, unitIndex, -1, ref nodeDelay );

            // The returned end delay comes from this call. The casting effect affects it only
            // through nodeDelay, which both calls take by ref.
            endDelay = manager.ShowSkillEffect( list, unitIndex, -1, ref nodeDelay, new EffectType[] { EffectType.Casting } );
            // Scheduled 0.5 before the node delay. For example, a node delay of 3.0 gives 2.5.
            manager.OnCompleteTween( nodeDelay - 0.5f, unitIndex, StatusEffectCode.Interrupt, _action.Owner );

            return Math.Max( nodeDelay, endDelay );
        }

        // ===================================================================
        public override string GetDesc() { return null; }

        #endregion CombatLogNode Implements

        #region ISerializeObject Functions
        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject) { }
        #endregion ISerializeObject Functions
    }
}

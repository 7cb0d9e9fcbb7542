/*
 * Logs channeling by showing a single effect, fetched from static data by a fixed id, at the
 * action owner's slot, then scheduling a status tween for that owner. It writes no description and
 * no JSON.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ChannelingLogNode : ActionLogNode
    {
        #region CombatLogNode Implements
        // ===================================================================
        public ChannelingLogNode( DungeonLogType logType, IUnit unit, IAction action, ActionInput input ) : base( logType, unit, action, input ) { }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            // If static data has no such effect, nothing is shown and the delay passes through
            // unchanged.
            SpecSkillEffectObjectInfo channeling = Singleton< CorgiStaticData >.Instance.GetSkillEffectObjectList( 112 );
            if( channeling == null )
                return nodeDelay;

            // Wrapped in a new list because this ShowSkillEffect overload takes a list.
            List<SpecSkillEffectObjectInfo> list = new List<SpecSkillEffectObjectInfo>();
            list.Add( channeling );

            // -1 when the action has no owner.
            int unitIndex = _action.Owner == null ? -1 : _action.Owner.UnitIndex;
            float endDelay = manager.ShowSkillEffect( list, unitIndex, -1, ref nodeDelay );

            // Scheduled 0.5 before the node delay with the CancelCast code. For example, a node
            // delay of 2.0 schedules it at 1.5.
            manager.OnCompleteTween( nodeDelay - 0.5f, unitIndex, StatusEffectCode.CancelCast, _action.Owner );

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

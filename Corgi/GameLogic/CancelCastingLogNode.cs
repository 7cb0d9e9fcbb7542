/*
 * Logs a unit's cancelled cast. It fills the base description format with the unit's log name and
 * the action name, and serializes the unit and action indices.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class CancelCastingLogNode : CombatLogNode
    {
        #region Private Variables
        
        private IUnit _unit;
        private IAction _action;
        #endregion Private Variables

        #region CombatLogNode Implements
        // ===================================================================
        public CancelCastingLogNode( DungeonLogType logType, IUnit unit, IAction action ): base( logType )
        {
            _unit = unit;
            _action = action;
        }

        // ===================================================================
        public override string GetDesc()
        {
            // The base result is used as the format string. Null means no log line, and the unit
            // and action are not touched in that case.
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            return CorgiString.Format( strFormat, _unit.NameForLog, _action.Name );
        }
        #endregion CombatLogNode Implements

        #region ISerializeObject Functions
        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField( "unitIndex", _unit.UnitIndex );
            // Writes the action under the key "actionIndex", whereas ActionLogNode writes it under
            // "action".
            thisObject.AddField( "actionIndex", _action.ActionIndex );
        }
        #endregion ISerializeObject Functions
    }
}

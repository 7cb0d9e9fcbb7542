/*
 * Logs the moment before a unit acts, carrying the unit's status ids and whether the unit was kept
 * from acting. It describes only the blocked case, using the localized "onMez" format with the
 * unit's log name and status string. It adds no base delay and plays no effects.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class PreActionLogNode : ActionLogNode
    {
        #region Private Variables

        private List<long> _statusList;
        private bool _isNoAction;
        #endregion Private Variables

        #region Properties
        /// <summary>
        /// Never a combat message, whatever the action.
        /// </summary>
        public override bool IsCombatMessage { get { return false; } }
        #endregion Propeties

        #region CombatLogNode Implements
        // ===================================================================
        public PreActionLogNode( DungeonLogType logType, IUnit unit, IAction action, List<long> statusList, bool isNoAction ) : base( logType, unit, action, null )
        {
            _statusList = statusList;
            _isNoAction = isNoAction;
        }

        // ===================================================================
        public override string GetDesc()
        {
            // A unit that does act gives no line.
            if( _isNoAction == false )
                return null;

            // An empty status list gives no line.
            if( _statusList.Count <= 0 )
                return null;

            string strFormat = Singleton<CorgiStaticStringData>.Instance.GetString( LangStringType.combat, "onMez" );
            if( strFormat == null )
                return null;

            // A null status string gives no line.
            string name = _unit.StatusString;
            if( name == null )
                return null;

            return CorgiString.Format( strFormat, _unit.NameForLog, name );
        }

        // ===================================================================
        protected override float GetBaseDelay() { return 0.0f; }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            return nodeDelay;
        }

        #endregion CombatLogNode Implements
    }
}

/*
 * Records the unit whose turn comes up in the action order, holding only that unit. It produces no
 * description and writes no JSON fields.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActionOrderLogNode : CombatLogNode
    {
        #region Private Variables

        private IUnit _unit;
        #endregion Private Variables

        #region Public Functions
        // ===================================================================
        public ActionOrderLogNode( DungeonLogType logType, IUnit unit ): base( logType ) { _unit = unit; }

        // ===================================================================
        public override string GetDesc() { return null; }

        #endregion Public Functions

        #region ISerializeObject Functions

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject) { }

        /// <summary>
        /// Replaces the held unit, so the same node can then refer to a different unit without
        /// building a new one.
        /// </summary>
        public void Set( IUnit unit )
        {
            _unit = unit;
        }
        #endregion ISerializeObject Functions
    }
}

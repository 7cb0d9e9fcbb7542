/*
 * Logs an event tied to a dungeon rather than a unit. It holds the dungeon, produces no
 * description and writes no JSON fields.
 */
using Corgi.Spec;

using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DungeonLogNode : CombatLogNode
    {
        #region Private Variables

        private IDungeon _dungeon;
        
        #endregion Private Variables

        #region Public Functions
        // ===================================================================
        public DungeonLogNode( DungeonLogType logType, IDungeon dungeon ) : base( logType ) { _dungeon = dungeon; }

        // ===================================================================
        public override string GetDesc() { return null; }

        #endregion Public Functions

        #region ISerializeObject Functions

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject) { }
        #endregion ISerializeObject Functions
    }
}

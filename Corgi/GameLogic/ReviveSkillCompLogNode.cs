/*
 * Logs a revive skill component on a target. The base format is filled with only the target's log
 * name, effects play as in the base node, and nothing is serialized.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ReviveSkillCompLogNode : SkillCompLogNode
    {
        #region Private Variables

        private ReviveSkillComp _skillComp;
        #endregion Private Variables

        #region Skill Node Implements
        // ===================================================================
        public ReviveSkillCompLogNode( DungeonLogType logType, IUnit target, ReviveSkillComp skillComp ) : base( logType, skillComp, target ) { _skillComp = skillComp; }

        // ===================================================================
        public override string GetDesc()
        {
            // A null base format means no line.
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            return CorgiString.Format( strFormat, _target.NameForLog );
        }

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        { }
        #endregion Skill Node Implements
    }
}

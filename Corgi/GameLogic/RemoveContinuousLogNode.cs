/*
 * Logs the removal of a continuous skill instance, built from the instance's component and target.
 * It describes the removal only for a visible instance on a living target, and it plays no
 * effects.
 */
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class RemoveContinuousLogNode : SkillCompLogNode
    {
        #region Private Variables
        private SkillInst _skillInst;
        #endregion Private Variables

        #region Skill Node Implements
        // ===================================================================
        public RemoveContinuousLogNode( DungeonLogType logType, SkillInst skillInst ) : base( logType, skillInst.SkillComp, skillInst.Target ) { _skillInst = skillInst; }

        // ===================================================================
        public override string GetDesc()
        {
            // Checked before the base description, so a hidden instance skips it.
            if( _skillInst.Visible == false )
                return null;

            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            // Dead targets get no removal line.
            if( _skillInst.Target.IsAlive() == false )
                return null;

            return CorgiString.Format( strFormat, _skillInst.Target.NameForLog, _skillInst.Name );
        }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            // Returns the incoming delay, so no time is added.
            return nodeDelay;
        }
        protected override void SerializeNode(JSONObject thisObject) { }
        #endregion Skill Node Implements
    }
}

/*
 * Logs a dispel, optionally bound to the skill instance that was removed. With an instance it
 * gives a line naming the target and the instance, and plays no effects. Without one it gives no
 * line and plays the base effects.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DispelSkillCompLogNode : ActiveSkillCompLogNode
    {
        #region Private Variables
        private SkillInst _skillInst;
        #endregion Private Variables

        #region Skill Node Implements
        // ===================================================================
        public DispelSkillCompLogNode( DungeonLogType logType, SkillOutputActive output, SkillInst skillInst = null )
            : base( logType, output )
        {
            _skillInst = skillInst;
        }

        // ===================================================================
        public override string GetDesc()
        {
            // No instance means no log line, even if the base would return a format.
            if( _skillInst == null )
                return null;

            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            return CorgiString.Format( strFormat, _target.NameForLog, _skillInst.Name );
        }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            if( _skillInst == null )
            {
                // Only the case without an instance plays effects.
                return base.ProcessLogNodeEffect( manager, ref nodeDelay );
            }
            else
            {
                // Returns 0 rather than the incoming delay, so no time is reserved for this node.
                return 0.0f;
            }
        }
        #endregion Skill Node Implements
    }
}

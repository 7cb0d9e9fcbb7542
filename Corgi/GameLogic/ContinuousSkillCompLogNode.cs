/*
 * Logs a continuous skill component on a target. Hidden components give no log line, and visible
 * ones fill the base format with the target's log name and the component name. Effect playback is
 * the base behaviour, and nothing is serialized.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ContinuousSkillCompLogNode : SkillCompLogNode
    {
        #region Private Variables

        /// <summary>
        /// Keeps the component at its concrete type so Visible and Name can be read. The base node
        /// receives the same object.
        /// </summary>
        private ContinuousSkillComp _skillComp;
        #endregion Private Variables

        #region CombatLogNode Implements
        // ===================================================================
        public ContinuousSkillCompLogNode( DungeonLogType logType, ContinuousSkillComp skillComp, IUnit target )
            : base( logType, skillComp, target )
        {
            _skillComp = skillComp;
        }

        // ===================================================================
        public override string GetDesc()
        {
            // Checked before the base description, so a hidden component is never formatted.
            if( _skillComp.Visible == false )
                return null;

            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            return CorgiString.Format( strFormat, _target.NameForLog, _skillComp.Name );
        }

        // ===================================================================
        protected override void SerializeNode( JSONObject thisObject ){ }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            // Passes straight through to the base and returns its result unchanged.
            float startDelay = base.ProcessLogNodeEffect( manager, ref nodeDelay );
            return startDelay;
        }
        #endregion CombatLogNode Implements
    }
}

/*
 * Logs an HP drain by an active skill, carrying the drained amount separately from the output.
 * GetDesc shows that amount in green with the target and skill names. The hit hook shows it as a
 * heal popup with an HP update at the target slot. Nothing is serialized.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DrainHPSkillCompLogNode : ActiveSkillCompLogNode
    {
        #region Private Variables
        /// <summary>
        /// This amount is shown and applied instead of the output's final amount.
        /// </summary>
        private int _drainAmount;
        #endregion Private Variables

        #region Skill Node Implements
        // ===================================================================
        public DrainHPSkillCompLogNode( DungeonLogType logType, SkillOutputActive output, int drainAmount ) : base( logType, output )
        {
            _drainAmount = drainAmount;
        }

        // ===================================================================
        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            string drainHPStr = CorgiColor.BBC_COLOR_GREEN + _drainAmount + CorgiColor.BBC_COLOR_END;
            return CorgiString.Format( strFormat, _target.NameForLog, this.SkillComp.Actor.Name, drainHPStr );
        }

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        { }

        // ===================================================================
        protected override float OnAttackedEffect( ICombatUIInterface manager, ref float nodeDelay )
        { 
            float endDelay = nodeDelay;
            // Unlike the damage and heal nodes, immunity is not checked; only a missing target
            // slot skips the display.
            if( _targetIndex != -1 )
            {
                // For example, a drain of 35 gives "+35".
                string text = "+" + _drainAmount;
                TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Heal, text );
                ProcessLogNodeHPUpdate( manager, _drainAmount, _logType, endDelay );
                // Passes 0 as the final amount, whereas the damage and heal nodes pass the amount
                // itself.
                ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, 0 );
                endDelay += CorgiConst.SCT_SHOW_INTERVAL;
            }
            return endDelay;
        }
        #endregion Skill Node Implements
    }
}

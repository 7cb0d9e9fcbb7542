/*
 * Logs power restored by an active skill. GetDesc shows the final amount in blue with the target,
 * caster and skill names. The hit hook shows a power popup at the target slot. Nothing is
 * serialized.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class RestorePowerSkillCompLogNode : ActiveSkillCompLogNode
    {
        #region Skill Node Implements
        // ===================================================================
        public RestorePowerSkillCompLogNode( DungeonLogType logType, SkillOutputActive output ) : base( logType, output ) { }

        // ===================================================================
        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            string powerStr = CorgiColor.BBC_COLOR_BLUE + _output.AmountFinal + CorgiColor.BBC_COLOR_END;
            // The format arguments are target, caster, skill name, then the colored amount.
            return CorgiString.Format( strFormat, _target.NameForLog, _output.SkillComp.Caster.NameForLog, _output.SkillComp.Actor.Name, powerStr );
        }

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        {}

        // ===================================================================
        protected override float OnAttackedEffect( ICombatUIInterface manager, ref float nodeDelay )
        { 
            float endDelay = nodeDelay;
            // Immunity is not checked here; only a missing target slot skips the display.
            if( _targetIndex != -1 )
            {
                string text = string.Empty;
                // Only positive amounts get a plus sign. For example, 20 gives "+20", 0 gives "0"
                // and -5 gives "-5".
                if( _output.AmountFinal > 0 )
                {
                    text = "+" + _output.AmountFinal;
                }
                else
                {
                    text = _output.AmountFinal.ToString();
                }
                TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Power, text );
                // Shows only the popup, with no HP update.
                ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                // Adds fixed spacing after the popup so later output starts after it.
                endDelay += CorgiConst.SCT_SHOW_INTERVAL;
            }
            return endDelay;
        }
        #endregion Skill Node Implements
    }
}

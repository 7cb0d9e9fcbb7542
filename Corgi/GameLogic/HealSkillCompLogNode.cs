/*
 * Logs healing by an active skill. OnUpdate sets one of four heal log types from the critical flag
 * and whether the actor's action type is Attack, and GetDesc picks its format arguments by that
 * type. The hit hook shows a critical or plain heal popup and the HP update at the target slot.
 * Nothing is serialized.
 */
using Corgi.Spec;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class HealSkillCompLogNode : ActiveSkillCompLogNode
    {
        #region Skill Node Implements
        // ===================================================================
        public HealSkillCompLogNode( DungeonLogType logType, SkillOutputActive output ) : base( logType, output ) { }

        // ===================================================================
        public override void OnUpdate()
        {
            // For example, a non-critical heal from an actor whose type is not Attack gives Heal.
            if( _output.IsCritical )
            {
                if( _output.SkillActor.ActionType == ActionType.Attack )
                    _logType = DungeonLogType.CriticalHealAttacked;
                else
                    _logType = DungeonLogType.CriticalHeal;
            }
            else
            {
                if( _output.SkillActor.ActionType == ActionType.Attack )
                    _logType = DungeonLogType.HealAttacked;
                else
                    _logType = DungeonLogType.Heal;
            }
        }

        // ===================================================================
        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            // Checked after the base format but before the actor is used, so a heal without an
            // actor gives no line.
            if( this.SkillComp.Actor == null )
                return null;

            string heal = CorgiColor.BBC_COLOR_GREEN + _output.AmountFinal + CorgiColor.BBC_COLOR_END;
            // Caster-side types take caster, skill, target and amount. The Attacked types take
            // target, skill and amount. Any other type gives no line.
            if( _logType == DungeonLogType.Heal || _logType == DungeonLogType.CriticalHeal )
            {
                return CorgiString.Format( strFormat, this.SkillComp.Caster.NameForLog, this.SkillComp.Actor.Name, _target.NameForLog, heal );
            }
            else if( _logType == DungeonLogType.HealAttacked || _logType == DungeonLogType.CriticalHealAttacked )
            {
                return CorgiString.Format( strFormat, _target.NameForLog, this.SkillComp.Actor.Name, heal );
            }
            else
                return null;
        }

        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        {}

        // ===================================================================
        protected override float OnAttackedEffect( ICombatUIInterface manager, ref float nodeDelay )
        { 
            float endDelay = nodeDelay;
            // Skipped for a missing target slot or an immune output, and the delay is then
            // returned unchanged.
            if( _targetIndex != -1 && _output.IsImmune == false )
            {
                // For example, a heal of 50 gives "+50".
                string text = "+" + _output.AmountFinal;
                // Unlike the damage node, this leaves the log type as OnUpdate set it.
                if( IsCritical )
                {
                    TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Heal_Critical, text );
                    ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                    ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                }
                else
                {
                    TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Heal, text );
                    ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                    ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                }
                // Adds fixed spacing after the popup so later output starts after it.
                endDelay += CorgiConst.SCT_SHOW_INTERVAL;
            }
            return endDelay;
        }
        #endregion Skill Node Implements
    }
}

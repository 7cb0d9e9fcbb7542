/*
 * Logs damage dealt by an active skill. OnUpdate picks the log type from whether the hit was
 * critical and whether the skill actor's action type is Attack, and GetDesc chooses its format
 * arguments by that type. OnAttackedEffect, called from the base effect playback, sends the HP
 * change and a floating damage number to the target's slot. SerializeNode writes the target id,
 * the target index and the final damage.
 */
using Corgi.Spec;

using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class DamageSkillCompLogNode : ActiveSkillCompLogNode
    {
        #region Public Functions

        // ===================================================================
        public DamageSkillCompLogNode( DungeonLogType logType, SkillOutputActive output ) : base( logType, output ) { }
        #endregion Public Functions

        #region Skill Node Functions
        // ===================================================================
        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if( strFormat == null )
                return null;

            // Reads the actor through SkillComp, so both the skill component and its actor must be
            // non-null here.
            string skillName = this.SkillComp.Actor.Name;
            // Wraps the final damage in scarlet color tags, so 120 becomes the opening tag, 120,
            // then the closing tag.
            string damage = CorgiColor.BBC_COLOR_SCARLET + _output.AmountFinal + CorgiColor.BBC_COLOR_END;
            // Caster-side types take caster, skill, target and damage. The Attacked types take
            // target, skill and damage. Any other type gives no line.
            if( _logType == DungeonLogType.BaseAttack || _logType == DungeonLogType.Critical )
            {
                return CorgiString.Format( strFormat, this.SkillComp.Caster.NameForLog, skillName, _target.NameForLog, damage );
            }
            else if( _logType == DungeonLogType.BaseAttacked || _logType == DungeonLogType.CriticalAttacked )
            {
                return CorgiString.Format( strFormat, _target.NameForLog, skillName, damage );
            }
            else
                return null;

        }

        // ===================================================================
        protected override void SerializeNode(JSONObject jsonObject)
        {
            jsonObject.AddField( "targetId", _output.Target.Id );
            jsonObject.AddField( "targetIndex", _output.Target.UnitIndex );
            jsonObject.AddField( "damage", _output.AmountFinal );
        }

        // ===================================================================
        public override void OnUpdate()

        {
            // Attack actors get the Attacked variants and all others get the plain ones. For
            // example, a critical hit from an Attack actor gives CriticalAttacked.
            if( _output.IsCritical )
            {
                if( _output.SkillActor.ActionType == ActionType.Attack )
                    _logType = DungeonLogType.CriticalAttacked;
                else
                    _logType = DungeonLogType.Critical;
            }
            else
            {
                if( _output.SkillActor.ActionType == ActionType.Attack )
                    _logType = DungeonLogType.BaseAttacked;
                else
                    _logType = DungeonLogType.BaseAttack;
            }
        }

        // ===================================================================
        protected override float OnAttackedEffect( ICombatUIInterface manager, ref float nodeDelay )
        { 
            float endDelay = nodeDelay;
            // Shows nothing for a missing target slot or an immune output, and the delay then
            // passes through unchanged.
            if( _targetIndex != -1 && _output.IsImmune == false )
            {
                // Damage is shown negated, so 120 gives "-120".
                string text = "-" + _output.AmountFinal.ToString();
                if( IsCritical )
                {
                    // Replaces the type OnUpdate set, so a GetDesc call after playback sees
                    // Critical or BaseAttack even for Attack actors.
                    _logType = DungeonLogType.Critical;
                    if( _output.SkillActor.ActionType == ActionType.Attack )
                    {
                        TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Hit_Critical, text );
                        // The HP update is queued at the delay from before the text. The text call
                        // can then advance endDelay by ref.
                        ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                        ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                    }
                    else
                    {
                        TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Damage_Critical, text );
                        ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                        ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                    }
                }
                else
                {
                    // Non-critical hits reset the type to BaseAttack.
                    _logType = DungeonLogType.BaseAttack;
                    if( _output.SkillActor.ActionType == ActionType.Attack )
                    {
                        TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Hit, text );
                        ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                        ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                    }
                    else
                    {
                        TextUIMessage textPopupMessage = new TextUIMessage( TextUIType.Damage, text );
                        ProcessLogNodeHPUpdate( manager, _output.AmountFinal, _logType, endDelay );
                        ProcessLogNodeText( manager, textPopupMessage, _logType, ref endDelay, _output.AmountFinal );
                    }
                }
                // Adds fixed spacing after the popup, so the next delay the caller gets falls
                // after it.
                endDelay += CorgiConst.SCT_SHOW_INTERVAL;
            }
            return endDelay;
        }
        #endregion Skill Node Functions
    }
}

/*
 * Represents one unit's action as a combat log entry, holding the acting unit, the action and its
 * input, and turns them into a log line and UI playback. ProcessEffect caches the unit's UI index
 * and seeds the delay from the unit's base delay before base processing, so the HP, text and
 * effect calls made during that processing all use the cached index. GetDesc gives nothing for
 * actions that are not combat-logged, a localized casting line for casting actions, and the base
 * description otherwise. SerializeNode writes the unit, action, target and casting turn indices to
 * JSON.
 */
using Corgi.Spec;
using System.Collections.Generic;
using System;

namespace Corgi.GameLogic
{
    [Serializable]
    public class ActionLogNode : CombatLogNode
    {
        #region Protected Variables

        protected IUnit _unit;
        /// <summary>
        /// UI slot of the unit. Only ProcessEffect sets it, so it holds the int default of 0 until
        /// ProcessEffect has run, and the HP and text calls use it.
        /// </summary>
        protected int _uiIndex;
        protected IAction _action;
        protected ActionInput _actionInput;
        #endregion Protected Variables

        #region Public Functions
        // ===================================================================
        public ActionLogNode(DungeonLogType logType, IUnit unit, IAction action, ActionInput input ) : base( logType )
        {
            _unit = unit;
            _action = action;
            _actionInput = input;
        }

        // ===================================================================
        public IAction Action { get { return _action; } }
        public override ActionInput ActionInput { get { return _actionInput; } }
        /// <summary>
        /// Reads through to the action, so _action must be non-null when this is read.
        /// </summary>
        public override bool IsCombatMessage { get { return _action.IsCombatMessage; } }

        // ===================================================================
        public bool IsMonsterAction { get { return _unit != null && _unit.UnitType == UnitType.Monster; } }

        // ===================================================================
        public override string GetDesc()
        {

            string strFormat = null;
            if( _action.IsCombatLog == false )
            {
                return null;
            }

            // Casting actions use their own localized "casting" format, filled with the unit's log
            // name and the action name, and skip the base description.
            if( _action.IsCasting )
            {
                strFormat = Singleton<CorgiStaticStringData>.Instance.GetString( LangStringType.combat, "casting" );
                return CorgiString.Format( strFormat, _unit.NameForLog, _action.Name );
            }
            else
            {
                return base.GetDesc();
            }
        }
        #region CombatLogNode Functions
        // ===================================================================
        public override void ProcessLogNodeHPUpdate( ICombatUIInterface manager, int amount, DungeonLogType logType, float nodeDelay )
        {
            manager.UpdateUnitHP( _uiIndex, logType, amount, nodeDelay );
        }

        // ===================================================================
        public override void ProcessLogNodeText( ICombatUIInterface manager, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount )
        {
            // Passes null and -1 for the first two arguments, so the scrolling text is keyed only
            // by this node's cached UI index.
            manager.ShowSCT( null, -1, _uiIndex, msg, logType, ref nodeDelay, finalAmount );
        }
        #endregion CombatLogNode Functions
        #endregion Public Functions

        #region Protected Functions
        // ===================================================================
        protected virtual float GetBaseDelay() { return _unit == null ? 0.0f : _unit.UnitBaseDelay; }
        #endregion Protected Functions

        #region CombatLogNode Implements

        // ===================================================================
        public override float ProcessEffect( ICombatUIInterface manager, ref float nodeDelay, int depthCount )
        {
            // Must come before the base call so that effect, HP and text callbacks made during
            // base processing see the current unit index. It reads _unit, so the unit must be
            // non-null.
            _uiIndex = _unit.UnitIndex;
            // Replaces the caller's incoming delay with the base delay rather than adding to it.
            nodeDelay = GetBaseDelay();
            float endDelay = base.ProcessEffect( manager, ref nodeDelay, depthCount );
            return endDelay;
        }

        // ===================================================================
        public override float ProcessLogNodeEffect( ICombatUIInterface manager, ref float nodeDelay )
        {
            if( _action == null )
                return nodeDelay;

            List<SpecSkillEffectObjectInfo> list = _action.EffectList;
            float endDelay = 0.0f;
            // At action start, unless the action is reserving, only the listed effect types are
            // shown. In every other case the whole list is shown with no type filter.
            if ( _action.ActionState == ActionState.Start && _action.ActivateType != ActionActivateType.Reserving )
                endDelay = manager.ShowSkillEffect( list, _uiIndex, -1, ref nodeDelay, new EffectType[] { EffectType.Skin, EffectType.Fog, EffectType.Shader, EffectType.Projectile, EffectType.Control, EffectType.HPChange } );
            else
                endDelay = manager.ShowSkillEffect( list, _uiIndex, -1, ref nodeDelay );

            // Returns the later of the node delay and the effect end delay. For example, a
            // nodeDelay of 1.2 and an endDelay of 0.8 give 1.2.
            return Math.Max( nodeDelay, endDelay );
        }
        #endregion CombatLogNode Implements

        #region ISerializeObject Functions
        // ===================================================================
        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField( "unitIndex", _unit.UnitIndex );
            thisObject.AddField( "action", _action.ActionIndex );
            thisObject.AddField( "target", _actionInput.TargetIndex );
            thisObject.AddField( "castingTurn", _action.CastingTurn);
        } 
        #endregion ISerializeObject Functions
    }

}

/*
 * Records a luck event for one unit in the combat log. It formats a line with the unit's name,
 * tells the combat UI about the unit, and saves only the unit index.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The unit rolled a lucky extra action for this turn.
    /// </summary>
    [Serializable]
    public class LuckLogNode : CombatLogNode
    {
        private IUnit _unit;

        public LuckLogNode(DungeonLogType logType, IUnit unit) : base(logType)
        {
            _unit = unit;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            // The unit's log name fills the single placeholder of the log type's format.
            return CorgiString.Format(strFormat, _unit.NameForLog);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnUnitCombatLogEvent(_unit.UnitIndex, _logType, nodeDelay);
            // Returns the delay unchanged, so this node adds no wait of its own.
            return nodeDelay;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("unitIndex", _unit.UnitIndex);
        }
    }
}

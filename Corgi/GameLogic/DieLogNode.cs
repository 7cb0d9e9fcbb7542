/*
 * Combat log entry for a unit's death: it formats the unit's log name into the base format, tells
 * the UI about the unit's index at the current delay, and serializes only that index.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A unit's death. Death events are fired with this node as their log parent.
    /// </summary>
    [Serializable]
    public class DieLogNode : CombatLogNode
    {
        private IUnit _deadUnit;

        public DieLogNode(DungeonLogType logType, IUnit deadUnit) : base(logType)
        {
            _deadUnit = deadUnit;
        }

        public IUnit DeadUnit
        {
            get { return _deadUnit; }
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, _deadUnit.NameForLog);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnUnitCombatLogEvent(_deadUnit.UnitIndex, _logType, nodeDelay);
            // Returns nodeDelay unchanged, so a death adds no wait before the next node.
            return nodeDelay;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("unitIndex", _deadUnit.UnitIndex);
        }
    }
}

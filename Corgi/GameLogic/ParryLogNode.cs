/*
 * Logs a parry against one target. The text names the target and the parried amount, the UI is
 * told through the target's index, and the saved record keeps that index and the amount.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The target parried part of a hit; the amount is the damage taken off.
    /// </summary>
    [Serializable]
    public class ParryLogNode : SkillCompLogNode
    {
        private int _parryAmount;

        public ParryLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target, int parryAmount) : base(logType, skillComp, target)
        {
            _parryAmount = parryAmount;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            // Placeholder 0 is the target's log name and placeholder 1 is the parried amount.
            return CorgiString.Format(strFormat, _target.NameForLog, _parryAmount);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnUnitCombatLogEvent(_targetIndex, _logType, nodeDelay);
            // The delay passes through unchanged, so this node adds no wait of its own.
            return nodeDelay;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("targetIndex", _target.UnitIndex);
            thisObject.AddField("parry", _parryAmount);
        }
    }
}

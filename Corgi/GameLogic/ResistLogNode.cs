using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The target resisted a continuous effect. The format takes the target and the skill name.
    /// </summary>
    [Serializable]
    public class ResistLogNode : SkillCompLogNode
    {
        public ResistLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType, skillComp, target)
        {
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, _target.NameForLog, SkillComp.Name);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnUnitCombatLogEvent(_targetIndex, _logType, nodeDelay);
            return nodeDelay;
        }
    }
}

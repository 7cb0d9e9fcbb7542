using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The target negated a skill comp. The format takes the target and the skill name.
    /// </summary>
    [Serializable]
    public class ImmuneLogNode : SkillCompLogNode
    {
        public ImmuneLogNode(DungeonLogType logType, ISkillComp skillComp, IUnit target) : base(logType, skillComp, target)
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
            float endDelay = nodeDelay;
            manager.OnUnitCombatLogEvent(_targetIndex, _logType, nodeDelay);
            return endDelay;
        }
    }
}

using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A skill output broke the target's cast. The format takes the target and the cancelled
    /// action's name.
    /// </summary>
    [Serializable]
    public class InterruptSkillCompLogNode : ActiveSkillCompLogNode
    {
        private IAction _action;

        public InterruptSkillCompLogNode(DungeonLogType logType, SkillOutputActive output, IAction action) : base(logType, output)
        {
            _action = action;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, _target.NameForLog, _action.Name);
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("targetIndex", _target.UnitIndex);
            thisObject.AddField("action", _action.ActionIndex);
        }
    }
}

using System;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A monster leaving a pattern phase. With the floating text on, the phase change is shown
    /// over the monster; DisableSCT turns it off when a later switch of the same call shows it.
    /// </summary>
    [Serializable]
    public class PhaseSwitchLogNode : CombatLogNode
    {
        private Monster _monster;
        private int _phase;
        private bool _visibleSCT;

        public PhaseSwitchLogNode(DungeonLogType logType, Monster monster, int phase, bool visibleSCT) : base(logType)
        {
            _monster = monster;
            _phase = phase;
            _visibleSCT = visibleSCT;
        }

        public void DisableSCT()
        {
            _visibleSCT = false;
        }

        public override string GetDesc()
        {
            return null;
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnUnitCombatLogEvent(_monster.UnitIndex, _logType, nodeDelay);

            if (!_visibleSCT)
                return nodeDelay;

            string sct = CorgiStaticStringData.Instance.GetString(LangStringType.SCT, CorgiSpecHelper.ConvertToString(_logType.ToString()));
            if (string.IsNullOrEmpty(sct))
                return nodeDelay;

            float endDelay = nodeDelay;
            manager.ShowSCT(null, _monster.UnitIndex, _monster.UnitIndex, new TextUIMessage(TextUIType.Info, sct), _logType, ref endDelay, 0);
            return nodeDelay + CorgiConst.SCT_SHOW_INTERVAL;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("unitIndex", _monster.UnitIndex);
            thisObject.AddField("phase", _phase);
        }
    }
}

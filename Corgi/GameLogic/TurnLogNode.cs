using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Start or end of a turn. The format takes the turn number.
    /// </summary>
    [Serializable]
    public class TurnLogNode : CombatLogNode
    {
        private int _turn;

        public TurnLogNode(DungeonLogType logType, int turn) : base(logType)
        {
            _turn = turn;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, _turn);
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("turn", _turn);
        }
    }
}

/*
 * Combat log entry for one blessing code: its description fills the base format with the name
 * looked up for that code, and only the code is serialized.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// One blessing in effect at dungeon entry. The format takes the blessing's name.
    /// </summary>
    [Serializable]
    public class BlessingLogNode : CombatLogNode
    {
        private long _blessingCode;

        public BlessingLogNode(DungeonLogType logType, long blessingCode) : base(logType)
        {
            _blessingCode = blessingCode;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            // With no format for this log type, the entry gives no description at all rather than
            // a bare name.
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, CorgiStaticStringData.Instance.GetString(LangStringType.blessingInfo, "name", _blessingCode));
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("blessingCode", _blessingCode);
        }
    }
}

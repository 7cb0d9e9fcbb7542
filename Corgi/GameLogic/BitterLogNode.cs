/*
 * Combat log entry that floats a bitter label over the character instead of writing a text line.
 * The label text comes from the system string table, with a fixed fallback when that lookup is
 * empty.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A character struck back with its bitter attack. Shows the bitter label over the character,
    /// as CounterLogNode does for a counter.
    /// </summary>
    [Serializable]
    public class BitterLogNode : CombatLogNode
    {
        private Character _character;

        public BitterLogNode(DungeonLogType logType, Character character) : base(logType)
        {
            _character = character;
        }

        public override string GetDesc()
        {
            // Returns no description, so this node adds no text line to the log.
            return null;
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            String bitterRatingStr = CorgiStaticStringData.Instance.GetString(LangStringType.system, "BitterRating");
            if (String.IsNullOrEmpty(bitterRatingStr))
                bitterRatingStr = "Bitter";

            TextUIMessage msg = new TextUIMessage(TextUIType.Info, bitterRatingStr);
            // ShowSCT writes into this local copy, so any delay it reports is dropped and the
            // caller's nodeDelay stays as it was.
            float endDelay = nodeDelay;
            manager.ShowSCT(null, _character.UnitIndex, _character.UnitIndex, msg, _logType, ref endDelay, 0);

            return nodeDelay + CorgiConst.SCT_SHOW_INTERVAL;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("unitIndex", _character.UnitIndex);
        }
    }
}

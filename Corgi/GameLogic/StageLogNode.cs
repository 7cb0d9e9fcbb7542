/*
 * Marks a stage's start or end in the combat log without producing a text line; the saved record
 * keeps only the stage's code.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Start or finish of a stage.
    /// </summary>
    [Serializable]
    public class StageLogNode : CombatLogNode
    {
        private IDungeonStage _stage;

        public StageLogNode(DungeonLogType logType, IDungeonStage stage) : base(logType)
        {
            _stage = stage;
        }

        public override string GetDesc()
        {
            // Always returns null, so this node never produces a log line.
            return null;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            thisObject.AddField("stageCode", _stage.Code);
        }
    }
}

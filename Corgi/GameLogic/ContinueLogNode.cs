using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The party was revived to go on with the dungeon.
    /// </summary>
    [Serializable]
    public class ContinueLogNode : CombatLogNode
    {
        public ContinueLogNode(DungeonLogType logType) : base(logType)
        {
        }
    }
}

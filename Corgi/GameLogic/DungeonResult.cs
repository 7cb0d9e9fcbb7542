using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /// <summary>
    /// The combat log of one dungeon entry: the top-level nodes in the order they happened. AddNode
    /// appends one and makes it the current node, AddChild hangs a node under the current one, and
    /// FinishNode closes it. LastLog is the node the screen plays next.
    /// </summary>
    [Serializable]
    public class DungeonResult
    {
        private List<CombatLogNode> _nodeList = new List<CombatLogNode>();
        private CombatLogNode _curNode;
        private CombatLogNode _lastLog;
        /// <summary>
        /// Top-level nodes before this index were already sent in a raid log.
        /// </summary>
        private int _raidLogIndex;

        public CombatLogNode LastLog
        {
            get { return _lastLog; }
            set { _lastLog = value; }
        }

        public CombatLogNode CurNode
        {
            get { return _curNode; }
        }

        public void AddNode(CombatLogNode node)
        {
            if (node == null)
                return;

            _nodeList.Add(node);
            _curNode = node;
        }

        /// <summary>
        /// With no current node the child becomes a top-level node of its own.
        /// </summary>
        public void AddChild(CombatLogNode node)
        {
            if (node == null)
                return;

            if (_curNode != null)
                _curNode.AddResult(node);
            else
                _nodeList.Add(node);
        }

        public void FinishNode()
        {
            _curNode = null;
        }

        /// <summary>
        /// Writes the text lines of the last log to the combat log window.
        /// </summary>
        public void ShowLog(ICombatUIInterface manager)
        {
            if (_lastLog != null)
                _lastLog.ShowLog(manager);
        }

        /// <summary>
        /// The nodes logged since the previous raid log, as a JSON array.
        /// </summary>
        public JSONObject GetCombatRaidLog()
        {
            JSONObject log = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = _raidLogIndex; i < _nodeList.Count; ++i)
                log.Add(_nodeList[i].Serialize());

            _raidLogIndex = _nodeList.Count;
            return log;
        }

        public void OnDestroy()
        {
            _nodeList.Clear();
            _curNode = null;
            _lastLog = null;
            _raidLogIndex = 0;
        }
    }
}

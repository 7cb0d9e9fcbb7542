using System;
using System.Collections.Generic;
using Corgi.Spec;

namespace Corgi.GameLogic
{
    /// <summary>
    /// One entry of the combat log tree. The rules build it while they run (AddResult hangs a
    /// child under its parent); the screen replays it through ProcessEffect, the text log reads
    /// GetDesc, and the raid log is its Serialize.
    /// </summary>
    [Serializable]
    public class CombatLogNode
    {
        protected DungeonLogType _logType;
        protected List<CombatLogNode> _children = new List<CombatLogNode>();

        public CombatLogNode(DungeonLogType logType)
        {
            _logType = logType;
        }

        public CombatLogNode Parent { get; set; }

        public CombatLogNode LastChild
        {
            get { return _children.Count > 0 ? _children[_children.Count - 1] : null; }
        }

        /// <summary>
        /// A plain node carries no input of its own and answers with its parent's.
        /// </summary>
        public virtual ActionInput ActionInput
        {
            get { return Parent != null ? Parent.ActionInput : null; }
        }

        public virtual bool IsCombatMessage
        {
            get { return false; }
        }

        public void AddResult(CombatLogNode child)
        {
            if (child == null)
                return;

            child.Parent = this;
            _children.Add(child);
        }

        /// <summary>
        /// True once something was recorded under this node.
        /// </summary>
        public bool IsValid()
        {
            return _children.Count > 0;
        }

        public bool FindLogTypeInChildren(DungeonLogType logType)
        {
            foreach (var child in _children)
            {
                if (child._logType == logType || child.FindLogTypeInChildren(logType))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The localized format of the log type with no arguments filled in, or null when the type
        /// has no text.
        /// </summary>
        public virtual string GetDesc()
        {
            return CorgiStaticStringData.Instance.GetString(LangStringType.combat, CorgiSpecHelper.ConvertToString(_logType.ToString()));
        }

        /// <summary>
        /// Plays this node, then its children. Each child starts where this node's own effect
        /// left the delay; the return value is the time the last of them ends.
        /// </summary>
        public virtual float ProcessEffect(ICombatUIInterface manager, ref float nodeDelay, int depthCount = 0)
        {
            float endDelay = ProcessLogNodeEffect(manager, ref nodeDelay);

            if (IsCombatMessage)
                manager.SetOneLineExplanation(this, endDelay);

            foreach (var child in _children)
            {
                float childDelay = nodeDelay;
                endDelay = Math.Max(endDelay, child.ProcessEffect(manager, ref childDelay, depthCount + 1));
            }

            return Math.Max(nodeDelay, endDelay);
        }

        public virtual float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            return nodeDelay;
        }

        public virtual void ProcessLogNodeHPUpdate(ICombatUIInterface manager, int amount, DungeonLogType logType, float nodeDelay)
        {
        }

        public virtual void ProcessLogNodeText(ICombatUIInterface manager, TextUIMessage msg, DungeonLogType logType, ref float nodeDelay, int finalAmount = 0)
        {
        }

        /// <summary>
        /// Writes every line of this subtree that has text, in tree order.
        /// </summary>
        public void ShowLog(ICombatUIInterface manager)
        {
            string desc = GetDesc();
            if (!string.IsNullOrEmpty(desc))
                manager.AddLog(desc);

            foreach (var child in _children)
                child.ShowLog(manager);
        }

        #region ISerializeObject Functions
        /// <summary>
        /// The log type, the node's own fields and its children. A node whose fields cannot be
        /// read (an unset unit or input) is written with its log type only.
        /// </summary>
        public JSONObject Serialize()
        {
            JSONObject thisObject = new JSONObject();
            thisObject.AddField("logType", _logType.ToString());

            try
            {
                SerializeNode(thisObject);
            }
            catch (NullReferenceException)
            {
            }

            if (_children.Count > 0)
            {
                JSONObject children = new JSONObject(JSONObject.Type.ARRAY);
                foreach (var child in _children)
                    children.Add(child.Serialize());
                thisObject.AddField("children", children);
            }

            return thisObject;
        }

        protected virtual void SerializeNode(JSONObject thisObject)
        {
        }
        #endregion ISerializeObject Functions
    }
}

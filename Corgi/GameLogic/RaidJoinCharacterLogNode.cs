/*
 * Logs a guild member's character joining a raid. The text shows the member's nickname, the UI
 * receives the code, user id and nickname together, and the saved record keeps the character code
 * and user id.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Another guild member's character joined the guild raid.
    /// </summary>
    [Serializable]
    public class RaidJoinCharacterLogNode : CombatLogNode
    {
        private int _characterCode;
        private string _userId;
        private string _nickname;

        public RaidJoinCharacterLogNode(DungeonLogType logType, int characterCode, string userId, string nickname) : base(logType)
        {
            _characterCode = characterCode;
            _userId = userId;
            _nickname = nickname;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            // Only the nickname fills the format; the character code and user id go to the UI
            // event, not into the text.
            return CorgiString.Format(strFormat, _nickname);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            manager.OnGuildRaidActionLogEvent(_logType, _characterCode, _userId, _nickname, nodeDelay);
            return nodeDelay;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            // The saved record carries no nickname.
            thisObject.AddField("characterCode", _characterCode);
            thisObject.AddField("userId", _userId);
        }
    }
}

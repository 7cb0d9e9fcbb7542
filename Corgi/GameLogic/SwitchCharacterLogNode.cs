/*
 * Logs a bench character swapping in for a fighter. The text names both characters, the UI event
 * goes to the entering character's unit, and the record saves that unit index plus both
 * characters' codes.
 */
using System;

namespace Corgi.GameLogic
{
    /// <summary>
    /// A guild raid bench character took the place of a fighting one. The format takes the
    /// leaving character, then the entering one.
    /// </summary>
    [Serializable]
    public class SwitchCharacterLogNode : CombatLogNode
    {
        private Character _outCharacter;
        private Character _inCharacter;

        public SwitchCharacterLogNode(DungeonLogType logType, Character outCharacter, Character inCharacter) : base(logType)
        {
            _outCharacter = outCharacter;
            _inCharacter = inCharacter;
        }

        public override string GetDesc()
        {
            string strFormat = base.GetDesc();
            if (strFormat == null)
                return null;

            return CorgiString.Format(strFormat, _outCharacter.NameForLog, _inCharacter.NameForLog);
        }

        public override float ProcessLogNodeEffect(ICombatUIInterface manager, ref float nodeDelay)
        {
            // Only the entering character's index reaches the UI; the leaving character gets no
            // event.
            manager.OnUnitCombatLogEvent(_inCharacter.UnitIndex, _logType, nodeDelay);
            return nodeDelay;
        }

        protected override void SerializeNode(JSONObject thisObject)
        {
            // unitIndex belongs to the entering character; the leaving one is kept only by its
            // code.
            thisObject.AddField("unitIndex", _inCharacter.UnitIndex);
            thisObject.AddField("outCharacterCode", _outCharacter.Code);
            thisObject.AddField("inCharacterCode", _inCharacter.Code);
        }
    }
}

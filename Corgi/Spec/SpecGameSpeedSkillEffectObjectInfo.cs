/*
 * Extends the skill effect object spec with a game speed value. Parse sets gameSpeed only when the
 * key is valid, otherwise keeping 0, and then defers to the base skill effect parse. The GameSpeed
 * property reads and writes the same serialized field.
 */
using System;

using ProtoBuf;

namespace Corgi.Spec
{
    [Serializable()]
    [ProtoContract()]
    public class SpecGameSpeedSkillEffectObjectInfo : SpecSkillEffectObjectInfo
    {
        [ProtoMember(2)]
        public double gameSpeed = 0;
        public double GameSpeed
        {
            get
            {
                return gameSpeed;
            }
            set
            {
                gameSpeed = value;
            }
        }

        public SpecGameSpeedSkillEffectObjectInfo() { }

        /// <summary>
        /// Passes the data type through to the base constructor instead of fixing it here.
        /// </summary>
        public SpecGameSpeedSkillEffectObjectInfo(StaticDataType type) : base(type) { }

        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValid(obj, "gameSpeed"))
            {
                gameSpeed = CorgiJson.ParseDouble(obj, "gameSpeed");
            }

            return base.Parse(obj);
        }
    }
}

/*
 * Extends the skill effect object spec with an animation speed ratio and a character replacement
 * flag, both read from JSON before the base fields are parsed.
 */
using ProtoBuf;
using System;
/// <summary>
/// 설치형 이팩트. 유닛상태에 붙어있는 상태이팩트.
/// </summary>

namespace Corgi.Spec
{
    [ProtoContract]
    [Serializable]
    public class SpecStatusSkillEffectObjectInfo : SpecSkillEffectObjectInfo
    {
        /// <summary>
        /// Defaults to 1.0, which stays in place when the sheet omits animationSpeedRatio.
        /// </summary>
        [ProtoMember(2)]
        public double _animationSpeedRatio = 1.0;

        public double AnimationSpeedRatio
        {
            get
            {
                return _animationSpeedRatio;
            }
            set
            {
                _animationSpeedRatio = value;
            }
        }

        [ProtoMember(3)]
        public bool _replaceCharacter = false;

        /// <summary>
        /// Exposes the flag without a setter; the backing field itself is public and is written by
        /// Parse.
        /// </summary>
        public bool ReplaceCharacter
        {
            get
            {
                return _replaceCharacter;
            }
        }
        /// <summary>
        /// 디폴트 생성자
        /// </summary>
        public SpecStatusSkillEffectObjectInfo()
            : base()
        {

        }

        /// <summary>
        /// Forwards the given data type to the base constructor.
        /// </summary>
        public SpecStatusSkillEffectObjectInfo(StaticDataType type) : base(type) { }

        public override bool Parse(JSONObject obj)
        {
            if(CorgiJson.IsValid(obj, "animationSpeedRatio")) {
                _animationSpeedRatio = CorgiJson.ParseDouble(obj, "animationSpeedRatio");
            }
            if (CorgiJson.IsValidBool(obj, "replaceCharacter"))
            {
                _replaceCharacter = CorgiJson.ParseBool(obj, "replaceCharacter");
            }

            return base.Parse(obj);
        }
    }
}

/*
 * Describes one phase of a monster pattern: continuous and passive skill codes, plus active skills
 * with their probability, target pattern, condition and first turn. The int lists are replaced by
 * the parsed arrays. The two enum lists are instead built by converting each string in sheet
 * order.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// 몬스터 합체 Phase 세트
    /// </summary>
    [ProtoContract]
	[System.Serializable]
    public class SpecUnitPatternPhaseInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public List<int> startContinuous = new List<int>();
        [ProtoMember(3)]
        public List<int> passiveSkill = new List<int>();
        [ProtoMember(4)]
        public List<int> activeSkill = new List<int>();
        [ProtoMember(5)]
        public List<int> activeSkillProb = new List<int>();
        [ProtoMember(6)]
        public List<PatternType> activeSkillTargetPattern = new List<PatternType>();
        [ProtoMember(7)]
        public List<PatternConType> activeSkillCondition = new List<PatternConType>();
        [ProtoMember(8)]
        public List<int> activeSkillFirstTurn = new List<int>();

        public SpecUnitPatternPhaseInfo() : base()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.unitPatternPhaseInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            // These three keys are read with no validity check.
            startContinuous = CorgiJson.ParseArrayInt(obj, "startContinuous");
            passiveSkill = CorgiJson.ParseArrayInt(obj, "passiveSkill");
            activeSkill = CorgiJson.ParseArrayInt(obj, "activeSkill");
            
            // Each name goes through ParseEnum and is appended, so entries keep the sheet's order
            // and the field's initial list is reused rather than replaced.
            List<string> activePattern = CorgiJson.ParseArrayString(obj, "activeSkillTargetPattern");
            foreach (var item in activePattern)
            {
                activeSkillTargetPattern.Add((PatternType)CorgiSpecHelper.ParseEnum(typeof(PatternType), item));
            }
            
            List<string> activeCon = CorgiJson.ParseArrayString(obj, "activeSkillCondition");
            foreach (var item in activeCon)
            {
                activeSkillCondition.Add((PatternConType)CorgiSpecHelper.ParseEnum(typeof(PatternConType), item));
            }
            
            activeSkillFirstTurn = CorgiJson.ParseArrayInt(obj, "activeSkillFirstTurn");
            // activeSkillProb comes from the key activeProb, not from a key that matches the field
            // name.
            activeSkillProb = CorgiJson.ParseArrayInt(obj, "activeProb");
            return base.Parse(obj);
        }
    }
}

/*
 * Lists the phases of a monster pattern by reading phaseSize sets of numbered keys, phaseCode0,
 * condition0, param0 and so on, from one row.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// 몬스터 합체 셋
    /// </summary>
    [ProtoContract]
	[System.Serializable]
    public class SpecUnitPatternInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public int phaseSize;
        [ProtoMember(3)]
        public List<long> phase = new List<long>();
        [ProtoMember(4)]
        public List<PhaseSwitchType> phaseCondition = new List<PhaseSwitchType>();
        [ProtoMember(5)]
        public List<int> phaseParam = new List<int>();

        [ProtoMember(6)]
        public bool phaseSctVisible;

        public SpecUnitPatternInfo() : base()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.unitPatternInfo;
        }

        public override bool Parse(JSONObject obj)
        {
        	phaseSize = CorgiJson.ParseInt(obj, "phaseSize");
        	// A phaseSize of zero or less adds nothing, and because the lists are appended to
        	// rather than replaced, a second Parse on the same object doubles them.
        	for(int idx = 0; idx < phaseSize; ++idx)
        	{
	            // phase gets one entry per index, but phaseCondition and phaseParam get one only
	            // when their key exists; with phaseSize 2 and condition0 missing, condition1 ends
	            // up at phaseCondition[0].
	            phase.Add(CorgiJson.ParseInt(obj, "phaseCode" + idx));
					string conditionStr = "condition"+idx;
					string conditionStr2 = CorgiJson.ParseString(obj, conditionStr);
					if(conditionStr2 != null)
					{
						phaseCondition.Add((PhaseSwitchType)CorgiSpecHelper.ParseEnum(typeof(PhaseSwitchType), conditionStr2));
					}
	            
					string paramStr = "param"+idx;
					if(CorgiJson.IsValid(obj, paramStr))
					{
						phaseParam.Add(CorgiJson.ParseInt(obj, paramStr));
					}
            }

            if(CorgiJson.IsValidBool(obj, "phaseSctVisible"))
                phaseSctVisible = CorgiJson.ParseBool(obj, "phaseSctVisible");
                
            return base.Parse(obj);
        }
    }
}

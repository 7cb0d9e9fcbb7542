/*
 * Holds the rules for one equipment grade. The grade name comes from the JSON "code" key and is
 * converted to EquipGrade, and the record sets noCode. Parse reads the scalar settings, then walks
 * the "enhanceDust" array of [code, count] pairs into the two parallel lists enhancerCodes and
 * enhancerCount. GetEnhanceDustRequireCount later searches those lists together.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace Corgi.Spec {
    [Serializable()]
    [ProtoContract()]
    public class SpecEquipGradeInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public float valueFactor;
        [ProtoMember(3)]
        public EquipGrade grade;
        [ProtoMember(4)]
        public bool bindable;
        [ProtoMember(5)]
        public string clearBindType;
        [ProtoMember(6)]
        public int clearBindCost;
        [ProtoMember(7)]
        public int maxEnhance;
        [ProtoMember(8)]
        public float fuseItemValue;
        /// <summary>
        /// Parallel to enhancerCount: index i here is the dust code whose required count sits at
        /// index i there. Parse appends to both in the same step so they stay equal length.
        /// </summary>
        [ProtoMember(9)]
        public List<int> enhancerCodes = new List<int>();
        [ProtoMember(10)]
        public List<int> enhancerCount = new List<int>();

        public SpecEquipGradeInfo() {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.equipGradeInfo;
            noCode = true;
        }

        public override bool Parse(JSONObject obj)
        {
            // The "code" key holds the grade name as text rather than a numeric code, which is why
            // it feeds ParseEnum below.
            string equipGradeStr = CorgiJson.ParseString(obj, "code");
            valueFactor = (float)CorgiJson.ParseDouble(obj, "valueFactor");
            grade = (EquipGrade)CorgiSpecHelper.ParseEnum(typeof(EquipGrade), equipGradeStr); 
            fuseItemValue = (float)CorgiJson.ParseDouble(obj, "fuseItemValue");
       
            bindable = CorgiJson.ParseBool(obj, "bindable");
            clearBindType = CorgiJson.ParseString(obj, "clearBindType");
            clearBindCost = CorgiJson.ParseInt(obj, "clearBindCost");
            maxEnhance = CorgiJson.ParseInt(obj, "maxEnhance");

            List<JSONObject> enhanceInfos = CorgiJson.ParseArray(obj, "enhanceDust");

            // Null entries are skipped; every other entry is read positionally, with element 0 as
            // the dust code and element 1 as its count.
            foreach (JSONObject infos in enhanceInfos) {

                if (infos == null || infos.type == JSONObject.Type.NULL)
                {
                    continue;
                }

                JSONObject code = infos[0];
                JSONObject count = infos[1];

                if (code.type != JSONObject.Type.NUMBER && code.type != JSONObject.Type.NUMBER)
                {
                    // Stops parsing with false before base.Parse runs; any pairs already appended
                    // stay in the lists.
                    DebugUtils.Assert(false);
                    return false;
                }
                
                // The numeric value n is truncated to int, so 3.9 would be stored as 3.
                enhancerCodes.Add((int)code.n);
                enhancerCount.Add((int)count.n);

            }
            return base.Parse(obj);
        }

        /// <summary>
        /// Scans linearly and returns the count for the first matching code. For example, codes
        /// [501, 502] and counts [3, 7] give 7 for code 502. A code not in the list yields 0.
        /// </summary>
        public int GetEnhanceDustRequireCount(int code)
        {
            for(int ix = 0; ix < enhancerCodes.Count; ++ix)
            {
                if (enhancerCodes[ix] == code)
                    return enhancerCount[ix];
            }

            return 0;
        }
    }

}

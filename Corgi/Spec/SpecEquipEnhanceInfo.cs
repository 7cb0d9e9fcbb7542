/*
 * Holds one enhancement step's cost and value settings for equipment, which Parse fills from JSON
 * and protobuf serializes. Parse reads four values unconditionally. It reads valueIncreaseT6 and
 * enhanceExp only when they are valid integers, so they otherwise stay 0, and then returns the
 * base parse result.
 */
using ProtoBuf;
using System;

namespace Corgi.Spec {
    [Serializable()]
    [ProtoContract()]
    public class SpecEquipEnhanceInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public int goldCost;
        [ProtoMember(3)]
        public int dustCountModifier;
        [ProtoMember(4)]
        public int valueIncrease;
        [ProtoMember(5)]
        public float dustRatio;
        [ProtoMember(6)]
        public int valueIncreaseT6;
        [ProtoMember(7)]
        public int enhanceExp;

        /// <summary>
        /// Shares the itemInfo category with the other item specs; DataType alone separates this
        /// record kind.
        /// </summary>
        public SpecEquipEnhanceInfo() {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.equipEnhanceInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            goldCost = CorgiJson.ParseInt(obj, "goldCost");
            dustCountModifier = CorgiJson.ParseInt(obj, "dustCountModifier");
            valueIncrease = CorgiJson.ParseInt(obj, "valueIncrease");
            // The JSON number is read as a double and narrowed to float, so digits beyond float
            // precision are dropped.
            dustRatio = (float)CorgiJson.ParseDouble(obj, "dustRatio");
            if (CorgiJson.IsValidInt(obj, "valueIncreaseT6"))
                valueIncreaseT6 = CorgiJson.ParseInt(obj, "valueIncreaseT6");
            if (CorgiJson.IsValidInt(obj, "enhanceExp"))
                enhanceExp = CorgiJson.ParseInt(obj, "enhanceExp");
            return base.Parse(obj);
        }

    }

}

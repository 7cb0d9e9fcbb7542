/*
 * Holds one stat's value factor, identified by its stat type string instead of a numeric code,
 * since noCode is set.
 */
using ProtoBuf;
namespace Corgi.Spec
{
	/// <summary>
	/// STAT 밸류, 스탯 싸움력 계산 시 사용
	/// </summary>
	[ProtoContract]
	[System.Serializable]
    public class SpecStatValue : StaticSpecData 
	{
		[ProtoMember(2)]
		public string statType;
		[ProtoMember(3)]
		public double valueFactor;
		public SpecStatValue()
			: base()
		{
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.statValue;
			noCode = true;
		}
		
		public override bool Parse(JSONObject obj)
		{
            // The code column carries the stat type name here, so it is kept as a string in
            // statType.
            if(CorgiJson.IsValidString(obj, "code"))
                statType = CorgiJson.ParseString(obj, "code");

            if (CorgiJson.IsValidDouble(obj, "valueFactor"))
                valueFactor = CorgiJson.ParseDouble(obj, "valueFactor");
			
			return base.Parse(obj);
		}
	}
}

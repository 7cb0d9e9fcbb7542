/*
 * Defines a blessing record that is read from JSON and serialized with protobuf-net. Parse copies
 * each recognised key into a public field and then defers to the base parse. A field whose key is
 * missing or invalid keeps its current value. Display text is not stored: name and desc look it up
 * in the shared string table by this record's code. SpecGuildBlessingInfo extends this class and
 * reuses its fields and its parse.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	[ProtoBuf.ProtoInclude(100, typeof(SpecGuildBlessingInfo))]
	public class SpecBlessingInfo : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public BlessingProductType productType;
		[ProtoBuf.ProtoMember(3)] public string icon;
		[ProtoBuf.ProtoMember(4)] public BlessingType blessingType;
		[ProtoBuf.ProtoMember(5)] public double valueFactor;
		[ProtoBuf.ProtoMember(6)] public List<long> containedSkill;
		[ProtoBuf.ProtoMember(7)] public int duringTime;

		public SpecBlessingInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.blessingInfo;
		}

		/// <summary>
		/// Virtual so the guild subtype can read from a different string table. When the table has
		/// no entry, the placeholder "john doh" is returned.
		/// </summary>
		public virtual string name
		{
			get
			{
				string result = stringTable.GetString(LangStringType.blessingInfo, "name", code);
				if (result == null)
					return "john doh";
				return result;
			}
		}

		public virtual string desc
		{
			get {
				string result = stringTable.GetString(LangStringType.blessingInfo, "desc", code);
				if (result == null)
					return "spec's default desc";
				return result;
			}
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "productType"))
			{
				var productTypeStr = CorgiJson.ParseString(obj, "productType");
				// The JSON gives the enum member's name. ParseEnum returns it as an object, which
				// is then cast to BlessingProductType.
				productType = (BlessingProductType)CorgiSpecHelper.ParseEnum(typeof(BlessingProductType), productTypeStr);
			}
			if (CorgiJson.IsValidString(obj, "icon"))
			{
				icon = CorgiJson.ParseString(obj, "icon");
			}
			if (CorgiJson.IsValidString(obj, "blessingType"))
			{
				var blessingTypeStr = CorgiJson.ParseString(obj, "blessingType");
				blessingType = (BlessingType)CorgiSpecHelper.ParseEnum(typeof(BlessingType), blessingTypeStr);
			}
			if (CorgiJson.IsValidDouble(obj, "valueFactor"))
			{
				valueFactor = CorgiJson.ParseDouble(obj, "valueFactor");
			}
			if (CorgiJson.IsValid(obj, "containedSkill"))
			{
				containedSkill = CorgiJson.ParseArrayLong(obj, "containedSkill");
			}
			if (CorgiJson.IsValidInt(obj, "duringTime"))
			{
				duringTime = CorgiJson.ParseInt(obj, "duringTime");
			}

			// Runs after every field above has been set, and its result is what Parse returns.
			return base.Parse(obj);
		}
	}
}

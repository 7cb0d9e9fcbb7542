/*
 * Reads a luxury item record: its grade, stat bonuses for six equipment slots, an advance code, a
 * dot icon name and a luxury type. Each slot key holds an array of [name, number] pairs, which go
 * into that slot's parallel name and value lists. A pair of the wrong shape stops parsing at once
 * with false. In that case every field after it is left unread, and base.Parse is never reached.
 * Fields whose keys are missing keep their current values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// StaticSpecData extender for LuxuryInfo
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class SpecLuxuryInfo : StaticSpecData
	{
		[ProtoMember(2)] public int luxuryGrade;
		/// <summary>
		/// Entry i of each name list matches entry i of the value list for the same slot; the other
		/// five slots follow the same pattern.
		/// </summary>
		[ProtoMember(3)] public List<string> weaponStatNameList = new List<string>();
		[ProtoMember(4)] public List<long> weaponStatValueList = new List<long>();
		[ProtoMember(5)] public List<string> armorStatNameList = new List<string>();
		[ProtoMember(6)] public List<long> armorStatValueList = new List<long>();
		[ProtoMember(7)] public List<string> cloakStatNameList = new List<string>();
		[ProtoMember(8)] public List<long> cloakStatValueList = new List<long>();
		[ProtoMember(9)] public List<string> helmetStatNameList = new List<string>();
		[ProtoMember(10)] public List<long> helmetStatValueList = new List<long>();
		[ProtoMember(11)] public List<string> gloveStatNameList = new List<string>();
		[ProtoMember(12)] public List<long> gloveStatValueList = new List<long>();
		[ProtoMember(13)] public List<string> bootsStatNameList = new List<string>();
		[ProtoMember(14)] public List<long> bootsStatValueList = new List<long>();
		[ProtoMember(15)] public long advanceCode;
		[ProtoMember(16)] public string dotIcon;
		[ProtoMember(17)] public int luxuryType;

		public SpecLuxuryInfo()
		{
			Category = StaticDataCategory.itemInfo;
			DataType = StaticDataType.luxuryInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValid(obj, "luxuryGrade"))
				luxuryGrade = CorgiJson.ParseInt(obj, "luxuryGrade");

			// Every tag here is a JSON key and also selects the slot lists filled in the if-chain
			// below. A new slot needs both a tag and a branch.
			string[] tagArray = {"weapon", "armor", "cloak", "helmet", "glove", "boots"};
			for (int i = 0; i < tagArray.Length; i++)
			{
				string tag = tagArray[i];

				if (CorgiJson.IsValid(obj, tag))
				{
					List<JSONObject> tmpArray = CorgiJson.ParseArray(obj, tag);
					foreach (var jsonObject in tmpArray)
					{
						// Null entries inside a slot array are skipped rather than treated as an
						// error.
						if (jsonObject == null || jsonObject.type == JSONObject.Type.NULL)
						{
							continue;
						}
						// Each entry is read by position: element 0 is the stat name and element 1
						// is the amount.
						JSONObject key = jsonObject[0];
						JSONObject value = jsonObject[1];
						// Returning here skips base.Parse. Pairs already added from earlier
						// entries or slots stay in the lists.
						if (key.type != JSONObject.Type.STRING
						    || value.type != JSONObject.Type.NUMBER)
							return false;

						if (tag == "weapon")
						{
							weaponStatNameList.Add(key.str);
							// The cast to long drops any fraction toward zero, so ["str", 12.7] is
							// stored as "str" and 12.
							weaponStatValueList.Add((long) value.n);
						}
						else if (tag == "armor")
						{
							armorStatNameList.Add(key.str);
							armorStatValueList.Add((long) value.n);
						}
						else if (tag == "cloak")
						{
							cloakStatNameList.Add(key.str);
							cloakStatValueList.Add((long) value.n);
						}
						else if (tag == "helmet")
						{
							helmetStatNameList.Add(key.str);
							helmetStatValueList.Add((long) value.n);
						}
						else if (tag == "glove")
						{
							gloveStatNameList.Add(key.str);
							gloveStatValueList.Add((long) value.n);
						}
						else if (tag == "boots")
						{
							bootsStatNameList.Add(key.str);
							bootsStatValueList.Add((long) value.n);
						}
					}
				}
			}

			if (CorgiJson.IsValid(obj, "advanceCode"))
				advanceCode = CorgiJson.ParseLong(obj, "advanceCode");

			// Unlike the earlier checks, these two keys use type-specific validity checks, so a
			// value of the wrong JSON type is ignored.
			if (CorgiJson.IsValidString(obj, "dotIcon"))
				dotIcon = CorgiJson.ParseString(obj, "dotIcon");

			if (CorgiJson.IsValidInt(obj, "luxuryType"))
				luxuryType = CorgiJson.ParseInt(obj, "luxuryType");

			return base.Parse(obj);
		}
	}
}

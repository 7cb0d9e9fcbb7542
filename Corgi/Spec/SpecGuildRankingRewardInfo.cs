/*
 * Describes one guild ranking reward tier: a name, a reward set key, a description, ranking range
 * bounds, gold and gem amounts, and four nested code lists for items, skills, equipment and
 * tickets. Parse copies scalar fields only when their keys validate. It then rebuilds each nested
 * list from scratch, so every call replaces earlier list contents. base.Parse runs last and its
 * result is returned.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    [Serializable]
    [ProtoContract]
    public class SpecGuildRankingRewardInfo : StaticSpecData
    {
		[ProtoMember(2)]
		public	string 						name;
		[ProtoMember(3)]
		public	string 						rankingRewardSet;
		[ProtoMember(4)]
		public	string 						desc_d;
		/// <summary>
		/// Lower and upper ranking bounds of this tier; each stays 0 on a new instance when its key
		/// fails the int check.
		/// </summary>
		[ProtoMember(5)]
		public	int    						rankingRangeMin;
		[ProtoMember(6)]
		public	int    						rankingRangeMax;
		[ProtoMember(7)]
		public	int  						gold;
		[ProtoMember(8)]
		public	int   						gem;
		[ProtoMember(9)]
		public 	NestedList<long>			item;
		[ProtoMember(10)]
		public 	NestedList<long>			skill;
		[ProtoMember(11)]
		public 	NestedList<long>			equip;
		[ProtoMember(12)]
		public 	NestedList<long>			ticket;

        public SpecGuildRankingRewardInfo()
        {
            Category = StaticDataCategory.guildInfo;
            DataType = StaticDataType.guildRankingRewardInfo;	
        }

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "name") == true)				
				name = CorgiJson.ParseString(obj, "name");

			if (CorgiJson.IsValidString(obj, "rankingRewardSet") == true)
				rankingRewardSet = CorgiJson.ParseString(obj, "rankingRewardSet");

			if (CorgiJson.IsValidString(obj, "desc_d") == true)
				desc_d = CorgiJson.ParseString(obj, "desc_d");

			if (CorgiJson.IsValidInt(obj, "rankingRangeMin") == true)
				rankingRangeMin = CorgiJson.ParseInt(obj, "rankingRangeMin");

			if (CorgiJson.IsValidInt(obj, "rankingRangeMax") == true)
				rankingRangeMax = CorgiJson.ParseInt(obj, "rankingRangeMax");

			if (CorgiJson.IsValidInt(obj, "gold") == true)
				gold = CorgiJson.ParseInt(obj, "gold");

			if (CorgiJson.IsValidInt(obj, "gem") == true)
				gem = CorgiJson.ParseInt(obj, "gem");

			// Each entry of the "item" array becomes one inner list. A nested array keeps its
			// longs, a lone number is wrapped in a one-element list, and other entries are
			// dropped. Example: [[101,3],205] yields [[101,3],[205]].
			item = new NestedList<long>();
			List<JSONObject>    itemArray = CorgiJson.ParseArray(obj, "item");
			foreach (var e in itemArray)
			{
				// Null entries are skipped rather than added as empty inner lists.
				if (e == null)
					continue;

				if (e.type == JSONObject.Type.ARRAY)
				{
					List<long>  itemCode   = CorgiJson.ParseArrayLong(e);
					item.Add(itemCode);
				}
				else if(CorgiJson.IsValidLong(e) == true)
				{
					long		itemCode = CorgiJson.ParseLong(e);
					item.Add( new List<long>() { itemCode } );
				}
			}

			// Skill, equip and ticket lists follow the same rule as items, so inner lists may
			// differ in length depending on how each JSON entry was written.
			skill = new NestedList<long>();
			List<JSONObject>    skillArray = CorgiJson.ParseArray(obj, "skill");
			foreach (var e in skillArray)
			{
				if (e == null)
					continue;

				if (e.type == JSONObject.Type.ARRAY)
				{
					List<long> skillCode = CorgiJson.ParseArrayLong(e);
					skill.Add(skillCode);
				}
				else if(CorgiJson.IsValidLong(e) == true)
				{
					long  skillCode = CorgiJson.ParseLong(e);
					skill.Add( new List<long>() { skillCode } );
				}
			}

			equip = new NestedList<long>();
			List<JSONObject>    equipArray = CorgiJson.ParseArray(obj, "equip");
			foreach (var e in equipArray)
			{
				if (e == null)
					continue;

				if (e.type == JSONObject.Type.ARRAY)
				{
					List<long> equipCode = CorgiJson.ParseArrayLong(e);
					equip.Add(equipCode);
				}
				else if(CorgiJson.IsValidLong(e) == true)
				{
					long  equipCode = CorgiJson.ParseLong(e);
					equip.Add( new List<long>() { equipCode } );
				}
			}

			ticket = new NestedList<long>();
			List<JSONObject>    ticketArray = CorgiJson.ParseArray(obj, "ticket");
			foreach (var e in ticketArray)
			{
				if (e == null)
					continue;

				if (e.type == JSONObject.Type.ARRAY)
				{
					List<long> ticketCode = CorgiJson.ParseArrayLong(e);
					ticket.Add(ticketCode);
				}
				else if(CorgiJson.IsValidLong(e) == true)
				{
					long  ticketCode = CorgiJson.ParseLong(e);
					ticket.Add( new List<long>() { ticketCode } );
				}
			}

			return base.Parse(obj);
		}
    }
}

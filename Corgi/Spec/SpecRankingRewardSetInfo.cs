/*
 * Holds one ranking reward set: gold and gem amounts, a nested list of item code groups, and flat
 * lists of skill, equipment and ticket codes. Parse appends item groups to the existing nested
 * list but replaces the three flat lists outright.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
	[System.Serializable]
	[ProtoContract]
	public class SpecRankingRewardSetInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public	int 						gold;
		[ProtoMember(3)]
		public	int 						gem;
		[ProtoMember(4)]
		public 	NestedList<long>			itemList = new NestedList<long>();
		[ProtoMember(5)]
		public	List<long>					skillList = new List<long>();
		[ProtoMember(6)]
		public	List<long>					equipList = new List<long>();
		[ProtoMember(7)]
		public	List<long>					ticketList = new List<long>();
		
		public	SpecRankingRewardSetInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.tRankingRewardSetInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			gold = CorgiJson.ParseInt(obj, "gold");
			gem = CorgiJson.ParseInt(obj, "gem");

			var item = CorgiJson.ParseArray(obj, "item");
			foreach (var e in item)
			{
				// Only array entries count as item groups, so a bare number here is skipped,
				// unlike the guild ranking reward parser, which wraps it in a one-element list.
				if (e == null || e.type != JSONObject.Type.ARRAY)
					continue;

				var itemCode = CorgiJson.ParseArrayLong(e);
				this.itemList.Add( itemCode );
			}

			this.skillList = CorgiJson.ParseArrayLong(obj, "skill");
			this.equipList = CorgiJson.ParseArrayLong(obj, "equip");
			this.ticketList = CorgiJson.ParseArrayLong(obj, "ticket");

			return base.Parse(obj);
		}
	}
}

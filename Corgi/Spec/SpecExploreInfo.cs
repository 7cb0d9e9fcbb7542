/*
 * Holds one explore entry: level, stamina, time, gem, exp and gold values, a reward set with three
 * amounts and three ratio lists, and an icon name, all parsed from JSON under the explore
 * category. Parse fills each field only when its key passes the matching validity check, then
 * returns base.Parse's result. The name property is not stored; each read builds a label key from
 * this entry's Code and looks it up in stringTable.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecExploreInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public int exploreLevel;

		[ProtoMember(3)]
		public int exploreStamina;

		[ProtoMember(4)]
		public int exploreTime;

		[ProtoMember(5)]
		public int exploreInstantGem;

		[ProtoMember(6)]
		public int exploreExp;

		/// <summary>
		/// This list and the three ratio lists start null and are set only when their key passes
		/// IsValid, so readers must handle null.
		/// </summary>
		[ProtoMember(7)]
		public List<long> exploreRewardSet;

		/// <summary>
		/// The three amounts are numbered like the three ratio lists but each is read on its own,
		/// so a missing one stays 0 while the others load.
		/// </summary>
		[ProtoMember(8)]
		public int exploreRewardAmount1;

		[ProtoMember(9)]
		public int exploreRewardAmount2;

		[ProtoMember(10)]
		public int exploreRewardAmount3;

		[ProtoMember(11)]
		public List<long> exploreRewardSetRatio1;

		[ProtoMember(12)]
		public List<long> exploreRewardSetRatio2;

		[ProtoMember(13)]
		public List<long> exploreRewardSetRatio3;

		[ProtoMember(14)]
		public string exploreIcon;

		[ProtoMember(15)]
		public int exploreGold;

		public SpecExploreInfo ()
		{
			this.Category = StaticDataCategory.exploreInfo;
			this.DataType = StaticDataType.exploreInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "exploreLevel")) {
				this.exploreLevel = CorgiJson.ParseInt (obj, "exploreLevel");
			}
			if (CorgiJson.IsValidInt(obj, "exploreStamina")) {
				this.exploreStamina = CorgiJson.ParseInt (obj, "exploreStamina");
			}
			if (CorgiJson.IsValidInt(obj, "exploreTime")) {
				this.exploreTime = CorgiJson.ParseInt (obj, "exploreTime");
			}
			if (CorgiJson.IsValidInt(obj, "exploreInstantGem")) {
				this.exploreInstantGem = CorgiJson.ParseInt (obj, "exploreInstantGem");
			}
			if (CorgiJson.IsValidInt(obj, "exploreExp")) {
				this.exploreExp = CorgiJson.ParseInt (obj, "exploreExp");
			}
			if (CorgiJson.IsValid(obj, "exploreRewardSet")) {
				this.exploreRewardSet = CorgiJson.ParseArrayLong (obj, "exploreRewardSet");
			}
			if (CorgiJson.IsValidInt(obj, "exploreRewardAmount1")) {
				this.exploreRewardAmount1 = CorgiJson.ParseInt (obj, "exploreRewardAmount1");
			}
			if (CorgiJson.IsValidInt(obj, "exploreRewardAmount2")) {
				this.exploreRewardAmount2 = CorgiJson.ParseInt (obj, "exploreRewardAmount2");
			}
			if (CorgiJson.IsValidInt(obj, "exploreRewardAmount3")) {
				this.exploreRewardAmount3 = CorgiJson.ParseInt (obj, "exploreRewardAmount3");
			}
			if (CorgiJson.IsValid(obj, "exploreRewardSetRatio1")) {
				this.exploreRewardSetRatio1 = CorgiJson.ParseArrayLong (obj, "exploreRewardSetRatio1");
			}
			if (CorgiJson.IsValid(obj, "exploreRewardSetRatio2")) {
				this.exploreRewardSetRatio2 = CorgiJson.ParseArrayLong (obj, "exploreRewardSetRatio2");
			}
			if (CorgiJson.IsValid(obj, "exploreRewardSetRatio3")) {
				this.exploreRewardSetRatio3 = CorgiJson.ParseArrayLong (obj, "exploreRewardSetRatio3");
			}
			// exploreIcon is guarded by IsValidString and stays null when the key is absent.
			if (CorgiJson.IsValidString(obj, "exploreIcon")) {
				this.exploreIcon = CorgiJson.ParseString (obj, "exploreIcon");
			}
			if (CorgiJson.IsValidInt(obj, "exploreGold")) {
				this.exploreGold = CorgiJson.ParseInt (obj, "exploreGold");
			}
			return base.Parse (obj);
		}

		/// <summary>
		/// Built on each access and not tagged, so it is never serialized: Code 12 gives the key
		/// labelString_Explore12, looked up as a labelString; a null lookup returns the fixed text
		/// "Invalid Explore Name" instead of null.
		/// </summary>
		public string name {
			get {
				string s = null;
				string stringHelperKey = string.Format ("labelString_Explore{0}", this.Code);
				s = stringTable.GetString (LangStringType.labelString, stringHelperKey);
				if (s == null) {
					return "Invalid Explore Name";
				}
				return s;
			}
		}
	}
}

/*
 * Holds two integer values, smeltResetGem and optionResetGem, for item spec data, each read from
 * its JSON key only when IsValidInt accepts it.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecSmeltResetInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public int smeltResetGem;

		[ProtoMember(3)]
		public int optionResetGem;

		public SpecSmeltResetInfo ()
		{
			this.Category = StaticDataCategory.itemInfo;
			this.DataType = StaticDataType.smeltResetInfo;
		}

		/// <summary>
		/// A key that fails the check leaves its field at 0 on a fresh object; the return value is
		/// base.Parse's.
		/// </summary>
		public override bool Parse (JSONObject obj)
		{
			if (CorgiJson.IsValidInt(obj, "smeltResetGem")) {
				this.smeltResetGem = CorgiJson.ParseInt (obj, "smeltResetGem");
			}
			if (CorgiJson.IsValidInt(obj, "optionResetGem")) {
				this.optionResetGem = CorgiJson.ParseInt (obj, "optionResetGem");
			}
			return base.Parse (obj);
		}
	}
}

/*
 * Holds the permission set for one guild rank as a row of boolean flags read from JSON and
 * serialized with protobuf-net. Each flag changes only when its key is present and is a valid
 * bool, so a missing flag stays false on a new instance. Callers read the flags directly; nothing
 * here combines or checks them.
 */
using System;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecGuildAuthority : StaticSpecData
	{
		/// <summary>
		/// Filled from the JSON key name, not auth, so the rank label in the data ends up in this
		/// field.
		/// </summary>
		[ProtoBuf.ProtoMember(2)] public string auth;
		[ProtoBuf.ProtoMember(3)] public bool infoModification;
		[ProtoBuf.ProtoMember(4)] public bool noticeModification;
		[ProtoBuf.ProtoMember(5)] public bool management;
		[ProtoBuf.ProtoMember(6)] public bool raid;
		[ProtoBuf.ProtoMember(7)] public bool banishmentOfficial;
		[ProtoBuf.ProtoMember(8)] public bool banishmentMember;
		[ProtoBuf.ProtoMember(9)] public bool appointment;
		[ProtoBuf.ProtoMember(10)] public bool mandate;
		[ProtoBuf.ProtoMember(11)] public bool guildShopGuild;

		public SpecGuildAuthority()
		{
			Category = StaticDataCategory.guildInfo;
			DataType = StaticDataType.guildAuthority;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidString(obj, "name"))
			{
				auth = CorgiJson.ParseString(obj, "name");
			}

			// Each flag below follows the same pattern: its key name matches the field name
			// exactly, and a value that is not a bool is ignored.
			if (CorgiJson.IsValidBool(obj, "infoModification"))
			{
				infoModification = CorgiJson.ParseBool(obj, "infoModification");
			}

			if (CorgiJson.IsValidBool(obj, "noticeModification"))
			{
				noticeModification = CorgiJson.ParseBool(obj, "noticeModification");
			}

			if (CorgiJson.IsValidBool(obj, "management"))
			{
				management = CorgiJson.ParseBool(obj, "management");
			}

			if (CorgiJson.IsValidBool(obj, "raid"))
			{
				raid = CorgiJson.ParseBool(obj, "raid");
			}

			if (CorgiJson.IsValidBool(obj, "banishmentOfficial"))
			{
				banishmentOfficial = CorgiJson.ParseBool(obj, "banishmentOfficial");
			}

			if (CorgiJson.IsValidBool(obj, "banishmentMember"))
			{
				banishmentMember = CorgiJson.ParseBool(obj, "banishmentMember");
			}

			if (CorgiJson.IsValidBool(obj, "appointment"))
			{
				appointment = CorgiJson.ParseBool(obj, "appointment");
			}

			if (CorgiJson.IsValidBool(obj, "mandate"))
			{
				mandate = CorgiJson.ParseBool(obj, "mandate");
			}

			if (CorgiJson.IsValidBool(obj, "guildShopGuild"))
			{
				guildShopGuild = CorgiJson.ParseBool(obj, "guildShopGuild");
			}

			// The base parse runs last, after every flag here has been set.
			return base.Parse(obj);
		}
	}
}

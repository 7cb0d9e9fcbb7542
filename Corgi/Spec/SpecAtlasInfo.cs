/*
 * Holds one atlas entry of art spec data, parsed from JSON and carried by protobuf through the
 * tagged fields; the constructor files it under the art category with the atlas-info type.
 */
using System;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]
	public class SpecAtlasInfo : StaticSpecData
	{	
		/// <summary>
		/// Has no ProtoMember tag, so protobuf-net skips it, and this class's Parse never assigns
		/// it.
		/// </summary>
		public string name;

		[ProtoMember(2)]
		public string atlasName;

		[ProtoMember(3)]
		public bool disposeWhenCombatEnter;

		[ProtoMember(4)]
		public bool disposeWhenCombatExit;

		[ProtoMember(5)]
		public bool preload;

		[ProtoMember(6)]
		public bool guaranteedSetIcon;

		public SpecAtlasInfo ()
		{
			this.Category = StaticDataCategory.artInfo;
			this.DataType = StaticDataType.atlasInfo;
		}

		public override bool Parse (JSONObject obj)
		{
			atlasName = CorgiJson.ParseString(obj, "atlasName");
			// Only the two dispose flags are guarded, so a missing key leaves them at their prior
			// value, false on a new object.
			if (CorgiJson.IsValidBool(obj, "disposeWhenCombatEnter")) {
				disposeWhenCombatEnter = CorgiJson.ParseBool(obj, "disposeWhenCombatEnter");
			}
			if (CorgiJson.IsValidBool(obj, "disposeWhenCombatExit")) {
				disposeWhenCombatExit = CorgiJson.ParseBool(obj, "disposeWhenCombatExit");
			}
			preload = CorgiJson.ParseBool(obj, "preload");
			guaranteedSetIcon = CorgiJson.ParseBool(obj, "guaranteedSetIcon");
			return base.Parse (obj);
		}
	}
}

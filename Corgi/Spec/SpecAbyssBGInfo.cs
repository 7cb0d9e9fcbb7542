/*
 * Describes one abyss background entry that is filled from JSON by Parse and carries the data as
 * protobuf members. Parse reads seven optional arrays. Each key is copied only when
 * CorgiJson.IsValid accepts it, and then the base class parses the rest. Int arrays go into
 * stageRange and environmentColor, and string arrays go into the part and game-object name lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoContract]	
	public class SpecAbyssBGInfo : StaticSpecData
	{
		/// <summary>
		/// Protobuf tags must not change or be reused, because data already serialized is matched
		/// to fields by these numbers.
		/// </summary>
		[ProtoMember(2)]
		public List<int> stageRange;
		[ProtoMember(3)]
		public List<string> parts;
		[ProtoMember(4)]
		public List<string> disableGameObjects;
		[ProtoMember(5)]
		public List<string> activeGameObjects1;
		[ProtoMember(6)]
		public List<int> environmentColor;
		[ProtoMember(7)]
		public List<string> activeGameObjects2;
		[ProtoMember(8)]
		public List<string> activeGameObjects3;

		public SpecAbyssBGInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.abyssBGInfo;
		}

		// JSON Parse
		public override bool Parse(JSONObject obj)
		{
			// A missing or rejected key skips its assignment, so that list keeps its earlier
			// value, which is null on a newly built object.
			if (CorgiJson.IsValid(obj, "stageRange"))				stageRange = CorgiJson.ParseArrayInt(obj, "stageRange");
			if (CorgiJson.IsValid(obj, "parts"))					parts = CorgiJson.ParseArrayString(obj, "parts");
			if (CorgiJson.IsValid(obj, "disableGameObjects"))		disableGameObjects = CorgiJson.ParseArrayString(obj, "disableGameObjects");
			if (CorgiJson.IsValid(obj, "activeGameObjects1"))		activeGameObjects1 = CorgiJson.ParseArrayString(obj, "activeGameObjects1");
			if (CorgiJson.IsValid(obj, "activeGameObjects2"))		activeGameObjects2 = CorgiJson.ParseArrayString(obj, "activeGameObjects2");
			if (CorgiJson.IsValid(obj, "activeGameObjects3"))		activeGameObjects3 = CorgiJson.ParseArrayString(obj, "activeGameObjects3");
			if (CorgiJson.IsValid(obj, "environmentColor"))			environmentColor = CorgiJson.ParseArrayInt(obj, "environmentColor");

			// The base parse runs last, and its return value becomes the result of this override.
			return base.Parse(obj);
		}
	}
}

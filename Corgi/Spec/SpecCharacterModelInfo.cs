/*
 * Holds the art settings for one character model: model, portrait and icon names, several float
 * lists and a class mark with its offset. The settings are read from JSON and serialized with
 * protobuf-net. Parse fills each field only when its key is present and valid, so an absent key
 * keeps the current value. combatStopFrame is the one exception: it is reset to 0 when absent. The
 * float lists are stored exactly as ParseArrayFloat returns them, and no length is checked here.
 */
using System;
using System.Collections.Generic;

namespace Corgi.Spec
{
	[Serializable]
	[ProtoBuf.ProtoContract()]
	public class SpecCharacterModelInfo : StaticSpecData
	{
		[ProtoBuf.ProtoMember(2)] public long characterCode;
		[ProtoBuf.ProtoMember(3)] public string model;
		[ProtoBuf.ProtoMember(4)] public string portrait;
		[ProtoBuf.ProtoMember(5)] public string skinIcon;
		[ProtoBuf.ProtoMember(6)] public List<float> main;
		[ProtoBuf.ProtoMember(7)] public List<float> shop;
		[ProtoBuf.ProtoMember(8)] public List<float> upgrade;
		[ProtoBuf.ProtoMember(9)] public List<float> combat;
		[ProtoBuf.ProtoMember(10)] public List<float> combatScale;
		[ProtoBuf.ProtoMember(11)] public bool onSkinShop;
		[ProtoBuf.ProtoMember(12)] public string classMark;
		[ProtoBuf.ProtoMember(13)] public List<float> classMarkOffset;
		[ProtoBuf.ProtoMember(14)] public int combatStopFrame;
		/// <summary>
		/// Starts as an empty list, so a new instance, or one whose JSON has no partName, never
		/// holds null here.
		/// </summary>
		[ProtoBuf.ProtoMember(15)] public List<string> partName = new List<string>();
		[ProtoBuf.ProtoMember(16)] public string modelPrefab;

		public SpecCharacterModelInfo()
		{
			Category = StaticDataCategory.artInfo;
			DataType = StaticDataType.characterModelInfo;
		}

		public override bool Parse(JSONObject obj)
		{
			if (CorgiJson.IsValidLong(obj, "characterCode"))
			{
				characterCode = CorgiJson.ParseLong(obj, "characterCode");
			}

			if (CorgiJson.IsValidString(obj, "model"))
			{
				model = CorgiJson.ParseString(obj, "model");
			}

			if (CorgiJson.IsValidString(obj, "portrait"))
			{
				portrait = CorgiJson.ParseString(obj, "portrait");
			}
				
			if (CorgiJson.IsValidString(obj, "skinIcon"))
			{
				skinIcon = CorgiJson.ParseString(obj, "skinIcon");
			}

			// The array keys use the untyped IsValid check, so converting the elements is left to
			// ParseArrayFloat.
			if (CorgiJson.IsValid(obj, "main"))
			{
				main = CorgiJson.ParseArrayFloat(obj, "main");
			}
                
			if (CorgiJson.IsValid(obj, "shop"))
			{
				shop = CorgiJson.ParseArrayFloat(obj, "shop");
			}

			if (CorgiJson.IsValid(obj, "upgrade"))
			{
				upgrade = CorgiJson.ParseArrayFloat(obj, "upgrade");
			}

			if (CorgiJson.IsValid(obj, "combat"))
			{
				combat = CorgiJson.ParseArrayFloat(obj, "combat");
			}

			if (CorgiJson.IsValid(obj, "combatScale"))
			{
				combatScale = CorgiJson.ParseArrayFloat(obj, "combatScale");
			}

			// A missing onSkinShop leaves the flag unchanged, which is false on a new instance.
			if (CorgiJson.IsValid(obj, "onSkinShop"))
			{
				onSkinShop = CorgiJson.ParseBool(obj, "onSkinShop");
			}

			if (CorgiJson.IsValidString(obj, "classMark"))
			{
				classMark = CorgiJson.ParseString(obj, "classMark");
			}

			if (CorgiJson.IsValid(obj, "classMarkOffset"))
			{
				classMarkOffset = CorgiJson.ParseArrayFloat(obj, "classMarkOffset");
			}

			// Unlike the other fields, a missing combatStopFrame is written back to 0. Parsing
			// into an existing object therefore clears an older value instead of keeping it.
			if (CorgiJson.IsValid(obj, "combatStopFrame"))
			{
				combatStopFrame = CorgiJson.ParseInt(obj, "combatStopFrame");                
			}
			else
			{
				combatStopFrame = 0;
			}
			if (CorgiJson.IsValid(obj, "partName"))
			{
				partName = CorgiJson.ParseArrayString(obj, "partName");
			}

			if (CorgiJson.IsValidString(obj, "modelPrefab"))
			{
				modelPrefab = CorgiJson.ParseString(obj, "modelPrefab");
			}
			
			// Runs after every field above has been set, and its result is returned unchanged.
			return base.Parse(obj);
		}
	}
}

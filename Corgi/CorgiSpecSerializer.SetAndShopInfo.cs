/*
 * Serializes and deserializes several spec record types to and from the protobuf wire format, with
 * one hand-written Read or Write per type. Each Write first rejects any runtime subtype. It then
 * emits each field in ascending field-number order, skipping values that are zero, false or null.
 * Each Read loops over field headers until the reader reports the end of the message, copying each
 * known field onto the object. The object is created on the first field if the caller passed none,
 * and fields it does not recognise are skipped. Read and Write for one type must agree on the
 * field numbers, because nothing else ties a number to a member.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

#pragma warning disable 1591, 0612
#region Designer generated code

public sealed partial class CorgiSpecSerializer : TypeModel {
	/// <summary>
	/// Fills obj from the message, or builds a new SpecRaidDungeonInfo when obj is null, and
	/// returns it. Fields may arrive in any order and may repeat; a repeated scalar keeps its last
	/// value, and a repeated list field appends to the list.
	/// </summary>
	private static global::Corgi.Spec.SpecRaidDungeonInfo Read(global::Corgi.Spec.SpecRaidDungeonInfo obj, ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns zero when the current message or sub-message has no more fields,
		// which ends the loop.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			string regularString7;

			switch (num)
			{
				case 2:
					{
						// Every case repeats this lazy creation so that an object exists before
						// its first assignment. NoteObject registers the new instance with the
						// reader so protobuf-net reference tracking can resolve it.
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj2 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						// A string that is null is not assigned, so an earlier value or
						// constructor default survives. An empty string is assigned as is.
						regularString7 = reader.ReadString();
						if (regularString7 != null)
						{
							obj.name = regularString7;
						}
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj3 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						regularString7 = reader.ReadString();
						if (regularString7 != null)
						{
							obj.bossIcon = regularString7;
						}
						continue;
					}
				case 4:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj4 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj4, reader);
							obj = obj4;
						}
						// stageCode keeps its original reference in result so the code can later
						// tell whether a new list was needed. Values are appended to any list
						// already on the object rather than replacing it.
						List<long> stageCode = obj.stageCode;
						List<long> result = stageCode;
						if (stageCode == null)
						{
							stageCode = new List<long>();
						}
						// Field 4 is accepted in both encodings. Unpacked, each value carries its
						// own header, and TryReadFieldHeader consumes further headers only while
						// they repeat the same field number. Packed, a length-prefixed block holds
						// bare varints.
						if (reader.WireType != WireType.String)
						{
							int fieldNumber = reader.FieldNumber;
							do
							{
								stageCode.Add(reader.ReadInt64());
							}
							while (reader.TryReadFieldHeader(fieldNumber));
						}
						else
						{
							// StartSubItem limits reading to the block's length, so HasSubValue
							// turns false at the end of the block. EndSubItem must follow to
							// restore the outer message's limits.
							SubItemToken token = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(WireType.Variant, reader))
							{
								stageCode.Add(reader.ReadInt64());
							}
							ProtoReader.EndSubItem(token, reader);
						}
						// The list is written back only when it was created here. If obj already
						// held [1, 2] and the block carries 3 and 4, the same instance becomes [1,
						// 2, 3, 4] with no reassignment. If it held null, a new list [3, 4] is
						// stored.
						result = ((result == stageCode) ? null : stageCode);
						if (result != null)
						{
							obj.stageCode = result;
						}
						continue;
					}
				case 5:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj5 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj5, reader);
							obj = obj5;
						}
						// Numeric fields have no null guard; each occurrence overwrites the field,
						// so if field 5 appears twice only the second value remains.
						long rewardCode = reader.ReadInt64();
						obj.rewardCode = rewardCode;
						continue;
					}
				case 6:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj6 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj6, reader);
							obj = obj6;
						}
						int stamina = reader.ReadInt32();
						obj.stamina = stamina;
						continue;
					}
				case 7:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj7 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj7, reader);
							obj = obj7;
						}
						long triggerItemCode = reader.ReadInt64();
						obj.triggerItemCode = triggerItemCode;
						continue;
					}
				case 8:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj8 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj8, reader);
							obj = obj8;
						}
						int reqLevel = reader.ReadInt32();
						obj.reqLevel = reqLevel;
						continue;
					}
				case 9:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj9 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj9, reader);
							obj = obj9;
						}
						int reqItemLevel = reader.ReadInt32();
						obj.reqItemLevel = reqItemLevel;
						continue;
					}
				case 10:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj10 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj10, reader);
							obj = obj10;
						}
						int maxUserCount = reader.ReadInt32();
						obj.maxUserCount = maxUserCount;
						continue;
					}
				case 11:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj11 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj11, reader);
							obj = obj11;
						}
						int durationTime = reader.ReadInt32();
						obj.durationTime = durationTime;
						continue;
					}
				case 12:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj12 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj12, reader);
							obj = obj12;
						}
						int rewardDamagePercent = reader.ReadInt32();
						obj.rewardDamagePercent = rewardDamagePercent;
						continue;
					}
				case 13:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj13 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj13, reader);
							obj = obj13;
						}
						int reqPersonnel = reader.ReadInt32();
						obj.reqPersonnel = reqPersonnel;
						continue;
					}
				case 14:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj14 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj14, reader);
							obj = obj14;
						}
						int reqCS = reader.ReadInt32();
						obj.reqCS = reqCS;
						continue;
					}
				case 15:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj15 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj15, reader);
							obj = obj15;
						}
						int rankingPoint = reader.ReadInt32();
						obj.rankingPoint = rankingPoint;
						continue;
					}
				case 16:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj16 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj16, reader);
							obj = obj16;
						}
						regularString7 = reader.ReadString();
						if (regularString7 != null)
						{
							obj.raidType = regularString7;
						}
						continue;
					}
				case 17:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecRaidDungeonInfo obj17 = new global::Corgi.Spec.SpecRaidDungeonInfo();
							ProtoReader.NoteObject(obj17, reader);
							obj = obj17;
						}
						long soulStoneCode = reader.ReadInt64();
						obj.soulStoneCode = soulStoneCode;
						continue;
					}
			}

			// Field numbers with no case, including field 1, reach this point. The data is skipped
			// so later fields stay aligned, but an object is still created so the caller never
			// gets null back for a non-empty message.
			if (obj == null)
			{
				global::Corgi.Spec.SpecRaidDungeonInfo obj18 = new global::Corgi.Spec.SpecRaidDungeonInfo();
				ProtoReader.NoteObject(obj18, reader);
				obj = obj18;
			}
			reader.SkipField();
		}
		// An empty message never enters the loop. It still yields a new default instance rather
		// than the null the caller may have passed.
		if (obj == null)
		{
			global::Corgi.Spec.SpecRaidDungeonInfo obj19 = new global::Corgi.Spec.SpecRaidDungeonInfo();
			ProtoReader.NoteObject(obj19, reader);
			obj = obj19;
		}
		return obj;
	}

	/// <summary>
	/// Writes SpecSetInfo as fields 2 to 6. A reader that finds none of them gets the object's
	/// defaults back.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecSetInfo obj, ProtoWriter writer)
	{
		// Only the exact type is accepted. A derived instance would silently lose its extra
		// members, so ThrowUnexpectedSubtype throws instead.
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecSetInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecSetInfo), obj.GetType());
		}
		// Zero is the proto3-style default and is omitted. Reading such a message leaves set2 at
		// whatever the constructor assigns.
		long set = obj.set2;
		if (set != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(set, writer);
		}
		long set2 = obj.set3;
		if (set2 != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(set2, writer);
		}
		long set3 = obj.set4;
		if (set3 != 0L)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt64(set3, writer);
		}
		// Member set6 is written under field number 5. The Read below uses the same pairing, so
		// the two must be changed together.
		long set4 = obj.set6;
		if (set4 != 0L)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt64(set4, writer);
		}
		// The list is the last field, so a null list ends the method. An empty list writes nothing
		// either, and reading back then leaves setSlot as the constructor leaves it rather than as
		// an empty list.
		List<string> setSlot = obj.setSlot;
		if (setSlot == null)
		{
			return;
		}
		List<string>.Enumerator enumerator = setSlot.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				string regularString = enumerator.Current;
				// Strings cannot be packed, so each element is written with its own field-6
				// header. This is the repeated layout the matching Read loop expects.
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				ProtoWriter.WriteString(regularString, writer);
			}
		}
		finally
		{
			((IDisposable)enumerator).Dispose();
		}
	}

	/// <summary>
	/// Mirrors the Write above. Fields 2 to 5 map to set2, set3, set4 and set6, and field 6
	/// collects setSlot strings.
	/// </summary>
	private static global::Corgi.Spec.SpecSetInfo Read(global::Corgi.Spec.SpecSetInfo obj, ProtoReader reader)
	{
		int num;
		// A single long variable serves every numeric case, since each case assigns it before use.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			long set;
			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecSetInfo obj2 = new global::Corgi.Spec.SpecSetInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						set = reader.ReadInt64();
						obj.set2 = set;
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecSetInfo obj3 = new global::Corgi.Spec.SpecSetInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						set = reader.ReadInt64();
						obj.set3 = set;
						continue;
					}
				case 4:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecSetInfo obj4 = new global::Corgi.Spec.SpecSetInfo();
							ProtoReader.NoteObject(obj4, reader);
							obj = obj4;
						}
						set = reader.ReadInt64();
						obj.set4 = set;
						continue;
					}
				case 5:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecSetInfo obj5 = new global::Corgi.Spec.SpecSetInfo();
							ProtoReader.NoteObject(obj5, reader);
							obj = obj5;
						}
						set = reader.ReadInt64();
						obj.set6 = set;
						continue;
					}
				case 6:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecSetInfo obj6 = new global::Corgi.Spec.SpecSetInfo();
							ProtoReader.NoteObject(obj6, reader);
							obj = obj6;
						}
						List<string> setSlot = obj.setSlot;
						List<string> result = setSlot;
						if (setSlot == null)
						{
							setSlot = new List<string>();
						}
						// The first value's header has already been read, so the loop body runs
						// once before TryReadFieldHeader looks for more consecutive field-6
						// entries. A field-6 entry that appears again later, after another field,
						// re-enters this case and appends to the same list.
						int fieldNumber = reader.FieldNumber;
						do
						{
							setSlot.Add(reader.ReadString());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						// As with stageCode, an existing list is extended in place and only a
						// newly created list is assigned.
						result = ((result == setSlot) ? null : setSlot);
						if (result != null)
						{
							obj.setSlot = result;
						}
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecSetInfo obj7 = new global::Corgi.Spec.SpecSetInfo();
				ProtoReader.NoteObject(obj7, reader);
				obj = obj7;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecSetInfo obj8 = new global::Corgi.Spec.SpecSetInfo();
			ProtoReader.NoteObject(obj8, reader);
			obj = obj8;
		}
		return obj;
	}

	/// <summary>
	/// Writes the three int members as varints, omitting any that are zero. A negative int is
	/// sign-extended and takes ten bytes on the wire.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopCharacterPriceInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopCharacterPriceInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopCharacterPriceInfo), obj.GetType());
		}
		int count = obj.count;
		if (count != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
		int gemPrice = obj.gemPrice;
		if (gemPrice != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(gemPrice, writer);
		}
		int goldPrice = obj.goldPrice;
		if (goldPrice != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(goldPrice, writer);
		}
	}

	/// <summary>
	/// Any field number other than 2, 3 or 4 is skipped. A message that omits a price leaves that
	/// member at its default.
	/// </summary>
	private static global::Corgi.Spec.SpecShopCharacterPriceInfo Read(global::Corgi.Spec.SpecShopCharacterPriceInfo obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			int num3;

			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopCharacterPriceInfo obj2 = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						num3 = reader.ReadInt32();
						obj.count = num3;
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopCharacterPriceInfo obj3 = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						num3 = reader.ReadInt32();
						obj.gemPrice = num3;
						continue;
					}
				case 4:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopCharacterPriceInfo obj4 = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
							ProtoReader.NoteObject(obj4, reader);
							obj = obj4;
						}
						num3 = reader.ReadInt32();
						obj.goldPrice = num3;
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecShopCharacterPriceInfo obj5 = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
				ProtoReader.NoteObject(obj5, reader);
				obj = obj5;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecShopCharacterPriceInfo obj6 = new global::Corgi.Spec.SpecShopCharacterPriceInfo();
			ProtoReader.NoteObject(obj6, reader);
			obj = obj6;
		}
		return obj;
	}

	/// <summary>
	/// Writes only sellCharaID. A zero ID produces an empty message, which Read turns into a
	/// default instance.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopCharacterSellInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopCharacterSellInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopCharacterSellInfo), obj.GetType());
		}
		long sellCharaID = obj.sellCharaID;
		if (sellCharaID != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(sellCharaID, writer);
		}
	}

	/// <summary>
	/// Field 2 is the only known field. Every other field, whatever its wire type, is skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecShopCharacterSellInfo Read(global::Corgi.Spec.SpecShopCharacterSellInfo obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopCharacterSellInfo obj2 = new global::Corgi.Spec.SpecShopCharacterSellInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						long sellCharaID = reader.ReadInt64();
						obj.sellCharaID = sellCharaID;
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecShopCharacterSellInfo obj3 = new global::Corgi.Spec.SpecShopCharacterSellInfo();
				ProtoReader.NoteObject(obj3, reader);
				obj = obj3;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecShopCharacterSellInfo obj4 = new global::Corgi.Spec.SpecShopCharacterSellInfo();
			ProtoReader.NoteObject(obj4, reader);
			obj = obj4;
		}
		return obj;
	}

	/// <summary>
	/// Mixes varint and string fields. itemType is written whenever it is non-null, so an empty
	/// string still produces a field-3 entry of zero length.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopGachaItemInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopGachaItemInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopGachaItemInfo), obj.GetType());
		}
		long itemCode = obj.itemCode;
		if (itemCode != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(itemCode, writer);
		}
		string itemType = obj.itemType;
		if (itemType != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(itemType, writer);
		}
		int itemGrade = obj.itemGrade;
		if (itemGrade != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(itemGrade, writer);
		}
	}

	/// <summary>
	/// Reads back the three fields written above. A zero-length field 3 becomes an empty itemType,
	/// while an absent field 3 leaves itemType unchanged.
	/// </summary>
	private static global::Corgi.Spec.SpecShopGachaItemInfo Read(global::Corgi.Spec.SpecShopGachaItemInfo obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			string regularString;

			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopGachaItemInfo obj2 = new global::Corgi.Spec.SpecShopGachaItemInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						long itemCode = reader.ReadInt64();
						obj.itemCode = itemCode;
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopGachaItemInfo obj3 = new global::Corgi.Spec.SpecShopGachaItemInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						regularString = reader.ReadString();
						if (regularString != null)
						{
							obj.itemType = regularString;
						}
						continue;
					}
				case 4:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopGachaItemInfo obj4 = new global::Corgi.Spec.SpecShopGachaItemInfo();
							ProtoReader.NoteObject(obj4, reader);
							obj = obj4;
						}
						int itemGrade = reader.ReadInt32();
						obj.itemGrade = itemGrade;
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecShopGachaItemInfo obj5 = new global::Corgi.Spec.SpecShopGachaItemInfo();
				ProtoReader.NoteObject(obj5, reader);
				obj = obj5;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecShopGachaItemInfo obj6 = new global::Corgi.Spec.SpecShopGachaItemInfo();
			ProtoReader.NoteObject(obj6, reader);
			obj = obj6;
		}
		return obj;
	}

	/// <summary>
	/// The name is written only when non-null and the value only when non-zero. An instance with a
	/// null name and zero value serializes to nothing.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopGachaPriceInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopGachaPriceInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopGachaPriceInfo), obj.GetType());
		}
		string name = obj.name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		int value = obj.value;
		if (value != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(value, writer);
		}
	}

	/// <summary>
	/// Field 2 fills name and field 3 fills value. Values read overwrite any already on a supplied
	/// obj.
	/// </summary>
	private static global::Corgi.Spec.SpecShopGachaPriceInfo Read(global::Corgi.Spec.SpecShopGachaPriceInfo obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			string regularString;

			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopGachaPriceInfo obj2 = new global::Corgi.Spec.SpecShopGachaPriceInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						regularString = reader.ReadString();
						if (regularString != null)
						{
							obj.name = regularString;
						}
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopGachaPriceInfo obj3 = new global::Corgi.Spec.SpecShopGachaPriceInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						int value = reader.ReadInt32();
						obj.value = value;
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecShopGachaPriceInfo obj4 = new global::Corgi.Spec.SpecShopGachaPriceInfo();
				ProtoReader.NoteObject(obj4, reader);
				obj = obj4;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecShopGachaPriceInfo obj5 = new global::Corgi.Spec.SpecShopGachaPriceInfo();
			ProtoReader.NoteObject(obj5, reader);
			obj = obj5;
		}
		return obj;
	}

	/// <summary>
	/// Both members are strings. An early return on a null configPrice ends the method with the
	/// same effect as skipping its field, since nothing is written after it.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopProductEtcInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopProductEtcInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopProductEtcInfo), obj.GetType());
		}
		string productType = obj.productType;
		if (productType != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(productType, writer);
		}
		string configPrice = obj.configPrice;
		if (configPrice == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
		ProtoWriter.WriteString(configPrice, writer);
	}

	/// <summary>
	/// Reads productType from field 2 and configPrice from field 3. Null strings from the reader
	/// are ignored so existing values survive.
	/// </summary>
	private static global::Corgi.Spec.SpecShopProductEtcInfo Read(global::Corgi.Spec.SpecShopProductEtcInfo obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			string regularString;

			switch (num)
			{
				case 2:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopProductEtcInfo obj2 = new global::Corgi.Spec.SpecShopProductEtcInfo();
							ProtoReader.NoteObject(obj2, reader);
							obj = obj2;
						}
						regularString = reader.ReadString();
						if (regularString != null)
						{
							obj.productType = regularString;
						}
						continue;
					}
				case 3:
					{
						if (obj == null)
						{
							global::Corgi.Spec.SpecShopProductEtcInfo obj3 = new global::Corgi.Spec.SpecShopProductEtcInfo();
							ProtoReader.NoteObject(obj3, reader);
							obj = obj3;
						}
						regularString = reader.ReadString();
						if (regularString != null)
						{
							obj.configPrice = regularString;
						}
						continue;
					}
			}

			if (obj == null)
			{
				global::Corgi.Spec.SpecShopProductEtcInfo obj4 = new global::Corgi.Spec.SpecShopProductEtcInfo();
				ProtoReader.NoteObject(obj4, reader);
				obj = obj4;
			}
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Corgi.Spec.SpecShopProductEtcInfo obj5 = new global::Corgi.Spec.SpecShopProductEtcInfo();
			ProtoReader.NoteObject(obj5, reader);
			obj = obj5;
		}
		return obj;
	}

	/// <summary>
	/// Writes nine members under fields 2 to 10, each omitted at its default (null, zero or false).
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopProductGemInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopProductGemInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopProductGemInfo), obj.GetType());
		}
		string name = obj.name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		int productCode = obj.productCode;
		if (productCode != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(productCode, writer);
		}
		int gemAmount = obj.gemAmount;
		if (gemAmount != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(gemAmount, writer);
		}
		// A bool is written only when true, as varint 1. A false value leaves no trace, so readers
		// must treat an absent field 5 as false.
		bool monthlyProduct = obj.monthlyProduct;
		if (monthlyProduct)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(monthlyProduct, writer);
		}
		string productSprite = obj.productSprite;
		if (productSprite != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(productSprite, writer);
		}
		int bonusAmount = obj.bonusAmount;
		if (bonusAmount != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(bonusAmount, writer);
		}
		int firstBonusAmount = obj.firstBonusAmount;
		if (firstBonusAmount != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteInt32(firstBonusAmount, writer);
		}
		int dailyGemAmount = obj.dailyGemAmount;
		if (dailyGemAmount != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt32(dailyGemAmount, writer);
		}
		// inAppID is the final field, so a null value simply ends the method after the preceding
		// fields have been written.
		string inAppID = obj.inAppID;
		if (inAppID == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
		ProtoWriter.WriteString(inAppID, writer);
	}
}

#endregion
#pragma warning restore 1591, 0612

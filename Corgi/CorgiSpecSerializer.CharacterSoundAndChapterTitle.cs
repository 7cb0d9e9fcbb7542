/*
 * Writes and reads four spec types in the protobuf wire format through protobuf-net's ProtoWriter
 * and ProtoReader. Each Write method checks the exact runtime type and then emits fields in
 * ascending number order starting at 2. It leaves out null strings and lists, and it leaves out
 * scalars equal to their type default. Each Read method loops over field headers until the reader
 * reports no more, creating the target object lazily and merging repeated numbers into any list it
 * already holds. The shop-package writer also hands nested long lists to this class's
 * NestedList<long> Write overload inside length-prefixed sub-items.
 */
using System;
using global::ProtoBuf;
using global::ProtoBuf.Meta;
using global::System.Collections;
using global::System.Collections.Generic;

public sealed partial class CorgiSpecSerializer : TypeModel {
	/// <summary>
	/// Serializes a SpecCharacterSoundInfo as name (2), eight repeated int fields (3 through 10),
	/// specialSoundName (11) and two doubles (12, 13), in that order.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecCharacterSoundInfo obj, ProtoWriter writer) {
		// Only the exact type is accepted, so a subclass instance throws here instead of being
		// written as if it were the base type.
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecCharacterSoundInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecCharacterSoundInfo), obj.GetType());
		}
		{
			string val = obj.name;
			// A null string writes nothing at all, so on reading the field keeps whatever value
			// the target object already has.
			if (val != null) {
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			// Each list element gets its own header, so this list is not packed: flagship [7, 9]
			// becomes header 3, 7, header 3, 9. An empty list writes nothing, just as a null list
			// does.
			List<int> list = obj.flagship;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.touch;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.touchRepeat;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.dead;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.noPower;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.cooldown;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.activeLuck;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			List<int> list = obj.guildRaidBuff;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			string val = obj.specialSoundName;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			double val = obj.specialSoundDelay;
			// Zero is skipped, and so is -0.0 because double.Equals treats it as equal to 0.0;
			// either one reads back as the field's default. NaN is not equal to the default, so it
			// is written.
			if (!double.Equals(val, default(double))) {
				// Fixed64 is the eight-byte wire type used for a double; the field number and the
				// wire type must match what the reader expects for field 12.
				ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(val, writer);
			}
		}
		{
			double val = obj.specialSoundCombatDelay;
			if (!double.Equals(val, default(double))) {
				ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(val, writer);
			}
		}
	}

	/// <summary>
	/// Deserializes into obj, or into a new instance if obj is null; a non-null obj is merged into
	/// rather than cleared. The loop ends when ReadFieldHeader returns 0 at the end of the message
	/// or sub-item. Each case creates and registers the instance before touching it, and the check
	/// after the loop covers input with no fields, so the method never returns null.
	/// </summary>
	private static global::Corgi.Spec.SpecCharacterSoundInfo Read(global::Corgi.Spec.SpecCharacterSoundInfo obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						string val = reader.ReadString();
						// A null result leaves the existing name in place instead of overwriting
						// it.
						if (val != null) {
							obj.name = val;
						}
					}
					break;
				}
				case 3: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						// The existing list is kept as orig so new values are appended to it.
						// Example: flagship already [5] and the input carries 1 and 2 gives [5, 1,
						// 2] in the same list object.
						List<int> orig = obj.flagship;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						// Two encodings are accepted. In the unpacked form each value has its own
						// Variant header, and TryReadFieldHeader(3) pulls in the following entries
						// with the same number in one pass. In the packed form, wire type String,
						// the value is one length-delimited block of varints.
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(3));
						} else {
							// The token from StartSubItem must be passed to EndSubItem after
							// HasSubValue turns false, so the reader leaves the block at its
							// declared length.
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						// If the values went into the existing list, nothing needs assigning. A
						// freshly created list, made because the field was null, is assigned to
						// the field.
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.flagship = list;
						}
					}
					break;
				}
				case 4: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.touch;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(4));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.touch = list;
						}
					}
					break;
				}
				case 5: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.touchRepeat;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(5));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.touchRepeat = list;
						}
					}
					break;
				}
				case 6: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.dead;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(6));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.dead = list;
						}
					}
					break;
				}
				case 7: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.noPower;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(7));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.noPower = list;
						}
					}
					break;
				}
				case 8: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.cooldown;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(8));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.cooldown = list;
						}
					}
					break;
				}
				case 9: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.activeLuck;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(9));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.activeLuck = list;
						}
					}
					break;
				}
				case 10: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<int> orig = obj.guildRaidBuff;
						List<int> list = orig;
						if (list == null) {
							list = new List<int>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								list.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(10));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.guildRaidBuff = list;
						}
					}
					break;
				}
				case 11: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						string val = reader.ReadString();
						if (val != null) {
							obj.specialSoundName = val;
						}
					}
					break;
				}
				case 12: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						// Unlike the writer, the reader assigns any value it gets, including an
						// explicit 0.0.
						double val = reader.ReadDouble();
						obj.specialSoundDelay = val;
					}
					break;
				}
				case 13: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						double val = reader.ReadDouble();
						obj.specialSoundCombatDelay = val;
					}
					break;
				}
				// Any field number without a case is skipped, including 1, which none of these
				// types use. The object is still created, so a message holding only unknown fields
				// yields an empty instance.
				default: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					reader.SkipField();
					break;
				}
			}
		}
		// Reached with obj still null only when the input had no fields and no object was passed
		// in.
		if (obj == null) {
			obj = new global::Corgi.Spec.SpecCharacterSoundInfo();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Serializes SpecChapterTitleInfo's single repeated long field as unpacked Variant entries
	/// under number 2; a null or empty list writes nothing.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecChapterTitleInfo obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecChapterTitleInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecChapterTitleInfo), obj.GetType());
		}
		{
			List<long> list = obj.listCurrentDungeonCode;
			if (list != null) {
				List<long>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
					// WriteInt64 uses a plain varint, so a negative code takes the full ten bytes
					// rather than a zigzag encoding.
					ProtoWriter.WriteInt64(en.Current, writer);
				}
			}
		}
	}

	/// <summary>
	/// Reads field 2 in either packed or unpacked form and appends to any existing
	/// listCurrentDungeonCode, in the same way as the sound-info reader. All other fields are
	/// skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecChapterTitleInfo Read(global::Corgi.Spec.SpecChapterTitleInfo obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecChapterTitleInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						List<long> orig = obj.listCurrentDungeonCode;
						List<long> list = orig;
						if (list == null) {
							list = new List<long>();
						}
						if (reader.WireType != global::ProtoBuf.WireType.String) {
							do {
								// ReadInt64 must pair with the writer's WriteInt64; reading these
								// values with ReadInt32 would not match how they were written.
								list.Add(reader.ReadInt64());
							} while (reader.TryReadFieldHeader(2));
						} else {
							SubItemToken st = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
								list.Add(reader.ReadInt64());
							}
							ProtoReader.EndSubItem(st, reader);
						}
						// Reference equality tells an in-place append apart from a new list that
						// still has to be stored on the object.
						list = (((object)list) == ((object)orig) ? null : list);
						if (list != null) {
							obj.listCurrentDungeonCode = list;
						}
					}
					break;
				}
				default: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecChapterTitleInfo();
						ProtoReader.NoteObject(obj, reader);
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null) {
			obj = new global::Corgi.Spec.SpecChapterTitleInfo();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Serializes deviceModel as field 2 and graphicQuality as field 3.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecDefaultGraphicQuality obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecDefaultGraphicQuality)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecDefaultGraphicQuality), obj.GetType());
		}
		{
			string val = obj.deviceModel;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			int val = obj.graphicQuality;
			// A quality of 0 is never written, so on reading it cannot be told apart from an
			// absent field; both leave the field at its default or existing value.
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
	}

	/// <summary>
	/// Reads the two fields of SpecDefaultGraphicQuality; unknown fields are skipped, and an empty
	/// message gives a new instance with defaults.
	/// </summary>
	private static global::Corgi.Spec.SpecDefaultGraphicQuality Read(global::Corgi.Spec.SpecDefaultGraphicQuality obj, ProtoReader reader) {
		int num;
		while ((num = reader.ReadFieldHeader()) > 0) {
			switch (num) {
				case 2: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecDefaultGraphicQuality();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						string val = reader.ReadString();
						if (val != null) {
							obj.deviceModel = val;
						}
					}
					break;
				}
				case 3: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecDefaultGraphicQuality();
						ProtoReader.NoteObject(obj, reader);
					}
					{
						// An explicit 0 on the wire, which this writer never produces, would still
						// be assigned here.
						int val = reader.ReadInt32();
						obj.graphicQuality = val;
					}
					break;
				}
				default: {
					if (obj == null) {
						obj = new global::Corgi.Spec.SpecDefaultGraphicQuality();
						ProtoReader.NoteObject(obj, reader);
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (obj == null) {
			obj = new global::Corgi.Spec.SpecDefaultGraphicQuality();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Serializes SpecShopPackageInfo as fields 2 to 26 in order. Int fields are dropped when zero
	/// and strings when null. Nested long lists become length-prefixed sub-items, the limit type is
	/// written through an explicit mapping, and the three fixed-item lists are unpacked repeated
	/// fields.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecShopPackageInfo obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecShopPackageInfo)) {
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecShopPackageInfo), obj.GetType());
		}
		{
			int val = obj.productCode;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			string val = obj.price;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			int val = obj.gemAmount;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = obj.fpAmount;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = obj.bonus;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = obj.gold;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			global::Corgi.NestedList<long> val = obj.staminaPotionList;
			if (val != null) {
				// The header must use the String wire type because a sub-item is length-delimited.
				// The StartSubItem token is what lets EndSubItem fill in the length, so these
				// three calls must stay together and in this order.
				ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				var token = ProtoWriter.StartSubItem(val, writer);
				// Overload resolution picks this class's NestedList<long> writer, which writes the
				// list's own contents inside the sub-item.
				Write(val, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		{
			global::Corgi.NestedList<long> val = obj.itemTicketList;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
				var token = ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		{
			string val = obj.startDate;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			string val = obj.endDate;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			string val = obj.icon;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			int val = obj.limitedCount;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = obj.priority;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			string val = obj.inAppID;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			// Zero is never written, so none (the default) and an absent field read back the same;
			// the switch below only ever sees daily through monthlyProductEtc, plus any out-of-range value,
			// which throws.
			global::Corgi.PackageLimitType val = obj.limitType;
			if (!(((global::Corgi.PackageLimitType)val) == ((global::Corgi.PackageLimitType)default(global::Corgi.PackageLimitType)))) {
				ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
				// The wire number comes from this switch, not from the enum's underlying value.
				// For example, monthly is always sent as 2 and monthlyProductEtc as 5.
				switch (val) {
					case Corgi.PackageLimitType.none:
						ProtoWriter.WriteInt32((int)0, writer);
						break;
					case Corgi.PackageLimitType.daily:
						ProtoWriter.WriteInt32((int)1, writer);
						break;
					case Corgi.PackageLimitType.monthly:
						ProtoWriter.WriteInt32((int)2, writer);
						break;
					case Corgi.PackageLimitType.once:
						ProtoWriter.WriteInt32((int)3, writer);
						break;
					case Corgi.PackageLimitType.monthlyProduct:
						ProtoWriter.WriteInt32((int)4, writer);
						break;
					case Corgi.PackageLimitType.monthlyProductEtc:
						ProtoWriter.WriteInt32((int)5, writer);
						break;
					default:
						// Reached for a value cast from an int outside the six named members. By
						// this point the field-16 header has already been passed to the writer.
						ProtoWriter.ThrowEnumException(writer, val);
						break;
				}
			}
		}
		{
			global::Corgi.NestedList<long> val = obj.dailyStaminaList;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
				var token = ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		{
			// Each string gets its own field-18 header; a null list writes nothing.
			List<string> list = obj.fixedItemTypeList;
			if (list != null) {
				List<string>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
					ProtoWriter.WriteString(en.Current, writer);
				}
			}
		}
		{
			// Codes are written with WriteInt64 as unpacked field-19 entries, one header per
			// element.
			List<long> list = obj.fixedItemCodeList;
			if (list != null) {
				List<long>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt64(en.Current, writer);
				}
			}
		}
		{
			// Counts follow as field-20 entries. The three fixed-item lists are written
			// independently, with nothing here checking that their lengths match.
			List<int> list = obj.fixedItemCountList;
			if (list != null) {
				List<int>.Enumerator en = list.GetEnumerator();
				while (en.MoveNext()) {
					ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
					ProtoWriter.WriteInt32(en.Current, writer);
				}
			}
		}
		{
			string val = obj.packageType;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
				ProtoWriter.WriteString(val, writer);
			}
		}
		{
			int val = obj.skinCode;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Both bounds are skipped when zero, so a zero bound and a missing bound look the same
			// on the wire.
			int val = obj.minCS;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			int val = obj.maxCS;
			if (!int.Equals(val, default(int))) {
				ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
				ProtoWriter.WriteInt32(val, writer);
			}
		}
		{
			// Same sub-item pattern as field 8: the String header, then the start token, the
			// nested Write, and the end token.
			global::Corgi.NestedList<long> val = obj.dailyitemList;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, writer);
				var token = ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		{
			// The last field written is 26; each nested list gets its own length prefix.
			global::Corgi.NestedList<long> val = obj.dailyitemTicketList;
			if (val != null) {
				ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.String, writer);
				var token = ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
}

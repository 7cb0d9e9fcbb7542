/*
 * Converts guild mission and personal mission spec objects to and from the protobuf wire format,
 * as Read and Write overloads on the shared protobuf-net type model. Each Write emits only members
 * that differ from their default (zero, null or the enum default), in ascending field-number
 * order, and writes lists as one tagged entry per element. Each Read loops over field headers,
 * creates its target on the first field it meets, and merges into a passed-in object. Lists are
 * accepted both packed and unpacked, so Read decodes what Write emits. Mission-type enums are
 * mapped number by number in both directions, and any unlisted number throws.
 */
using ProtoBuf.Serializers;
using System;
using System.Collections.Generic;


public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Reads a SpecGuildMissionInfo from the stream, or merges into obj when one is passed in.
	/// Field 2 holds the step ids, field 3 the mission kind and field 4 the filter. Any other field
	/// number is skipped. With an empty message it still returns a new instance with its
	/// constructor defaults.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildMissionInfo Read(global::Corgi.Spec.SpecGuildMissionInfo obj, global::ProtoBuf.ProtoReader source)
	{
		// Shared by every pass of the loop; only field 3 sets it, and it is copied onto obj right
		// after each mapping, so the last field-3 entry on the wire wins.
		global::Corgi.GuildMissionType missionType = default;
		int fieldNumber;
		// ReadFieldHeader gives the next field number, and a value of zero or less once the
		// message ends, which stops the loop; fields may come in any order and may repeat.
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				// The target is made lazily on the first field, so a caller's obj is filled in
				// rather than replaced; NoteObject registers the new instance with the reader
				// before any of its members are read.
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::System.Collections.Generic.List<long> steps;
				// list keeps whatever list obj held before this field was read, so the step below
				// can tell whether a new list had to be made.
				global::System.Collections.Generic.List<long> list = steps = obj.steps;
				if (steps == null)
				{
					steps = new global::System.Collections.Generic.List<long>();
				}
				// Two encodings are accepted: unpacked values, each behind its own varint header,
				// or one length-delimited block (String wire type) of packed varints.
				if (source.WireType != global::ProtoBuf.WireType.String)
				{
					// Only the current field number is kept; TryReadFieldHeader consumes the next
					// header only when it carries this same number. Example: headers 2, 2, 3 read
					// two step ids here and leave field 3 for the outer loop.
					int field = source.FieldNumber;
					do
					{
						steps.Add(source.ReadInt64());
					}
					while (source.TryReadFieldHeader(field));
				}
				else
				{
					// StartSubItem bounds reading to the packed block's length, HasSubValue
					// reports whether bytes remain in it, and EndSubItem must follow so the reader
					// returns to the enclosing message.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						steps.Add(source.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// Assign back only when a new list was made; an existing list was appended to in
				// place. Example: obj.steps null and values 5, 9 gives a new list [5, 9] that is
				// assigned; obj.steps [1] becomes [1, 5, 9] with no assignment.
				list = (list == steps) ? null : steps;
				if (list != null)
				{
					obj.steps = list;
				}
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// The wire number is mapped member by member rather than cast, so only 0 to 5 are
				// stored and any other number makes ThrowEnumException raise an error.
				int value = source.ReadInt32();
				switch (value)
				{
				case 0:
					missionType = global::Corgi.GuildMissionType.Unkown;
					break;
				case 1:
					missionType = global::Corgi.GuildMissionType.GuildGoldStack;
					break;
				case 2:
					missionType = global::Corgi.GuildMissionType.GuerillaClear;
					break;
				case 3:
					missionType = global::Corgi.GuildMissionType.ExploreFinish;
					break;
				case 4:
					missionType = global::Corgi.GuildMissionType.AreaClear;
					break;
				case 5:
					missionType = global::Corgi.GuildMissionType.AttendanceCount;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.GuildMissionType), value);
					break;
				}
				obj.missionType = missionType;
				break;
			}
			case 4:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string text = source.ReadString();
				// A null result leaves any filter already on obj as it was; an empty string does
				// replace it.
				if (text != null)
				{
					obj.filterValue = text;
				}
				break;
			}
			// Field 1 and any number above 4 fall here and are skipped with SkipField; an object
			// is still made first, so the result is never null.
			default:
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
				break;
			}
		}
		// Reached only when the message held no fields at all.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecGuildMissionInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Encodes a step in the layout its Read overload decodes: 2 mission type, 3 filter, 4
	/// condition value, 5 condition list, 6 ranking point, 7 guild exp, 8 guild gold. Omitted
	/// members keep the reader's constructor or existing value.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildMissionStepInfo obj, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact type is accepted; a subclass instance makes ThrowUnexpectedSubtype raise
		// an error before any bytes are written.
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecGuildMissionStepInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildMissionStepInfo), obj.GetType());
		}
		global::Corgi.GuildMissionType missionType = obj.missionType;
		// Comparing against 0 leaves out the enum's default value; header and value are both
		// written only inside this branch.
		if (missionType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			// Each member is written as its explicit wire number, the inverse of the table in
			// Read; a value outside the named members goes to ThrowEnumException.
			switch (missionType)
			{
			case global::Corgi.GuildMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case global::Corgi.GuildMissionType.GuildGoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case global::Corgi.GuildMissionType.GuerillaClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case global::Corgi.GuildMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case global::Corgi.GuildMissionType.AreaClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case global::Corgi.GuildMissionType.AttendanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, missionType);
				break;
			}
		}
		string filterValue = obj.filterValue;
		// Null is left out, but an empty string is still written with a zero-length body.
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, dest);
		}
		int conditionValue = obj.conditionValue;
		// Zero is not written, so a Read merging into an object that already has a non-zero value
		// keeps that value for this field.
		if (conditionValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(conditionValue, dest);
		}
		global::System.Collections.Generic.List<int> conditionArray = obj.conditionArray;
		// Written unpacked, one field-5 header per element. Example: [3, 7] gives header 5, 3,
		// header 5, 7; an empty list writes nothing, exactly as null does.
		if (conditionArray != null)
		{
			global::System.Collections.Generic.List<int> list = conditionArray;
			foreach (int current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
			}
		}
		// The three reward fields follow the same rule: an Int32 varint only when the value is
		// non-zero.
		int rewardRankingPoint = obj.rewardRankingPoint;
		if (rewardRankingPoint != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardRankingPoint, dest);
		}
		int rewardGuildExp = obj.rewardGuildExp;
		if (rewardGuildExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildExp, dest);
		}
		int rewardGuildGold = obj.rewardGuildGold;
		if (rewardGuildGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildGold, dest);
		}
	}

	/// <summary>
	/// Reads a SpecGuildMissionStepInfo, mirroring its Write overload. Fields 2 to 8 are known, and
	/// others are skipped. When obj is passed in, scalars are overwritten and the condition
	/// list is appended to.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildMissionStepInfo Read(global::Corgi.Spec.SpecGuildMissionStepInfo obj, global::ProtoBuf.ProtoReader source)
	{
		// Only field 2 sets this; it starts at the enum default and is copied to obj after each
		// mapping.
		global::Corgi.GuildMissionType missionType = default;
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Same table as the other readers of this enum: 0 to 5 map to named members,
				// anything else throws.
				int value = source.ReadInt32();
				switch (value)
				{
				case 0:
					missionType = global::Corgi.GuildMissionType.Unkown;
					break;
				case 1:
					missionType = global::Corgi.GuildMissionType.GuildGoldStack;
					break;
				case 2:
					missionType = global::Corgi.GuildMissionType.GuerillaClear;
					break;
				case 3:
					missionType = global::Corgi.GuildMissionType.ExploreFinish;
					break;
				case 4:
					missionType = global::Corgi.GuildMissionType.AreaClear;
					break;
				case 5:
					missionType = global::Corgi.GuildMissionType.AttendanceCount;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.GuildMissionType), value);
					break;
				}
				obj.missionType = missionType;
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					obj.filterValue = text;
				}
				break;
			}
			case 4:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Stored as read, with no range check; negative values round-trip, since Write
				// emits any non-zero value.
				int value = source.ReadInt32();
				obj.conditionValue = value;
				break;
			}
			case 5:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::System.Collections.Generic.List<int> conditionArray;
				// list remembers the list obj held before this field, so the comparison below can
				// tell a new list from an existing one.
				global::System.Collections.Generic.List<int> list = conditionArray = obj.conditionArray;
				if (conditionArray == null)
				{
					conditionArray = new global::System.Collections.Generic.List<int>();
				}
				// Write emits this field unpacked, which lands in the first branch; the packed
				// branch serves input that packs repeated ints into one block.
				if (source.WireType != global::ProtoBuf.WireType.String)
				{
					int field = source.FieldNumber;
					do
					{
						conditionArray.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						conditionArray.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// Assigned back only for a newly made list. Example: obj null and wire entries
				// 5:4, 5:8 give a new object whose conditionArray is [4, 8].
				list = (list == conditionArray) ? null : conditionArray;
				if (list != null)
				{
					obj.conditionArray = list;
				}
				break;
			}
			case 6:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Fields 6 to 8 overwrite plain ints; each later entry for the same number
				// replaces the earlier one.
				int value = source.ReadInt32();
				obj.rewardRankingPoint = value;
				break;
			}
			case 7:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardGuildExp = value;
				break;
			}
			case 8:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardGuildGold = value;
				break;
			}
			// Numbers below 2 or above 8 are skipped, so input with extra fields still reads.
			default:
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
				break;
			}
		}
		// A message with no fields still yields a default instance, not null.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecGuildMissionStepInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Encodes a personal mission as 2 step ids, 3 mission type, 4 filter, the same numbering the
	/// SpecGuildMissionInfo reader uses, but with the personal enum in field 3.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildPersonalMissionInfo obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecGuildPersonalMissionInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildPersonalMissionInfo), obj.GetType());
		}
		global::System.Collections.Generic.List<long> steps = obj.steps;
		if (steps != null)
		{
			global::System.Collections.Generic.List<long> list = steps;
			// Each id becomes its own field-2 Int64 varint; Read gathers the consecutive entries
			// back into one list. Example: [10, 20] writes two field-2 entries.
			foreach (long current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt64(current, dest);
			}
		}
		global::Corgi.GuildPersonalMissionType missionType = obj.missionType;
		// The enum default is left out; the named members map to 0 to 6, one more than the guild
		// mission enum.
		if (missionType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			switch (missionType)
			{
			case global::Corgi.GuildPersonalMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.GoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.AbyssStageClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.EquipEnhanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.ScrollCombineCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, missionType);
				break;
			}
		}
		string filterValue = obj.filterValue;
		// A null filter is left out; a reader then keeps its own filter value.
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, dest);
		}
	}

	/// <summary>
	/// Reads a SpecGuildPersonalMissionInfo or merges into obj, with the same structure as the
	/// SpecGuildMissionInfo reader apart from the enum decoded from field 3.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildPersonalMissionInfo Read(global::Corgi.Spec.SpecGuildPersonalMissionInfo obj, global::ProtoBuf.ProtoReader source)
	{
		global::Corgi.GuildPersonalMissionType missionType = default;
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::System.Collections.Generic.List<long> steps;
				// Step ids add onto any list obj already holds; nothing clears it first, so
				// merging the same bytes [1, 2] twice leaves [1, 2, 1, 2].
				global::System.Collections.Generic.List<long> list = steps = obj.steps;
				if (steps == null)
				{
					steps = new global::System.Collections.Generic.List<long>();
				}
				// The unpacked form is the one Write emits; a length-delimited block is read as
				// packed Int64 varints.
				if (source.WireType != global::ProtoBuf.WireType.String)
				{
					int field = source.FieldNumber;
					do
					{
						steps.Add(source.ReadInt64());
					}
					while (source.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						steps.Add(source.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// Only a list made here is assigned to obj; an existing one was filled in place.
				list = (list == steps) ? null : steps;
				if (list != null)
				{
					obj.steps = list;
				}
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Wire numbers 0 to 6 map to named members; 7 or above, or a negative number,
				// throws.
				int value = source.ReadInt32();
				switch (value)
				{
				case 0:
					missionType = global::Corgi.GuildPersonalMissionType.Unkown;
					break;
				case 1:
					missionType = global::Corgi.GuildPersonalMissionType.GoldStack;
					break;
				case 2:
					missionType = global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear;
					break;
				case 3:
					missionType = global::Corgi.GuildPersonalMissionType.ExploreFinish;
					break;
				case 4:
					missionType = global::Corgi.GuildPersonalMissionType.AbyssStageClear;
					break;
				case 5:
					missionType = global::Corgi.GuildPersonalMissionType.EquipEnhanceCount;
					break;
				case 6:
					missionType = global::Corgi.GuildPersonalMissionType.ScrollCombineCount;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.GuildPersonalMissionType), value);
					break;
				}
				obj.missionType = missionType;
				break;
			}
			case 4:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// A null read keeps the existing filter; any string, empty included, replaces it.
				string text = source.ReadString();
				if (text != null)
				{
					obj.filterValue = text;
				}
				break;
			}
			default:
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Field 1 and numbers above 4 are skipped after the object is made.
				source.SkipField();
				break;
			}
		}
		// An empty message still returns a default instance.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}

	/// <summary>
	/// Encodes a personal step in the guild step layout for fields 2 to 5, 7 and 8, with field 6
	/// carrying the contribute point and field 9 added for gold. Only the exact type is accepted.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo obj, global::ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo), obj.GetType());
		}
		global::Corgi.GuildPersonalMissionType missionType = obj.missionType;
		// The enum default is left out; named members map to 0 to 6, and anything else goes to
		// ThrowEnumException.
		if (missionType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			switch (missionType)
			{
			case global::Corgi.GuildPersonalMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.GoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.AbyssStageClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.EquipEnhanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			case global::Corgi.GuildPersonalMissionType.ScrollCombineCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, missionType);
				break;
			}
		}
		string filterValue = obj.filterValue;
		// A null filter is left out; an empty one is written.
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, dest);
		}
		int conditionValue = obj.conditionValue;
		if (conditionValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(conditionValue, dest);
		}
		global::System.Collections.Generic.List<int> conditionArray = obj.conditionArray;
		if (conditionArray != null)
		{
			global::System.Collections.Generic.List<int> list = conditionArray;
			// One field-5 entry per element, unpacked; an empty or null list writes nothing.
			foreach (int current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
			}
		}
		// Each reward is written only when non-zero, so zero and "absent" read back the same.
		int rewardContributePoint = obj.rewardContributePoint;
		if (rewardContributePoint != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardContributePoint, dest);
		}
		int rewardGuildExp = obj.rewardGuildExp;
		if (rewardGuildExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildExp, dest);
		}
		int rewardGuildGold = obj.rewardGuildGold;
		if (rewardGuildGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildGold, dest);
		}
		// Field 9 comes last, keeping the output in ascending order, though Read takes fields in
		// any order.
		int rewardGold = obj.rewardGold;
		if (rewardGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGold, dest);
		}
	}

	/// <summary>
	/// Reads a SpecGuildPersonalMissionStepInfo or merges into obj, decoding fields 2 to 9 as Write
	/// lays them out; fields absent from the input keep the object's current or constructor values,
	/// and condition entries add onto an existing list.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildPersonalMissionStepInfo Read(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo obj, global::ProtoBuf.ProtoReader source)
	{
		// Only field 2 sets this; the last field-2 entry decides the stored type.
		global::Corgi.GuildPersonalMissionType missionType = default;
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Same table as the personal mission reader: 0 to 6 map to named members, anything
				// else throws.
				int value = source.ReadInt32();
				switch (value)
				{
				case 0:
					missionType = global::Corgi.GuildPersonalMissionType.Unkown;
					break;
				case 1:
					missionType = global::Corgi.GuildPersonalMissionType.GoldStack;
					break;
				case 2:
					missionType = global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear;
					break;
				case 3:
					missionType = global::Corgi.GuildPersonalMissionType.ExploreFinish;
					break;
				case 4:
					missionType = global::Corgi.GuildPersonalMissionType.AbyssStageClear;
					break;
				case 5:
					missionType = global::Corgi.GuildPersonalMissionType.EquipEnhanceCount;
					break;
				case 6:
					missionType = global::Corgi.GuildPersonalMissionType.ScrollCombineCount;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.GuildPersonalMissionType), value);
					break;
				}
				obj.missionType = missionType;
				break;
			}
			case 3:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				string text = source.ReadString();
				if (text != null)
				{
					obj.filterValue = text;
				}
				break;
			}
			case 4:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Stored without a range check; a later field-4 entry overwrites an earlier one.
				int value = source.ReadInt32();
				obj.conditionValue = value;
				break;
			}
			case 5:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				global::System.Collections.Generic.List<int> conditionArray;
				// list keeps obj's previous list so that only a newly made one is assigned back
				// below.
				global::System.Collections.Generic.List<int> list = conditionArray = obj.conditionArray;
				if (conditionArray == null)
				{
					conditionArray = new global::System.Collections.Generic.List<int>();
				}
				// The unpacked form is what Write emits; a length-delimited block is read as
				// packed Int32 varints.
				if (source.WireType != global::ProtoBuf.WireType.String)
				{
					int field = source.FieldNumber;
					do
					{
						conditionArray.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
					{
						conditionArray.Add(source.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				// Example: obj.conditionArray [2] with wire entries 5:6 becomes [2, 6] in place,
				// with no reassignment.
				list = (list == conditionArray) ? null : conditionArray;
				if (list != null)
				{
					obj.conditionArray = list;
				}
				break;
			}
			case 6:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardContributePoint = value;
				break;
			}
			case 7:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardGuildExp = value;
				break;
			}
			case 8:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardGuildGold = value;
				break;
			}
			// Field 9 exists only in this personal step layout; the guild step reader would skip
			// it.
			case 9:
			{
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int value = source.ReadInt32();
				obj.rewardGold = value;
				break;
			}
			// Numbers below 2 or above 9 are skipped, so input with extra fields still reads.
			default:
				if (obj == null)
				{
					obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
				break;
			}
		}
		// A message with no fields still returns a default instance rather than null.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
}

using ProtoBuf.Serializers;
using System;
using System.Collections.Generic;


public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Reads a SpecGuildMissionInfo from the stream, or merges into object_ when one is passed in.
	/// Field 2 holds the step ids, field 3 the mission kind and field 4 the filter. Any other field
	/// number is skipped. With an empty message it still returns a new instance with its
	/// constructor defaults.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildMissionInfo Read(global::Corgi.Spec.SpecGuildMissionInfo object_, global::ProtoBuf.ProtoReader protoReader_)
	{
		// Holds the most recently decoded mission kind. It is copied to the object only when field
		// 3 is present, so a message without field 3 leaves the existing missionType unchanged.
		global::Corgi.GuildMissionType missionType_ = default;
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of this message or sub-message, which ends the
		// loop.
		while ((fieldNumber = protoReader_.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				// The object is created lazily on the first field. NoteObject registers it with
				// the reader right away so reference tracking can see it before its fields are
				// filled. The same pattern repeats in every case below.
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				global::System.Collections.Generic.List<long> steps;
				// The list keeps a reference to the list the object held before this field was
				// read. It is used below to tell whether a new list was made here.
				global::System.Collections.Generic.List<long> list = steps = object_.steps;
				if (steps == null)
				{
					steps = new global::System.Collections.Generic.List<long>();
				}
				// Repeated values can arrive in two forms, and both are accepted. A non-String
				// wire type means unpacked form: one header per value. A String wire type means
				// packed form: one length-prefixed block of varints.
				if (protoReader_.WireType != global::ProtoBuf.WireType.String)
				{
					int field = protoReader_.FieldNumber;
					// TryReadFieldHeader consumes the next header only if it carries the same
					// field number. This lets a run of unpacked entries be read in one pass, for
					// example three consecutive field-2 headers holding 5, 7 and 9.
					do
					{
						steps.Add(protoReader_.ReadInt64());
					}
					while (protoReader_.TryReadFieldHeader(field));
				}
				else
				{
					// The packed block must be closed with EndSubItem using this token, or the
					// reader's position is left inside the block.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(protoReader_);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, protoReader_))
					{
						steps.Add(protoReader_.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, protoReader_);
				}
				// New values are appended to the existing list in place. The list is assigned back
				// only when it was created here because steps was null. So merging into an object
				// that already has steps [1] and reading [5, 7] gives [1, 5, 7], not [5, 7].
				list = (list == steps) ? null : steps;
				if (list != null)
				{
					object_.steps = list;
				}
				break;
			}
			case 3:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				// The wire value is the position of the kind, 0 to 5, and is mapped explicitly
				// rather than cast. Any other number throws instead of storing an undefined enum
				// value. The Write methods must use the same numbering.
				switch (value)
				{
				case 0:
					missionType_ = global::Corgi.GuildMissionType.Unkown;
					break;
				case 1:
					missionType_ = global::Corgi.GuildMissionType.GuildGoldStack;
					break;
				case 2:
					missionType_ = global::Corgi.GuildMissionType.GuerillaClear;
					break;
				case 3:
					missionType_ = global::Corgi.GuildMissionType.ExploreFinish;
					break;
				case 4:
					missionType_ = global::Corgi.GuildMissionType.AreaClear;
					break;
				case 5:
					missionType_ = global::Corgi.GuildMissionType.AttendanceCount;
					break;
				default:
					protoReader_.ThrowEnumException(typeof(global::Corgi.GuildMissionType), value);
					break;
				}
				object_.missionType = missionType_;
				break;
			}
			case 4:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				// A null string is not stored, so it cannot overwrite an existing filterValue.
				string text = protoReader_.ReadString();
				if (text != null)
				{
					object_.filterValue = text;
				}
				break;
			}
			default:
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				// Unknown field numbers are skipped, so data with extra fields still loads. The
				// skipped values are lost when the object is written again.
				protoReader_.SkipField();
				break;
			}
		}
		// A message with no fields never enters the switch. This still yields a new, registered
		// object rather than null.
		if (object_ == null)
		{
			object_ = new global::Corgi.Spec.SpecGuildMissionInfo();
			global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
		}
		return object_;
	}

	/// <summary>
	/// Writes a SpecGuildMissionStepInfo. Field numbers are 2 for kind, 3 for filter, 4 for
	/// condition value, 5 for the condition array, and 6 to 8 for rewards. They must match the Read
	/// overload for this type.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildMissionStepInfo object_, global::ProtoBuf.ProtoWriter protoWriter_)
	{
		// Only the exact type is accepted. A subclass throws, because its extra members would be
		// silently dropped.
		if (object_.GetType() != typeof(global::Corgi.Spec.SpecGuildMissionStepInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildMissionStepInfo), object_.GetType());
		}
		global::Corgi.GuildMissionType missionType_ = object_.missionType;
		// A kind whose underlying value is 0 is not written at all. On reading, that field is then
		// absent and the object keeps its constructor value.
		if (missionType_ != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, protoWriter_);
			// Each known kind is written as its position, 0 to 5, the same table the reader
			// decodes. A value outside the enum's named members throws.
			switch (missionType_)
			{
			case global::Corgi.GuildMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, protoWriter_);
				break;
			case global::Corgi.GuildMissionType.GuildGoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, protoWriter_);
				break;
			case global::Corgi.GuildMissionType.GuerillaClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, protoWriter_);
				break;
			case global::Corgi.GuildMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, protoWriter_);
				break;
			case global::Corgi.GuildMissionType.AreaClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, protoWriter_);
				break;
			case global::Corgi.GuildMissionType.AttendanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, protoWriter_);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter_, missionType_);
				break;
			}
		}
		string filterValue = object_.filterValue;
		// A null filter is omitted, while an empty string is still written.
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, protoWriter_);
		}
		int conditionValue = object_.conditionValue;
		// Zero values are omitted, as for the rewards below. A reader then sees no field and keeps
		// the object's default.
		if (conditionValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(conditionValue, protoWriter_);
		}
		global::System.Collections.Generic.List<int> conditionArray = object_.conditionArray;
		// Each element is written with its own header, in unpacked form. The reader accepts both
		// this and the packed form. A null or empty list writes nothing, and reads back as null
		// only when the object's default is null.
		if (conditionArray != null)
		{
			global::System.Collections.Generic.List<int> list = conditionArray;
			// A negative int here is encoded as a 10-byte varint, as protobuf does for any
			// negative int32.
			foreach (int current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, protoWriter_);
				global::ProtoBuf.ProtoWriter.WriteInt32(current, protoWriter_);
			}
		}
		int rewardRankingPoint = object_.rewardRankingPoint;
		if (rewardRankingPoint != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardRankingPoint, protoWriter_);
		}
		int rewardGuildExp = object_.rewardGuildExp;
		if (rewardGuildExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildExp, protoWriter_);
		}
		int rewardGuildGold = object_.rewardGuildGold;
		if (rewardGuildGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildGold, protoWriter_);
		}
	}

	/// <summary>
	/// Reads a SpecGuildMissionStepInfo, mirroring its Write overload. Fields 2 to 8 are known, and
	/// others are skipped. When object_ is passed in, scalars are overwritten and the condition
	/// list is appended to.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildMissionStepInfo Read(global::Corgi.Spec.SpecGuildMissionStepInfo object_, global::ProtoBuf.ProtoReader protoReader_)
	{
		global::Corgi.GuildMissionType missionType_ = default;
		int fieldNumber;
		while ((fieldNumber = protoReader_.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				// Uses the same 0 to 5 table as the writer. An unknown number throws.
				switch (value)
				{
				case 0:
					missionType_ = global::Corgi.GuildMissionType.Unkown;
					break;
				case 1:
					missionType_ = global::Corgi.GuildMissionType.GuildGoldStack;
					break;
				case 2:
					missionType_ = global::Corgi.GuildMissionType.GuerillaClear;
					break;
				case 3:
					missionType_ = global::Corgi.GuildMissionType.ExploreFinish;
					break;
				case 4:
					missionType_ = global::Corgi.GuildMissionType.AreaClear;
					break;
				case 5:
					missionType_ = global::Corgi.GuildMissionType.AttendanceCount;
					break;
				default:
					protoReader_.ThrowEnumException(typeof(global::Corgi.GuildMissionType), value);
					break;
				}
				object_.missionType = missionType_;
				break;
			}
			case 3:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				string text = protoReader_.ReadString();
				if (text != null)
				{
					object_.filterValue = text;
				}
				break;
			}
			case 4:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.conditionValue = value;
				break;
			}
			case 5:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				global::System.Collections.Generic.List<int> conditionArray;
				// The list is kept for the same in-place append check used for steps.
				global::System.Collections.Generic.List<int> list = conditionArray = object_.conditionArray;
				if (conditionArray == null)
				{
					conditionArray = new global::System.Collections.Generic.List<int>();
				}
				if (protoReader_.WireType != global::ProtoBuf.WireType.String)
				{
					int field = protoReader_.FieldNumber;
					do
					{
						conditionArray.Add(protoReader_.ReadInt32());
					}
					while (protoReader_.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(protoReader_);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, protoReader_))
					{
						conditionArray.Add(protoReader_.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, protoReader_);
				}
				// The list is assigned back only when it was newly created, so any existing
				// conditionArray keeps its earlier entries.
				list = (list == conditionArray) ? null : conditionArray;
				if (list != null)
				{
					object_.conditionArray = list;
				}
				break;
			}
			case 6:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardRankingPoint = value;
				break;
			}
			case 7:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardGuildExp = value;
				break;
			}
			case 8:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardGuildGold = value;
				break;
			}
			default:
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				protoReader_.SkipField();
				break;
			}
		}
		if (object_ == null)
		{
			object_ = new global::Corgi.Spec.SpecGuildMissionStepInfo();
			global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
		}
		return object_;
	}

	/// <summary>
	/// Writes a SpecGuildPersonalMissionInfo with steps in field 2, kind in field 3 and filter in
	/// field 4. The personal kinds use their own 0 to 6 numbering.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildPersonalMissionInfo object_, global::ProtoBuf.ProtoWriter protoWriter_)
	{
		if (object_.GetType() != typeof(global::Corgi.Spec.SpecGuildPersonalMissionInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildPersonalMissionInfo), object_.GetType());
		}
		global::System.Collections.Generic.List<long> steps = object_.steps;
		if (steps != null)
		{
			global::System.Collections.Generic.List<long> list = steps;
			// Each step id is written unpacked with its own field-2 header. For example, [5, 7]
			// becomes two entries.
			foreach (long current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, protoWriter_);
				global::ProtoBuf.ProtoWriter.WriteInt64(current, protoWriter_);
			}
		}
		global::Corgi.GuildPersonalMissionType missionType_ = object_.missionType;
		// A kind with underlying value 0 is not written, as in the other writers.
		if (missionType_ != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, protoWriter_);
			// Values 0 to 6 follow the enum's listed order, including MONSTER_HUNT_COUNT at 5.
			// This order must match the readers below.
			switch (missionType_)
			{
			case global::Corgi.GuildPersonalMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.GoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.AbyssStageClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.EquipEnhanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.ScrollCombineCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, protoWriter_);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter_, missionType_);
				break;
			}
		}
		string filterValue = object_.filterValue;
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, protoWriter_);
		}
	}

	/// <summary>
	/// Reads a SpecGuildPersonalMissionInfo. Steps are appended, the kind must be 0 to 6, a null
	/// filter is ignored and unknown fields are skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildPersonalMissionInfo Read(global::Corgi.Spec.SpecGuildPersonalMissionInfo object_, global::ProtoBuf.ProtoReader protoReader_)
	{
		global::Corgi.GuildPersonalMissionType missionType_ = default;
		int fieldNumber;
		while ((fieldNumber = protoReader_.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				global::System.Collections.Generic.List<long> steps;
				global::System.Collections.Generic.List<long> list = steps = object_.steps;
				if (steps == null)
				{
					steps = new global::System.Collections.Generic.List<long>();
				}
				if (protoReader_.WireType != global::ProtoBuf.WireType.String)
				{
					int field = protoReader_.FieldNumber;
					do
					{
						steps.Add(protoReader_.ReadInt64());
					}
					while (protoReader_.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(protoReader_);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, protoReader_))
					{
						steps.Add(protoReader_.ReadInt64());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, protoReader_);
				}
				// The list is assigned back only when it was created here, so existing steps gain
				// new entries rather than being replaced.
				list = (list == steps) ? null : steps;
				if (list != null)
				{
					object_.steps = list;
				}
				break;
			}
			case 3:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				// Any value outside 0 to 6 throws instead of being stored.
				switch (value)
				{
				case 0:
					missionType_ = global::Corgi.GuildPersonalMissionType.Unkown;
					break;
				case 1:
					missionType_ = global::Corgi.GuildPersonalMissionType.GoldStack;
					break;
				case 2:
					missionType_ = global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear;
					break;
				case 3:
					missionType_ = global::Corgi.GuildPersonalMissionType.ExploreFinish;
					break;
				case 4:
					missionType_ = global::Corgi.GuildPersonalMissionType.AbyssStageClear;
					break;
				case 5:
					missionType_ = global::Corgi.GuildPersonalMissionType.EquipEnhanceCount;
					break;
				case 6:
					missionType_ = global::Corgi.GuildPersonalMissionType.ScrollCombineCount;
					break;
				default:
					protoReader_.ThrowEnumException(typeof(global::Corgi.GuildPersonalMissionType), value);
					break;
				}
				object_.missionType = missionType_;
				break;
			}
			case 4:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				string text = protoReader_.ReadString();
				if (text != null)
				{
					object_.filterValue = text;
				}
				break;
			}
			default:
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				protoReader_.SkipField();
				break;
			}
		}
		if (object_ == null)
		{
			object_ = new global::Corgi.Spec.SpecGuildPersonalMissionInfo();
			global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
		}
		return object_;
	}

	/// <summary>
	/// Writes a SpecGuildPersonalMissionStepInfo. Fields 2 to 8 match the guild step layout, except
	/// that 6 holds rewardContributePoint, and field 9 adds rewardGold.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo object_, global::ProtoBuf.ProtoWriter protoWriter_)
	{
		if (object_.GetType() != typeof(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo), object_.GetType());
		}
		global::Corgi.GuildPersonalMissionType missionType_ = object_.missionType;
		if (missionType_ != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, protoWriter_);
			switch (missionType_)
			{
			case global::Corgi.GuildPersonalMissionType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.GoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.ExploreFinish:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.AbyssStageClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.EquipEnhanceCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, protoWriter_);
				break;
			case global::Corgi.GuildPersonalMissionType.ScrollCombineCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, protoWriter_);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(protoWriter_, missionType_);
				break;
			}
		}
		string filterValue = object_.filterValue;
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, protoWriter_);
		}
		int conditionValue = object_.conditionValue;
		if (conditionValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(conditionValue, protoWriter_);
		}
		global::System.Collections.Generic.List<int> conditionArray = object_.conditionArray;
		if (conditionArray != null)
		{
			global::System.Collections.Generic.List<int> list = conditionArray;
			foreach (int current in list)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, protoWriter_);
				global::ProtoBuf.ProtoWriter.WriteInt32(current, protoWriter_);
			}
		}
		int rewardContributePoint = object_.rewardContributePoint;
		if (rewardContributePoint != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardContributePoint, protoWriter_);
		}
		int rewardGuildExp = object_.rewardGuildExp;
		if (rewardGuildExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildExp, protoWriter_);
		}
		int rewardGuildGold = object_.rewardGuildGold;
		if (rewardGuildGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGuildGold, protoWriter_);
		}
		// Field 9 exists only on personal steps. The guild step reader would skip it.
		int rewardGold = object_.rewardGold;
		if (rewardGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, protoWriter_);
			global::ProtoBuf.ProtoWriter.WriteInt32(rewardGold, protoWriter_);
		}
	}

	/// <summary>
	/// Reads a SpecGuildPersonalMissionStepInfo, mirroring its Write overload. Fields 2 to 9 are
	/// known and others are skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildPersonalMissionStepInfo Read(global::Corgi.Spec.SpecGuildPersonalMissionStepInfo object_, global::ProtoBuf.ProtoReader protoReader_)
	{
		global::Corgi.GuildPersonalMissionType missionType_ = default;
		int fieldNumber;
		while ((fieldNumber = protoReader_.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
			case 2:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				switch (value)
				{
				case 0:
					missionType_ = global::Corgi.GuildPersonalMissionType.Unkown;
					break;
				case 1:
					missionType_ = global::Corgi.GuildPersonalMissionType.GoldStack;
					break;
				case 2:
					missionType_ = global::Corgi.GuildPersonalMissionType.AccumulationPeriodicDungeonClear;
					break;
				case 3:
					missionType_ = global::Corgi.GuildPersonalMissionType.ExploreFinish;
					break;
				case 4:
					missionType_ = global::Corgi.GuildPersonalMissionType.AbyssStageClear;
					break;
				case 5:
					missionType_ = global::Corgi.GuildPersonalMissionType.EquipEnhanceCount;
					break;
				case 6:
					missionType_ = global::Corgi.GuildPersonalMissionType.ScrollCombineCount;
					break;
				default:
					protoReader_.ThrowEnumException(typeof(global::Corgi.GuildPersonalMissionType), value);
					break;
				}
				object_.missionType = missionType_;
				break;
			}
			case 3:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				string text = protoReader_.ReadString();
				if (text != null)
				{
					object_.filterValue = text;
				}
				break;
			}
			case 4:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.conditionValue = value;
				break;
			}
			case 5:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				global::System.Collections.Generic.List<int> conditionArray;
				global::System.Collections.Generic.List<int> list = conditionArray = object_.conditionArray;
				if (conditionArray == null)
				{
					conditionArray = new global::System.Collections.Generic.List<int>();
				}
				if (protoReader_.WireType != global::ProtoBuf.WireType.String)
				{
					int field = protoReader_.FieldNumber;
					do
					{
						conditionArray.Add(protoReader_.ReadInt32());
					}
					while (protoReader_.TryReadFieldHeader(field));
				}
				else
				{
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(protoReader_);
					while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, protoReader_))
					{
						conditionArray.Add(protoReader_.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, protoReader_);
				}
				// The list is assigned back only when it was newly created, so entries are
				// appended to any existing conditionArray.
				list = (list == conditionArray) ? null : conditionArray;
				if (list != null)
				{
					object_.conditionArray = list;
				}
				break;
			}
			case 6:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardContributePoint = value;
				break;
			}
			case 7:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardGuildExp = value;
				break;
			}
			case 8:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardGuildGold = value;
				break;
			}
			case 9:
			{
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				int value = protoReader_.ReadInt32();
				object_.rewardGold = value;
				break;
			}
			default:
				if (object_ == null)
				{
					object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
					global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
				}
				protoReader_.SkipField();
				break;
			}
		}
		if (object_ == null)
		{
			object_ = new global::Corgi.Spec.SpecGuildPersonalMissionStepInfo();
			global::ProtoBuf.ProtoReader.NoteObject(object_, protoReader_);
		}
		return object_;
	}
}

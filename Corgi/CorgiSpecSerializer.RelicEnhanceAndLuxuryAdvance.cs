/*
 * Reads and writes four game spec types as protobuf messages through protobuf-net's ProtoWriter
 * and ProtoReader, with a fixed field number for each member. Every writer first rejects derived
 * instances, then emits members in ascending field order and leaves out default values (zero,
 * false, null or the Unkown enum member). Every reader loops over field headers until the reader
 * reports the end of the message, creates the target object lazily, assigns members by field
 * number and skips numbers it does not know. A reader never returns null: empty input yields a
 * fresh default instance. Writer and reader for a type must agree on every field number and enum
 * mapping, or stored and sent data will decode into the wrong members.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Writes up to eleven int members as varints under field numbers 2 to 12; field 1 is never
	/// emitted. For example, level = 3 and common = 0 produce only a field-2 header followed by 3,
	/// and the reader then leaves common at its default.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecRelicEnhanceInfo obj, ProtoWriter writer)
	{
		// The body below writes only this class's own members, so a derived instance is rejected
		// through ThrowUnexpectedSubtype rather than being written as a partial message.
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecRelicEnhanceInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecRelicEnhanceInfo), obj.GetType());
		}
		int level = obj.level;
		// Zero is left out to keep the message short. A negative value is still written, and
		// standard int32 varint encoding spends ten bytes on it.
		if (level != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(level, writer);
		}
		int common = obj.common;
		if (common != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(common, writer);
		}
		int rare = obj.rare;
		if (rare != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(rare, writer);
		}
		int epic = obj.epic;
		if (epic != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(epic, writer);
		}
		int fabled = obj.fabled;
		if (fabled != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(fabled, writer);
		}
		int legendary = obj.legendary;
		if (legendary != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(legendary, writer);
		}
		int commonGold = obj.commonGold;
		if (commonGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(commonGold, writer);
		}
		int rareGold = obj.rareGold;
		if (rareGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(rareGold, writer);
		}
		int epicGold = obj.epicGold;
		if (epicGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(epicGold, writer);
		}
		int fabledGold = obj.fabledGold;
		if (fabledGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(fabledGold, writer);
		}
		int legendaryGold = obj.legendaryGold;
		if (legendaryGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(legendaryGold, writer);
		}
	}

	/// <summary>
	/// obj may be null or an existing instance. With an existing instance, fields absent from the
	/// input keep their current values, so the call merges into it rather than resetting it.
	/// </summary>
	private static global::Corgi.Spec.SpecRelicEnhanceInfo Read(global::Corgi.Spec.SpecRelicEnhanceInfo obj, ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the loop.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			// The object is created only once a field is actually present. NoteObject registers
			// the new instance with the reader before any member is assigned.
			if (obj == null)
			{
				obj = new global::Corgi.Spec.SpecRelicEnhanceInfo();
				global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
			switch (field)
			{
			// If a field number appears more than once in the input, each assignment overwrites
			// the last, so the final occurrence wins.
			case 2:
				obj.level = reader.ReadInt32();
				break;
			case 3:
				obj.common = reader.ReadInt32();
				break;
			case 4:
				obj.rare = reader.ReadInt32();
				break;
			case 5:
				obj.epic = reader.ReadInt32();
				break;
			case 6:
				obj.fabled = reader.ReadInt32();
				break;
			case 7:
				obj.legendary = reader.ReadInt32();
				break;
			case 8:
				obj.commonGold = reader.ReadInt32();
				break;
			case 9:
				obj.rareGold = reader.ReadInt32();
				break;
			case 10:
				obj.epicGold = reader.ReadInt32();
				break;
			case 11:
				obj.fabledGold = reader.ReadInt32();
				break;
			case 12:
				obj.legendaryGold = reader.ReadInt32();
				break;
			// Any number not listed, including 1, is consumed and dropped, so input carrying extra
			// fields still decodes.
			default:
				reader.SkipField();
				break;
			}
		}
		// Reached when the input has no fields and no instance was passed in. The caller gets a
		// default object, never null.
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecRelicEnhanceInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes six int members under field numbers 2 to 7, leaving out zeros in the same way as the
	/// relic writer.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecLuxuryAdvanceInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecLuxuryAdvanceInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecLuxuryAdvanceInfo), obj.GetType());
		}
		int luxuryGrade = obj.luxuryGrade;
		if (luxuryGrade != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryGrade, writer);
		}
		int luxuryType = obj.luxuryType;
		if (luxuryType != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryType, writer);
		}
		int luxuryAdvanceValue = obj.luxuryAdvanceValue;
		if (luxuryAdvanceValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryAdvanceValue, writer);
		}
		int luxuryAdvanceGold = obj.luxuryAdvanceGold;
		if (luxuryAdvanceGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryAdvanceGold, writer);
		}
		int luxuryFusionGold = obj.luxuryFusionGold;
		if (luxuryFusionGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryFusionGold, writer);
		}
		int luxuryClearBindGem = obj.luxuryClearBindGem;
		if (luxuryClearBindGem != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luxuryClearBindGem, writer);
		}
	}

	/// <summary>
	/// Mirrors the luxury writer: field numbers 2 to 7 map to the same six members, and unknown
	/// numbers are skipped.
	/// </summary>
	private static global::Corgi.Spec.SpecLuxuryAdvanceInfo Read(global::Corgi.Spec.SpecLuxuryAdvanceInfo obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new global::Corgi.Spec.SpecLuxuryAdvanceInfo();
				global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
			switch (field)
			{
			case 2:
				obj.luxuryGrade = reader.ReadInt32();
				break;
			case 3:
				obj.luxuryType = reader.ReadInt32();
				break;
			case 4:
				obj.luxuryAdvanceValue = reader.ReadInt32();
				break;
			case 5:
				obj.luxuryAdvanceGold = reader.ReadInt32();
				break;
			case 6:
				obj.luxuryFusionGold = reader.ReadInt32();
				break;
			case 7:
				obj.luxuryClearBindGem = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecLuxuryAdvanceInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a mix of wire shapes: two enums mapped to fixed ints, two strings, an unpacked
	/// repeated int list, a long and a bool. These use field numbers 2 to 9.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecGuildAchievementStepInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecGuildAchievementStepInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecGuildAchievementStepInfo), obj.GetType());
		}
		global::Corgi.GuildAchievementType achievementType = obj.achievementType;
		if (achievementType != global::Corgi.GuildAchievementType.Unkown)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			// The wire value comes from this explicit table, not from the enum's numeric value, so
			// reordering the enum does not change the output. For example, GuildLevel is always
			// written as 5. Any member not in the table throws through ThrowEnumException after
			// the header has already been written.
			switch (achievementType)
			{
			case global::Corgi.GuildAchievementType.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case global::Corgi.GuildAchievementType.RaidGroupClear:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case global::Corgi.GuildAchievementType.TotalRankingPoint:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case global::Corgi.GuildAchievementType.GuildGoldStack:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			case global::Corgi.GuildAchievementType.PurchaseCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
				break;
			case global::Corgi.GuildAchievementType.GuildLevel:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
				break;
			case global::Corgi.GuildAchievementType.GuildMissionCount:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, achievementType);
				break;
			}
		}
		string filterValue = obj.filterValue;
		// Only null is left out. An empty string is non-null, so it is written as a zero-length
		// field and read back as an empty string.
		if (filterValue != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(filterValue, writer);
		}
		int conditionValue = obj.conditionValue;
		if (conditionValue != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(conditionValue, writer);
		}
		List<int> conditionArray = obj.conditionArray;
		// Each element gets its own field-5 header (unpacked encoding). For example, [10, 20]
		// produces two field-5 entries. An empty list writes nothing, so after a round trip a
		// reader cannot tell it from null.
		if (conditionArray != null)
		{
			List<int> list = conditionArray;
			using (List<int>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
					global::ProtoBuf.ProtoWriter.WriteInt32(current, writer);
				}
			}
		}
		global::Corgi.GuildAchievementCategory category = obj.category;
		// Unkown is the default and is not written. The remaining members go through the same kind
		// of fixed table as achievementType.
		if (category != global::Corgi.GuildAchievementCategory.Unkown)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			switch (category)
			{
			case global::Corgi.GuildAchievementCategory.Unkown:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case global::Corgi.GuildAchievementCategory.Honor:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case global::Corgi.GuildAchievementCategory.Capital:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case global::Corgi.GuildAchievementCategory.Authority:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, category);
				break;
			}
		}
		long guildMarkCode = obj.guildMarkCode;
		// Written as a plain varint rather than zigzag-encoded, so negative codes take ten bytes.
		if (guildMarkCode != 0L)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt64(guildMarkCode, writer);
		}
		bool broadcastingAchievement = obj.broadcastingAchievement;
		// Only true is written. false is the default and is left out.
		if (broadcastingAchievement)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(broadcastingAchievement, writer);
		}
		string broadcastMessageCode = obj.broadcastMessageCode;
		if (broadcastMessageCode != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(broadcastMessageCode, writer);
		}
	}

	/// <summary>
	/// Decodes the guild achievement step, handling the enum tables, optional strings and a
	/// repeated int list that may arrive either packed or unpacked.
	/// </summary>
	private static global::Corgi.Spec.SpecGuildAchievementStepInfo Read(global::Corgi.Spec.SpecGuildAchievementStepInfo obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new global::Corgi.Spec.SpecGuildAchievementStepInfo();
				global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
			}
			switch (field)
			{
			case 2:
			{
				int value = reader.ReadInt32();
				// Inverse of the writer's table. An int outside 0 to 6 throws instead of being
				// skipped, so a value added only on the writing side makes the whole read fail.
				switch (value)
				{
				case 0:
					obj.achievementType = global::Corgi.GuildAchievementType.Unkown;
					break;
				case 1:
					obj.achievementType = global::Corgi.GuildAchievementType.RaidGroupClear;
					break;
				case 2:
					obj.achievementType = global::Corgi.GuildAchievementType.TotalRankingPoint;
					break;
				case 3:
					obj.achievementType = global::Corgi.GuildAchievementType.GuildGoldStack;
					break;
				case 4:
					obj.achievementType = global::Corgi.GuildAchievementType.PurchaseCount;
					break;
				case 5:
					obj.achievementType = global::Corgi.GuildAchievementType.GuildLevel;
					break;
				case 6:
					obj.achievementType = global::Corgi.GuildAchievementType.GuildMissionCount;
					break;
				default:
					reader.ThrowEnumException(typeof(global::Corgi.GuildAchievementType), value);
					break;
				}
				break;
			}
			case 3:
			{
				string text = reader.ReadString();
				// A null result leaves the existing filterValue untouched.
				if (text != null)
				{
					obj.filterValue = text;
				}
				break;
			}
			case 4:
				obj.conditionValue = reader.ReadInt32();
				break;
			case 5:
			{
				// value keeps the list that was already on the object. A new list is created only
				// when there was none, so incoming items are appended to an existing list rather
				// than replacing it. For example, an existing [5] plus incoming [6] gives [5, 6].
				List<int> list = obj.conditionArray;
				List<int> value = list;
				if (list == null)
				{
					list = new List<int>();
				}
				// Unpacked case: the first item has already had its header read.
				// TryReadFieldHeader then consumes directly following field-5 headers, so one pass
				// takes a whole run. For example, consecutive entries 1, 2 and 3 are all added
				// here. Field-5 entries separated by other fields come back to this case and
				// append to the same list.
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					// Packed case: the items sit inside one length-delimited block. StartSubItem
					// and EndSubItem bound that block, and HasSubValue reports whether another
					// varint remains in it.
					SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadInt32());
					}
					global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				// If the list was the object's own, it has already been filled in place and needs
				// no assignment. Only a newly created list is stored on obj.
				value = ((value == list) ? null : list);
				if (value != null)
				{
					obj.conditionArray = value;
				}
				break;
			}
			case 6:
			{
				// Same fixed-table decoding as field 2. Ints other than 0 to 3 throw.
				int value = reader.ReadInt32();
				switch (value)
				{
				case 0:
					obj.category = global::Corgi.GuildAchievementCategory.Unkown;
					break;
				case 1:
					obj.category = global::Corgi.GuildAchievementCategory.Honor;
					break;
				case 2:
					obj.category = global::Corgi.GuildAchievementCategory.Capital;
					break;
				case 3:
					obj.category = global::Corgi.GuildAchievementCategory.Authority;
					break;
				default:
					reader.ThrowEnumException(typeof(global::Corgi.GuildAchievementCategory), value);
					break;
				}
				break;
			}
			case 7:
				// Read as a plain varint, matching the writer's WriteInt64 under the Variant wire
				// type.
				obj.guildMarkCode = reader.ReadInt64();
				break;
			case 8:
				// Any nonzero varint decodes as true.
				obj.broadcastingAchievement = reader.ReadBoolean();
				break;
			case 9:
			{
				string text = reader.ReadString();
				if (text != null)
				{
					obj.broadcastMessageCode = text;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new global::Corgi.Spec.SpecGuildAchievementStepInfo();
			global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes twenty-two int members as varints under field numbers 2 to 23 in declaration order.
	/// Zero members are left out, so a bonus row with only critRating = 40 and level = 1 produces
	/// just fields 2 and 3.
	/// </summary>
	private static void Write(global::Corgi.Spec.SpecEquipBonusStatInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Corgi.Spec.SpecEquipBonusStatInfo))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecEquipBonusStatInfo), obj.GetType());
		}
		int level = obj.level;
		if (level != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(level, writer);
		}
		int critRating = obj.critRating;
		if (critRating != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(critRating, writer);
		}
		int luckRating = obj.luckRating;
		if (luckRating != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(luckRating, writer);
		}
		int bitterRating = obj.bitterRating;
		if (bitterRating != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(bitterRating, writer);
		}
		int counterRating = obj.counterRating;
		if (counterRating != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(counterRating, writer);
		}
		int physicalPenetrate = obj.physicalPenetrate;
		if (physicalPenetrate != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(physicalPenetrate, writer);
		}
		int magicalPenetrate = obj.magicalPenetrate;
		if (magicalPenetrate != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(magicalPenetrate, writer);
		}
		int parryRating = obj.parryRating;
		if (parryRating != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(parryRating, writer);
		}
		int physicalMastery = obj.physicalMastery;
		if (physicalMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(physicalMastery, writer);
		}
		int elementalMastery = obj.elementalMastery;
		if (elementalMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(elementalMastery, writer);
		}
		int marksmanshipMastery = obj.marksmanshipMastery;
		if (marksmanshipMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(marksmanshipMastery, writer);
		}
		int natureMastery = obj.natureMastery;
		if (natureMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(natureMastery, writer);
		}
		int shadowMastery = obj.shadowMastery;
		if (shadowMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(shadowMastery, writer);
		}
		int holyMastery = obj.holyMastery;
		if (holyMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(holyMastery, writer);
		}
		int primalMastery = obj.primalMastery;
		if (primalMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(primalMastery, writer);
		}
		// spritMastery keeps field 17. Renaming the member does not change the wire format, but
		// changing this number does.
		int spritMastery = obj.spritMastery;
		if (spritMastery != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(spritMastery, writer);
		}
		int hpRegen = obj.hpRegen;
		if (hpRegen != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(hpRegen, writer);
		}
		int powerConsumption = obj.powerConsumption;
		if (powerConsumption != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(powerConsumption, writer);
		}
		int toughness = obj.toughness;
		if (toughness != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(toughness, writer);
		}
		int mezResist = obj.mezResist;
		if (mezResist != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(mezResist, writer);
		}
		// The last two members take fields 22 and 23. Appending any new member needs an unused
		// number above these, with a matching case in the reader.
		int enhanceEarningExp = obj.enhanceEarningExp;
		if (enhanceEarningExp != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(enhanceEarningExp, writer);
		}
		int enhanceEarningGold = obj.enhanceEarningGold;
		if (enhanceEarningGold != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(enhanceEarningGold, writer);
		}
	}
}

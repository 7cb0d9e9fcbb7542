/*
 * Reads and writes four spec types in the protobuf wire format through protobuf-net's low-level
 * ProtoReader and ProtoWriter. Each Read loops over field headers until the message ends. On the
 * first field it creates the target object if none was passed in, and registers it with
 * NoteObject. It then assigns scalar fields, appends to repeated fields and skips field numbers it
 * does not handle. Each Write first rejects any runtime type other than the exact declared class.
 * It then leaves out values equal to the wire default (zero, null or the Unkown enum member), so a
 * reader sees those as absent and keeps its own default. Enum members map to fixed integers in
 * both directions, and a value outside the known set throws instead of being written or stored.
 */
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Fills obj when a caller passes an existing instance and creates one when obj is null, so the
	/// same routine handles both a fresh read and a merge. Repeated fields are appended to any list
	/// already on obj rather than replaced. Field numbers 2 to 21 are handled, and every other
	/// number is skipped.
	/// </summary>
	private static SpecPresetCharaInfo Read(SpecPresetCharaInfo obj, ProtoReader reader)
	{
		// Each pass consumes one field. ReadFieldHeader returns zero or less at the end of the
		// message or sub-item, which is the only way out of the loop.
		for (;;)
		{
			int field = reader.ReadFieldHeader();
			if (field <= 0)
			{
				break;
			}
			// Scratch field number for the unpacked repeated branches below, which pass it to
			// TryReadFieldHeader.
			int fieldNumber;
			if (field == 2)
			{
				// This lazy creation repeats in every branch, so obj exists as soon as any field
				// is seen. NoteObject follows construction immediately so the reader knows the
				// instance before any of its content is read.
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				// Field 2 is a varint read as a 64-bit integer. A later field 2 in the same
				// message overwrites an earlier one.
				long charCode = reader.ReadInt64();
				obj.charCode = charCode;
			}
			else if (field == 3)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				int charLevel = reader.ReadInt32();
				obj.charLevel = charLevel;
			}
			else if (field == 4)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				int additionalLevel = reader.ReadInt32();
				obj.additionalLevel = additionalLevel;
			}
			else if (field == 5)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				int charGrade = reader.ReadInt32();
				obj.charGrade = charGrade;
			}
			else if (field == 6)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				// Keeps a reference to the list already on obj so the step after the read can tell
				// whether a new list must be stored back. A null list is replaced by a fresh empty
				// one here.
				List<int> originalStatGrade;
				List<int> statGrade = originalStatGrade = obj.statGrade;
				if (statGrade == null)
				{
					statGrade = new List<int>();
				}
				// Repeated numbers arrive in one of two forms. WireType.String means packed: a
				// length-prefixed block of varints with no per-item headers. For example, field 6
				// with a three-byte block holding 1, 2 and 3 adds three entries. StartSubItem
				// limits reading to that block, and HasSubValue turns false at its end.
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						statGrade.Add(reader.ReadInt32());
					}
					// EndSubItem must get the token from StartSubItem so the reader returns to the
					// outer message. Without it the next header would be read inside the finished
					// block.
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					// Unpacked form: each value has its own header, and the first header has
					// already been consumed by the outer loop. The do-while reads that value
					// first. TryReadFieldHeader then consumes the next header only when it carries
					// the same field number, so consecutive entries are gathered here. A different
					// header is left for the outer loop.
					fieldNumber = reader.FieldNumber;
					do
					{
						statGrade.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				// The comparison is true only when the list came from obj, and then nothing needs
				// assigning. When obj.statGrade was null, the new list built above is the one
				// stored. For example, a null list plus two read values ends as a new two-item
				// list on obj.
				originalStatGrade = ((originalStatGrade == statGrade) ? null : statGrade);
				if (originalStatGrade != null)
				{
					obj.statGrade = originalStatGrade;
				}
			}
			else if (field == 7)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<long> originalSkillSlots;
				// Same packed or unpacked handling as field 6, but each value is a 64-bit varint.
				List<long> skillSlots = originalSkillSlots = obj.skillSlots;
				if (skillSlots == null)
				{
					skillSlots = new List<long>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						skillSlots.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						skillSlots.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalSkillSlots = ((originalSkillSlots == skillSlots) ? null : skillSlots);
				if (originalSkillSlots != null)
				{
					obj.skillSlots = originalSkillSlots;
				}
			}
			else if (field == 8)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalSkillLevel;
				// Same handling as field 6 for 32-bit values, appended to the existing skillLevel
				// list when there is one.
				List<int> skillLevel = originalSkillLevel = obj.skillLevel;
				if (skillLevel == null)
				{
					skillLevel = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						skillLevel.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						skillLevel.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalSkillLevel = ((originalSkillLevel == skillLevel) ? null : skillLevel);
				if (originalSkillLevel != null)
				{
					obj.skillLevel = originalSkillLevel;
				}
			}
			else if (field == 9)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<long> originalEquipSlots;
				// Same 64-bit list handling as field 7, applied to equipSlots.
				List<long> equipSlots = originalEquipSlots = obj.equipSlots;
				if (equipSlots == null)
				{
					equipSlots = new List<long>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						equipSlots.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						equipSlots.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalEquipSlots = ((originalEquipSlots == equipSlots) ? null : equipSlots);
				if (originalEquipSlots != null)
				{
					obj.equipSlots = originalEquipSlots;
				}
			}
			else if (field == 10)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalEquipEnhance;
				// Same 32-bit list handling as field 6, applied to equipEnhance.
				List<int> equipEnhance = originalEquipEnhance = obj.equipEnhance;
				if (equipEnhance == null)
				{
					equipEnhance = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						equipEnhance.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						equipEnhance.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalEquipEnhance = ((originalEquipEnhance == equipEnhance) ? null : equipEnhance);
				if (originalEquipEnhance != null)
				{
					obj.equipEnhance = originalEquipEnhance;
				}
			}
			else if (field == 11)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<string> originalWeaponStatNames;
				List<string> weaponStatNames = originalWeaponStatNames = obj.weaponStatNameList;
				if (weaponStatNames == null)
				{
					weaponStatNames = new List<string>();
				}
				// Strings cannot be packed, so only the unpacked loop is used. Each string carries
				// its own field-11 header, and consecutive ones are gathered before control
				// returns to the outer loop.
				fieldNumber = reader.FieldNumber;
				do
				{
					weaponStatNames.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				originalWeaponStatNames = ((originalWeaponStatNames == weaponStatNames) ? null : weaponStatNames);
				if (originalWeaponStatNames != null)
				{
					obj.weaponStatNameList = originalWeaponStatNames;
				}
			}
			else if (field == 12)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalWeaponStatValues;
				// Same 32-bit list handling as field 6. The entries are stored apart from the
				// field-11 strings; this code does not check that the two lists have the same
				// length.
				List<int> weaponStatValues = originalWeaponStatValues = obj.weaponStatValueList;
				if (weaponStatValues == null)
				{
					weaponStatValues = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						weaponStatValues.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						weaponStatValues.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalWeaponStatValues = ((originalWeaponStatValues == weaponStatValues) ? null : weaponStatValues);
				if (originalWeaponStatValues != null)
				{
					obj.weaponStatValueList = originalWeaponStatValues;
				}
			}
			else if (field == 13)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<string> originalArmorStatNames;
				List<string> armorStatNames = originalArmorStatNames = obj.armorStatNameList;
				if (armorStatNames == null)
				{
					armorStatNames = new List<string>();
				}
				// Same one-header-per-string reading as field 11, into armorStatNameList.
				fieldNumber = reader.FieldNumber;
				do
				{
					armorStatNames.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				originalArmorStatNames = ((originalArmorStatNames == armorStatNames) ? null : armorStatNames);
				if (originalArmorStatNames != null)
				{
					obj.armorStatNameList = originalArmorStatNames;
				}
			}
			else if (field == 14)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalArmorStatValues;
				// Same 32-bit list handling as field 6, into armorStatValueList.
				List<int> armorStatValues = originalArmorStatValues = obj.armorStatValueList;
				if (armorStatValues == null)
				{
					armorStatValues = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						armorStatValues.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						armorStatValues.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalArmorStatValues = ((originalArmorStatValues == armorStatValues) ? null : armorStatValues);
				if (originalArmorStatValues != null)
				{
					obj.armorStatValueList = originalArmorStatValues;
				}
			}
			else if (field == 15)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<string> originalCloakStatNames;
				List<string> cloakStatNames = originalCloakStatNames = obj.cloakStatNameList;
				if (cloakStatNames == null)
				{
					cloakStatNames = new List<string>();
				}
				// Same string list handling as field 11, into cloakStatNameList.
				fieldNumber = reader.FieldNumber;
				do
				{
					cloakStatNames.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				originalCloakStatNames = ((originalCloakStatNames == cloakStatNames) ? null : cloakStatNames);
				if (originalCloakStatNames != null)
				{
					obj.cloakStatNameList = originalCloakStatNames;
				}
			}
			else if (field == 16)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalCloakStatValues;
				// Same 32-bit list handling as field 6, into cloakStatValueList.
				List<int> cloakStatValues = originalCloakStatValues = obj.cloakStatValueList;
				if (cloakStatValues == null)
				{
					cloakStatValues = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						cloakStatValues.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						cloakStatValues.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalCloakStatValues = ((originalCloakStatValues == cloakStatValues) ? null : cloakStatValues);
				if (originalCloakStatValues != null)
				{
					obj.cloakStatValueList = originalCloakStatValues;
				}
			}
			else if (field == 17)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<string> originalTrinketStatNames;
				List<string> trinketStatNames = originalTrinketStatNames = obj.trinketStatNameList;
				if (trinketStatNames == null)
				{
					trinketStatNames = new List<string>();
				}
				// Same string list handling as field 11, into trinketStatNameList.
				fieldNumber = reader.FieldNumber;
				do
				{
					trinketStatNames.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				originalTrinketStatNames = ((originalTrinketStatNames == trinketStatNames) ? null : trinketStatNames);
				if (originalTrinketStatNames != null)
				{
					obj.trinketStatNameList = originalTrinketStatNames;
				}
			}
			else if (field == 18)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<int> originalTrinketStatValues;
				// Same 32-bit list handling as field 6, into trinketStatValueList.
				List<int> trinketStatValues = originalTrinketStatValues = obj.trinketStatValueList;
				if (trinketStatValues == null)
				{
					trinketStatValues = new List<int>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						trinketStatValues.Add(reader.ReadInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						trinketStatValues.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalTrinketStatValues = ((originalTrinketStatValues == trinketStatValues) ? null : trinketStatValues);
				if (originalTrinketStatValues != null)
				{
					obj.trinketStatValueList = originalTrinketStatValues;
				}
			}
			else if (field == 19)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<long> originalJewelCodes;
				// Same 64-bit list handling as field 7, into equipJewelCodeList.
				List<long> jewelCodes = originalJewelCodes = obj.equipJewelCodeList;
				if (jewelCodes == null)
				{
					jewelCodes = new List<long>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						jewelCodes.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						jewelCodes.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalJewelCodes = ((originalJewelCodes == jewelCodes) ? null : jewelCodes);
				if (originalJewelCodes != null)
				{
					obj.equipJewelCodeList = originalJewelCodes;
				}
			}
			else if (field == 20)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				List<long> originalJewelConditions;
				// Same 64-bit list handling as field 7, into equipJewelConditionList.
				List<long> jewelConditions = originalJewelConditions = obj.equipJewelConditionList;
				if (jewelConditions == null)
				{
					jewelConditions = new List<long>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						jewelConditions.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						jewelConditions.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				originalJewelConditions = ((originalJewelConditions == jewelConditions) ? null : jewelConditions);
				if (originalJewelConditions != null)
				{
					obj.equipJewelConditionList = originalJewelConditions;
				}
			}
			else if (field == 21)
			{
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				// Field 21 is a 32-bit varint stored in CS. As with the other scalars, the last
				// occurrence wins.
				int cs = reader.ReadInt32();
				obj.CS = cs;
			}
			else
			{
				// Any field number not matched above, including 1 and anything above 21, still
				// creates obj. The field is then discarded, so unknown content never stops the
				// read.
				if (obj == null)
				{
					SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
					ProtoReader.NoteObject(specPresetCharaInfo, reader);
					obj = specPresetCharaInfo;
				}
				// SkipField uses the header's wire type to step over exactly one value, whether a
				// varint, a fixed-width value or a length-prefixed block.
				reader.SkipField();
			}
		}
		// Covers an empty message, where the loop ends before any field. The method therefore
		// never returns null: an empty input yields a new instance with default values.
		if (obj == null)
		{
			SpecPresetCharaInfo specPresetCharaInfo = new SpecPresetCharaInfo();
			ProtoReader.NoteObject(specPresetCharaInfo, reader);
			obj = specPresetCharaInfo;
		}
		return obj;
	}

	/// <summary>
	/// Writes fields 2, 3 and 4 as varints and leaves out each one whose value is zero. For
	/// example, level 0, contributePoint 500 and benefitOpenGuildLevel 3 produce only fields 3 and
	/// 4. The reader then leaves level at whatever obj already held.
	/// </summary>
	private static void Write(SpecGuildContribution obj, ProtoWriter writer)
	{
		// Only the exact class is accepted. An instance of a derived type throws here before any
		// byte is written.
		if (obj.GetType() != typeof(SpecGuildContribution))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildContribution), obj.GetType());
		}
		int level = obj.level;
		if (level != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(level, writer);
		}
		long contributePoint = obj.contributePoint;
		if (contributePoint != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(contributePoint, writer);
		}
		int benefitOpenGuildLevel = obj.benefitOpenGuildLevel;
		if (benefitOpenGuildLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(benefitOpenGuildLevel, writer);
		}
	}

	/// <summary>
	/// Mirror of the Write above: fields 2 to 4 are assigned as read, and any other number is
	/// skipped. Absent fields keep the values already on obj, or the constructor's values when the
	/// object is created here.
	/// </summary>
	private static SpecGuildContribution Read(SpecGuildContribution obj, ProtoReader reader)
	{
		for (;;)
		{
			int field = reader.ReadFieldHeader();
			if (field <= 0)
			{
				break;
			}
			// Field 2 is read as a 32-bit varint into level. A repeated occurrence overwrites the
			// earlier value.
			if (field == 2)
			{
				if (obj == null)
				{
					SpecGuildContribution specGuildContribution = new SpecGuildContribution();
					ProtoReader.NoteObject(specGuildContribution, reader);
					obj = specGuildContribution;
				}
				int level = reader.ReadInt32();
				obj.level = level;
			}
			else if (field == 3)
			{
				if (obj == null)
				{
					SpecGuildContribution specGuildContribution = new SpecGuildContribution();
					ProtoReader.NoteObject(specGuildContribution, reader);
					obj = specGuildContribution;
				}
				// Field 3 is a 64-bit varint, matching WriteInt64 in the writer. Reading it as
				// 32-bit would fail or truncate large point totals.
				long contributePoint = reader.ReadInt64();
				obj.contributePoint = contributePoint;
			}
			else if (field == 4)
			{
				if (obj == null)
				{
					SpecGuildContribution specGuildContribution = new SpecGuildContribution();
					ProtoReader.NoteObject(specGuildContribution, reader);
					obj = specGuildContribution;
				}
				int benefitOpenGuildLevel = reader.ReadInt32();
				obj.benefitOpenGuildLevel = benefitOpenGuildLevel;
			}
			else
			{
				if (obj == null)
				{
					SpecGuildContribution specGuildContribution = new SpecGuildContribution();
					ProtoReader.NoteObject(specGuildContribution, reader);
					obj = specGuildContribution;
				}
				reader.SkipField();
			}
		}
		// Same empty-message rule as for SpecPresetCharaInfo: a message with no fields still
		// returns a new object, never null.
		if (obj == null)
		{
			SpecGuildContribution specGuildContribution = new SpecGuildContribution();
			ProtoReader.NoteObject(specGuildContribution, reader);
			obj = specGuildContribution;
		}
		return obj;
	}

	/// <summary>
	/// Writes a SpecGuildBenefit as fields 2 to 6, leaving out zero numbers and the Unkown
	/// enum value, which maps to 0 on the wire.
	/// </summary>
	private static void Write(SpecGuildBenefit obj, ProtoWriter writer)
	{
		// The exact-type check throws for any subclass before any field header is written.
		if (obj.GetType() != typeof(SpecGuildBenefit))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildBenefit), obj.GetType());
		}
		// 64-bit varint, written only when nonzero. A code of 0 is indistinguishable on the wire
		// from a missing field.
		long baseBenefitCode = obj.baseBenefitCode;
		if (baseBenefitCode != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(baseBenefitCode, writer);
		}
		int benefitLevel = obj.benefitLevel;
		if (benefitLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(benefitLevel, writer);
		}
		int requestGuildLevel = obj.requestGuildLevel;
		if (requestGuildLevel != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(requestGuildLevel, writer);
		}
		GuildBenefitType benefitType = obj.benefitType;
		// Unkown is the wire default 0, so it is never written; the matching case in the
		// switch below is therefore never reached but keeps the mapping complete.
		if (benefitType != GuildBenefitType.Unkown)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			// The header goes out before the switch. Each named member writes its fixed integer,
			// for example EquipEnhanceIncrease writes 3.
			switch (benefitType)
			{
			case GuildBenefitType.Unkown:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case GuildBenefitType.SellingPriceBonus:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case GuildBenefitType.SkillEnhanceIncrease:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case GuildBenefitType.EquipEnhanceIncrease:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case GuildBenefitType.GuildShopLevel:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case GuildBenefitType.ExploreTimeDiscount:
				ProtoWriter.WriteInt32(5, writer);
				break;
			default:
				// Reached only for values outside the six named members, such as an integer cast
				// to the enum type. The field-5 header has already been written when this throws.
				ProtoWriter.ThrowEnumException(writer, benefitType);
				break;
			}
		}
		// The check uses float equality, so negative zero also counts as zero and is left out,
		// while NaN compares unequal and is written. The value goes out as four fixed bytes under
		// wire type Fixed32, which the reader's ReadSingle expects.
		float conditionValue = obj.conditionValue;
		if (conditionValue != 0f)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(conditionValue, writer);
		}
	}

	private static SpecGuildBenefit Read(SpecGuildBenefit obj, ProtoReader reader)
	{
		// Starts at Unkown so that a message without field 5 leaves the wire default,
		// matching the writer that leaves out Unkown.
		GuildBenefitType benefitType = GuildBenefitType.Unkown;
		for (;;)
		{
			int field = reader.ReadFieldHeader();
			if (field <= 0)
			{
				break;
			}
			// Field 2 is read as a 64-bit varint, matching the writer's WriteInt64.
			if (field == 2)
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				long baseBenefitCode = reader.ReadInt64();
				obj.baseBenefitCode = baseBenefitCode;
			}
			else if (field == 3)
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				int benefitLevel = reader.ReadInt32();
				obj.benefitLevel = benefitLevel;
			}
			else if (field == 4)
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				int requestGuildLevel = reader.ReadInt32();
				obj.requestGuildLevel = requestGuildLevel;
			}
			else if (field == 5)
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				// Maps the wire integer back to a member with the same table as the writer. For
				// example, 4 becomes GuildShopLevel, and 9 reaches the default case and throws.
				int enumValue = reader.ReadInt32();
				switch (enumValue)
				{
				case 0:
					benefitType = GuildBenefitType.Unkown;
					break;
				case 1:
					benefitType = GuildBenefitType.SellingPriceBonus;
					break;
				case 2:
					benefitType = GuildBenefitType.SkillEnhanceIncrease;
					break;
				case 3:
					benefitType = GuildBenefitType.EquipEnhanceIncrease;
					break;
				case 4:
					benefitType = GuildBenefitType.GuildShopLevel;
					break;
				case 5:
					benefitType = GuildBenefitType.ExploreTimeDiscount;
					break;
				default:
					reader.ThrowEnumException(typeof(GuildBenefitType), enumValue);
					break;
				}
				// benefitType keeps its value across iterations. If field 5 appears more than
				// once, obj ends with the last value read.
				GuildBenefitType guildBenefitType = benefitType;
				obj.benefitType = guildBenefitType;
			}
			else if (field == 6)
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				// Reads the four fixed bytes written under Fixed32. A varint-encoded field 6 does
				// not match this format.
				float conditionValue = reader.ReadSingle();
				obj.conditionValue = conditionValue;
			}
			else
			{
				if (obj == null)
				{
					SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
					ProtoReader.NoteObject(specGuildBenefit, reader);
					obj = specGuildBenefit;
				}
				// Unhandled field numbers are skipped, after obj is created, so data from a wider
				// schema still loads.
				reader.SkipField();
			}
		}
		// An empty message returns a new SpecGuildBenefit whose benefitType is whatever its
		// constructor sets, because the local benefitType is only copied onto obj inside the
		// field-5 branch.
		if (obj == null)
		{
			SpecGuildBenefit specGuildBenefit = new SpecGuildBenefit();
			ProtoReader.NoteObject(specGuildBenefit, reader);
			obj = specGuildBenefit;
		}
		return obj;
	}

	/// <summary>
	/// Writes steps as field 2, the mission type as field 3 and filterValue as field 4, after the
	/// same exact-type check as the other writers.
	/// </summary>
	private static void Write(SpecGuildMissionInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(SpecGuildMissionInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SpecGuildMissionInfo), obj.GetType());
		}
		// Steps are written unpacked: every element gets its own field-2 header and varint. For
		// example, [10, 20] yields two field-2 entries. A null list and an empty list both write
		// nothing, so a reader cannot tell them apart.
		List<long> steps = obj.steps;
		if (steps != null)
		{
			foreach (long step in steps)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt64(step, writer);
			}
		}
		GuildMissionType missionType = obj.missionType;
		// Unkown maps to 0, the wire default, and is left out. The Unkown case inside the switch
		// is therefore never reached from here.
		if (missionType != GuildMissionType.Unkown)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			switch (missionType)
			{
			case GuildMissionType.Unkown:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case GuildMissionType.GuildGoldStack:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case GuildMissionType.GuerillaClear:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case GuildMissionType.ExploreFinish:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case GuildMissionType.AreaClear:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case GuildMissionType.AttendanceCount:
				ProtoWriter.WriteInt32(5, writer);
				break;
			default:
				// Throws for any value outside the six named members, after the field-3 header has
				// been written.
				ProtoWriter.ThrowEnumException(writer, missionType);
				break;
			}
		}
		string filterValue = obj.filterValue;
		// Only null is skipped. An empty string is still written as field 4 with a zero-length
		// body, so a reader sees an empty string rather than an absent field.
		if (filterValue != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(filterValue, writer);
		}
	}
}

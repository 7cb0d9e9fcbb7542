/*
 * Serializes a SpecSkillContinuousInfo into protobuf wire format through ProtoWriter, as one part
 * of the CorgiSpecSerializer type model. Fields are emitted in ascending field-number order from 2
 * to 27, and numbers 1 and 16 are never written. Each field is skipped when it holds its default
 * (null, zero or false), so defaults cost no bytes. Enum members are mapped one by one to fixed
 * wire numbers. The two NestedList fields become length-prefixed sub-messages, while the plain
 * lists become repeated, unpacked fields with one header per element.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;

public sealed partial class CorgiSpecSerializer : TypeModel
{
   	/// <summary>
   	/// Writes every non-default field of obj to writer; the caller must already have opened the
   	/// enclosing message or sub-item.
   	/// </summary>
   	private static void Write(SpecSkillContinuousInfo obj, ProtoWriter writer)
	{
		// The exact-type comparison reports any derived instance through ThrowUnexpectedSubtype,
		// because this method knows only the base fields and would otherwise drop the extra ones
		// silently.
		if (obj.GetType() != typeof(SpecSkillContinuousInfo))
		{
			ThrowUnexpectedSubtype(typeof(SpecSkillContinuousInfo), obj.GetType());
		}
		// A null name is left out, but an empty string is still written as field 2 with a zero
		// length.
		if (obj.iconName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.iconName, writer);
		}
		SkillContinuousType benefitType = obj.benefitType;
		// The switch fixes each member to an explicit wire number regardless of the enum's
		// declared numeric values; for example, Debuff is always written as 2.
		if (benefitType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			switch (benefitType)
			{
			// A value matching no named member, such as an integer cast to the enum, reaches
			// ThrowEnumException after the field header has already been written.
			default:
				ProtoWriter.ThrowEnumException(writer, benefitType);
				break;
			case SkillContinuousType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillContinuousType.Buff:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillContinuousType.Debuff:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillContinuousType.All:
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
		}
		// Field 4 follows the same pattern as field 3; for example, Enhance is written as 3 and
		// All as 6.
		SkillType type = obj.type;
		if (type != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			switch (type)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, type);
				break;
			case SkillType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillType.Damage:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillType.Heal:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillType.Enhance:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case SkillType.Weaken:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case SkillType.Material:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case SkillType.All:
				ProtoWriter.WriteInt32(6, writer);
				break;
			}
		}
		// Field 5 follows the same pattern; for example, Holy is written as 7 and All as 9.
		SkillSchoolType schoolType = obj.schoolType;
		if (schoolType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			switch (schoolType)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, schoolType);
				break;
			case SkillSchoolType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillSchoolType.Physical:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillSchoolType.Spirit:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillSchoolType.MarksmanShip:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case SkillSchoolType.Elemental:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case SkillSchoolType.Shadow:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case SkillSchoolType.Nature:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case SkillSchoolType.Holy:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case SkillSchoolType.Prime:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case SkillSchoolType.All:
				ProtoWriter.WriteInt32(9, writer);
				break;
			}
		}
		// Field 6 follows the same pattern; ContinuousGroup01 through ContinuousGroup10 map to 5
		// through 14, so ContinuousGroup03 is written as 7.
		ContinuousGroupType groupType = obj.groupType;
		if (groupType != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			switch (groupType)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, groupType);
				break;
			case ContinuousGroupType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case ContinuousGroupType.IncMaxHP:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case ContinuousGroupType.Bleed:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case ContinuousGroupType.IronSkin:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case ContinuousGroupType.Salvation:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case ContinuousGroupType.ContinuousGroup01:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case ContinuousGroupType.ContinuousGroup02:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case ContinuousGroupType.ContinuousGroup03:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case ContinuousGroupType.ContinuousGroup04:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case ContinuousGroupType.ContinuousGroup05:
				ProtoWriter.WriteInt32(9, writer);
				break;
			case ContinuousGroupType.ContinuousGroup06:
				ProtoWriter.WriteInt32(10, writer);
				break;
			case ContinuousGroupType.ContinuousGroup07:
				ProtoWriter.WriteInt32(11, writer);
				break;
			case ContinuousGroupType.ContinuousGroup08:
				ProtoWriter.WriteInt32(12, writer);
				break;
			case ContinuousGroupType.ContinuousGroup09:
				ProtoWriter.WriteInt32(13, writer);
				break;
			case ContinuousGroupType.ContinuousGroup10:
				ProtoWriter.WriteInt32(14, writer);
				break;
			}
		}
		// Int32 values are written as plain varints rather than zigzag, so a negative duration
		// costs ten bytes on the wire.
		int duration = obj.duration;
		if (duration != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(duration, writer);
		}
		int coolTime = obj.coolTime;
		if (coolTime != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteInt32(coolTime, writer);
		}
		// Booleans are written only when true, so a reader cannot tell a false value from an
		// absent one.
		bool coverable = obj.coverable;
		if (coverable)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(coverable, writer);
		}
		bool stackable = obj.stackable;
		if (stackable)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(stackable, writer);
		}
		int initStack = obj.initStack;
		if (initStack != 0)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteInt32(initStack, writer);
		}
		int maxStack = obj.maxStack;
		if (maxStack != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt32(maxStack, writer);
		}
		int stackSpend = obj.stackSpend;
		if (stackSpend != 0)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
			ProtoWriter.WriteInt32(stackSpend, writer);
		}
		bool visible = obj.visible;
		if (visible)
		{
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(visible, writer);
		}
		bool isDispel = obj.isDispel;
		if (isDispel)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isDispel, writer);
		}
		NestedList<SkillTargetType> onEventTargets = obj.onEventTargets;
		if (onEventTargets != null)
		{
			// The order of the next steps matters: the length-delimited header comes first,
			// StartSubItem reserves the length prefix, and EndSubItem must receive the same token
			// to close it.
			ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(onEventTargets, writer);
			// The list's contents are produced by the Write overload for this nested list type and
			// end up inside the sub-item's length prefix.
			Write(onEventTargets, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		List<string> onEventNames = obj.onEventNames;
		// Each name gets its own field-18 header, so the list is a repeated field, and an empty
		// list writes exactly what a null one does: nothing.
		if (onEventNames != null)
		{
			List<string> list = onEventNames;
			using (List<string>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
					ProtoWriter.WriteString(current, writer);
				}
			}
		}
		NestedList<long> onEventCodes = obj.onEventCodes;
		if (onEventCodes != null)
		{
			// Field 19 is framed like field 17: header, StartSubItem, nested Write, then
			// EndSubItem with the matching token.
			ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(onEventCodes, writer);
			Write(onEventCodes, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		bool unique = obj.unique;
		if (unique)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(unique, writer);
		}
		bool combatMessage = obj.combatMessage;
		if (combatMessage)
		{
			ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(combatMessage, writer);
		}
		bool combatLog = obj.combatLog;
		if (combatLog)
		{
			ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(combatLog, writer);
		}
		// Each code is written as its own field-23 varint rather than as one packed block, so
		// three codes produce three headers.
		List<long> effectCodes = obj.effectCodes;
		if (effectCodes != null)
		{
			List<long> list2 = effectCodes;
			using (List<long>.Enumerator enumerator2 = list2.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					long current2 = enumerator2.Current;
					ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
					ProtoWriter.WriteInt64(current2, writer);
				}
			}
		}
		bool checkBaseSkill = obj.checkBaseSkill;
		if (checkBaseSkill)
		{
			ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(checkBaseSkill, writer);
		}
		int visiblePriority = obj.visiblePriority;
		if (visiblePriority != 0)
		{
			ProtoWriter.WriteFieldHeader(25, WireType.Variant, writer);
			ProtoWriter.WriteInt32(visiblePriority, writer);
		}
		// Field 26 repeats the unpacked pattern of field 23, one int64 varint per condition code.
		List<long> activeConditionCodes = obj.activeConditionCodes;
		if (activeConditionCodes != null)
		{
			List<long> list3 = activeConditionCodes;
			using (List<long>.Enumerator enumerator3 = list3.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					long current3 = enumerator3.Current;
					ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
					ProtoWriter.WriteInt64(current3, writer);
				}
			}
		}
		// Field 27 is written last, keeping the output in ascending field order.
		bool isActiveConditionCheckType_OR = obj.isActiveConditionCheckType_OR;
		if (isActiveConditionCheckType_OR)
		{
			ProtoWriter.WriteFieldHeader(27, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isActiveConditionCheckType_OR, writer);
		}
	}
}

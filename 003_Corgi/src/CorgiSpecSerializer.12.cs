using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;

public sealed partial class CorgiSpecSerializer : TypeModel
{
   	private static void Write(SpecSkillContinuousInfo obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(SpecSkillContinuousInfo))
		{
			ThrowUnexpectedSubtype(typeof(SpecSkillContinuousInfo), obj.GetType());
		}
		if (obj.iconName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.iconName, writer);
		}
		SkillContinuousType benefitType = obj.benefitType;
		if (benefitType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Varint, writer);
			switch (benefitType)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, benefitType);
				break;
			case SkillContinuousType.Both:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillContinuousType.Positive:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillContinuousType.Negative:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillContinuousType.NotUse:
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
		}
		SkillType type = obj.type;
		if (type != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Varint, writer);
			switch (type)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, type);
				break;
			case SkillType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillType.Physical:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillType.Magic:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillType.Passive:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case SkillType.Genetic:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case SkillType.Continuous:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case SkillType.Disposable:
				ProtoWriter.WriteInt32(6, writer);
				break;
			}
		}
		SkillSchoolType schoolType = obj.schoolType;
		if (schoolType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Varint, writer);
			switch (schoolType)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, schoolType);
				break;
			case SkillSchoolType.None:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case SkillSchoolType.Earth:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SkillSchoolType.Fire:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case SkillSchoolType.Water:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case SkillSchoolType.Wind:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case SkillSchoolType.Lightning:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case SkillSchoolType.Light:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case SkillSchoolType.Dark:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case SkillSchoolType.Meta:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case SkillSchoolType.Heart:
				ProtoWriter.WriteInt32(9, writer);
				break;
			}
		}
		ContinuousGroupType groupType = obj.groupType;
		if (groupType != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Varint, writer);
			switch (groupType)
			{
			default:
				ProtoWriter.ThrowEnumException(writer, groupType);
				break;
			case ContinuousGroupType.Hold:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case ContinuousGroupType.Freeze:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case ContinuousGroupType.Burn:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case ContinuousGroupType.DecreaseAttackPower:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case ContinuousGroupType.DecreaseActionGauge:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case ContinuousGroupType.Legendary:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case ContinuousGroupType.DecreaseDexterity:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case ContinuousGroupType.DecreaseInteractDevice:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case ContinuousGroupType.DecreaseSkillHits:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case ContinuousGroupType.Hatred:
				ProtoWriter.WriteInt32(9, writer);
				break;
			case ContinuousGroupType.Curse:
				ProtoWriter.WriteInt32(10, writer);
				break;
			case ContinuousGroupType.Poison:
				ProtoWriter.WriteInt32(11, writer);
				break;
			case ContinuousGroupType.DOT:
				ProtoWriter.WriteInt32(12, writer);
				break;
			case ContinuousGroupType.HOT:
				ProtoWriter.WriteInt32(13, writer);
				break;
			case ContinuousGroupType.Etc:
				ProtoWriter.WriteInt32(14, writer);
				break;
			}
		}
		int duration = obj.duration;
		if (duration != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Varint, writer);
			ProtoWriter.WriteInt32(duration, writer);
		}
		int coolTime = obj.coolTime;
		if (coolTime != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Varint, writer);
			ProtoWriter.WriteInt32(coolTime, writer);
		}
		bool coverable = obj.coverable;
		if (coverable)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(coverable, writer);
		}
		bool stackable = obj.stackable;
		if (stackable)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(stackable, writer);
		}
		int initStack = obj.initStack;
		if (initStack != 0)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Varint, writer);
			ProtoWriter.WriteInt32(initStack, writer);
		}
		int maxStack = obj.maxStack;
		if (maxStack != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Varint, writer);
			ProtoWriter.WriteInt32(maxStack, writer);
		}
		int stackSpend = obj.stackSpend;
		if (stackSpend != 0)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.Varint, writer);
			ProtoWriter.WriteInt32(stackSpend, writer);
		}
		bool visible = obj.visible;
		if (visible)
		{
			ProtoWriter.WriteFieldHeader(14, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(visible, writer);
		}
		bool isDispel = obj.isDispel;
		if (isDispel)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(isDispel, writer);
		}
		NestedList<SkillTargetType> onEventTargets = obj.onEventTargets;
		if (onEventTargets != null)
		{
			ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(onEventTargets, writer);
			Write(onEventTargets, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		List<string> onEventNames = obj.onEventNames;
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
			ProtoWriter.WriteFieldHeader(19, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(onEventCodes, writer);
			Write(onEventCodes, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		bool unique = obj.unique;
		if (unique)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(unique, writer);
		}
		bool combatMessage = obj.combatMessage;
		if (combatMessage)
		{
			ProtoWriter.WriteFieldHeader(21, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(combatMessage, writer);
		}
		bool combatLog = obj.combatLog;
		if (combatLog)
		{
			ProtoWriter.WriteFieldHeader(22, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(combatLog, writer);
		}
		List<long> effectCodes = obj.effectCodes;
		if (effectCodes != null)
		{
			List<long> list2 = effectCodes;
			using (List<long>.Enumerator enumerator2 = list2.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					long current2 = enumerator2.Current;
					ProtoWriter.WriteFieldHeader(23, WireType.Varint, writer);
					ProtoWriter.WriteInt64(current2, writer);
				}
			}
		}
		bool checkBaseSkill = obj.checkBaseSkill;
		if (checkBaseSkill)
		{
			ProtoWriter.WriteFieldHeader(24, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(checkBaseSkill, writer);
		}
		int visiblePriority = obj.visiblePriority;
		if (visiblePriority != 0)
		{
			ProtoWriter.WriteFieldHeader(25, WireType.Varint, writer);
			ProtoWriter.WriteInt32(visiblePriority, writer);
		}
		List<long> activeConditionCodes = obj.activeConditionCodes;
		if (activeConditionCodes != null)
		{
			List<long> list3 = activeConditionCodes;
			using (List<long>.Enumerator enumerator3 = list3.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					long current3 = enumerator3.Current;
					ProtoWriter.WriteFieldHeader(26, WireType.Varint, writer);
					ProtoWriter.WriteInt64(current3, writer);
				}
			}
		}
		bool isActiveConditionCheckType_OR = obj.isActiveConditionCheckType_OR;
		if (isActiveConditionCheckType_OR)
		{
			ProtoWriter.WriteFieldHeader(27, WireType.Varint, writer);
			ProtoWriter.WriteBoolean(isActiveConditionCheckType_OR, writer);
		}
	}
}

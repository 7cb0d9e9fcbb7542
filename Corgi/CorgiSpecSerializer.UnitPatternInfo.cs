/*
 * Converts spec records to and from the protocol buffer wire format for the model serializer. One
 * Read rebuilds a SpecUnitPatternInfo, and a Write and Read pair handles SpecUnitPatternPhaseInfo.
 * Each Read loops over field headers until the reader reports none left, dispatches on the field
 * number, fills the matching member and skips any number it has no case for. Both Reads create the
 * target object only when needed and register it with NoteObject before filling it. They also
 * append to lists already present on a passed-in object instead of replacing them. The Write emits
 * every list element as its own Variant field, and the matching Read accepts that form as well as
 * the packed length-delimited form.
 */
using System.Collections.Generic;
using Corgi;
using Corgi.Spec;
using ProtoBuf;

public sealed partial class CorgiSpecSerializer : global::ProtoBuf.Meta.TypeModel {

		/// <summary>
		/// Fills instance from source, or a new SpecUnitPatternInfo when instance is null, and
		/// returns it. Field 2 sets phaseSize, 3 appends longs to phase, 4 appends PhaseSwitchType
		/// values to phaseCondition, 5 appends ints to phaseParam and 6 sets phaseSctVisible. For
		/// the scalar fields a later occurrence overwrites an earlier one. The returned object is
		/// never null, even for an empty message.
		/// </summary>
		private static global::Corgi.Spec.SpecUnitPatternInfo Read(global::Corgi.Spec.SpecUnitPatternInfo instance, global::ProtoBuf.ProtoReader source)
		{
			// Holds the enum value mapped from the current wire number; it is declared once
			// outside the loop and reused by both list encodings of field 4.
			global::Corgi.PhaseSwitchType item = default(global::Corgi.PhaseSwitchType);
			int num;
			// ReadFieldHeader returns 0 when the message or current sub-message is used up, which
			// ends the loop; fields may arrive in any order.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int num2;
				switch (num)
				{
				case 2:
					// Every case creates the object lazily so that one exists before any member is
					// set, and NoteObject registers the new object with the reader before its
					// members are read.
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo, source);
						instance = specUnitPatternInfo;
					}
					// phaseSize is a single 32-bit value; if field 2 appears twice, the last one
					// read wins.
					num2 = source.ReadInt32();
					instance.phaseSize = num2;
					continue;
				case 3:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo2 = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo2, source);
						instance = specUnitPatternInfo2;
					}
					// collection keeps the list the object already had. If it is null, a fresh
					// list is built and assigned after reading; otherwise values are appended to
					// the existing list in place.
					List<long> list = instance.phase;
					List<long> collection = list;
					if (list == null)
					{
						list = new List<long>();
					}
					// Any wire type other than String is taken as the unpacked form, with one
					// header per element. TryReadFieldHeader consumes the next header only when it
					// carries the same field number, so a run of field-3 entries is read in one
					// pass and any other header is left for the outer loop.
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							// Elements of phase are read as 64-bit values, unlike the 32-bit lists
							// elsewhere in this file.
							list.Add(source.ReadInt64());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						// Packed form: a length prefix followed by varints. StartSubItem limits
						// reading to that length, and HasSubValue stays true until it is used up.
						// EndSubItem with the same token must follow to restore the outer limit.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt64());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
					// When the object already had a list, the values were appended to it and
					// nothing is reassigned; only a newly built list is stored. Example: phase
					// holds [5] and the stream carries 9 and 10, so phase becomes [5, 9, 10].
					collection = ((collection == list) ? null : list);
					if (collection != null)
					{
						instance.phase = collection;
					}
					continue;
				}
				case 4:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo3 = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo3, source);
						instance = specUnitPatternInfo3;
					}
					List<global::Corgi.PhaseSwitchType> list2 = instance.phaseCondition;
					List<global::Corgi.PhaseSwitchType> collection2 = list2;
					if (list2 == null)
					{
						list2 = new List<global::Corgi.PhaseSwitchType>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							List<global::Corgi.PhaseSwitchType> list3 = list2;
							int value = source.ReadInt32();
							// Wire numbers 0, 1 and 2 map to None, HPPercent and LinkedDead; any
							// other number goes to ThrowEnumException with the enum type and raw
							// value.
							switch (value)
							{
							case 0:
								item = global::Corgi.PhaseSwitchType.None;
								break;
							case 1:
								item = global::Corgi.PhaseSwitchType.HPPercent;
								break;
							case 2:
								item = global::Corgi.PhaseSwitchType.LinkedDead;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PhaseSwitchType), value);
								break;
							}
							list3.Add(item);
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Applies the same mapping as the unpacked branch to each varint inside
						// the packed block.
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							List<global::Corgi.PhaseSwitchType> list4 = list2;
							int value = source.ReadInt32();
							switch (value)
							{
							case 0:
								item = global::Corgi.PhaseSwitchType.None;
								break;
							case 1:
								item = global::Corgi.PhaseSwitchType.HPPercent;
								break;
							case 2:
								item = global::Corgi.PhaseSwitchType.LinkedDead;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PhaseSwitchType), value);
								break;
							}
							list4.Add(item);
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
					}
					// If field 4 shows up again after some other field, the outer loop re-enters
					// this case. The list is on the object by then, so the new values are appended
					// to it rather than starting over.
					collection2 = ((collection2 == list2) ? null : list2);
					if (collection2 != null)
					{
						instance.phaseCondition = collection2;
					}
					continue;
				}
				case 5:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo4 = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo4, source);
						instance = specUnitPatternInfo4;
					}
					// phaseParam follows the same list rules as phase, but with 32-bit values.
					List<int> list5 = instance.phaseParam;
					List<int> collection3 = list5;
					if (list5 == null)
					{
						list5 = new List<int>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list5.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list5.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
					}
					collection3 = ((collection3 == list5) ? null : list5);
					if (collection3 != null)
					{
						instance.phaseParam = collection3;
					}
					continue;
				}
				case 6:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo5 = new global::Corgi.Spec.SpecUnitPatternInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo5, source);
						instance = specUnitPatternInfo5;
					}
					// Field 6 is a single boolean; a later occurrence overwrites an earlier one.
					bool flag = source.ReadBoolean();
					instance.phaseSctVisible = flag;
					continue;
				}
				}
				// Unknown field numbers, including 1, reach here. The object is still created so
				// that the result is non-null, and then SkipField discards the value whatever its
				// wire type.
				if (instance == null)
				{
					global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo6 = new global::Corgi.Spec.SpecUnitPatternInfo();
					global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo6, source);
					instance = specUnitPatternInfo6;
				}
				source.SkipField();
			}
			// An empty message never enters the loop, so this yields a new object with all members
			// at their defaults; a passed-in instance is returned unchanged.
			if (instance == null)
			{
				global::Corgi.Spec.SpecUnitPatternInfo specUnitPatternInfo7 = new global::Corgi.Spec.SpecUnitPatternInfo();
				global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternInfo7, source);
				instance = specUnitPatternInfo7;
			}
			return instance;
		}

		/// <summary>
		/// Writes the seven lists of instance as fields 2 through 8, in that order. Null and empty
		/// lists write nothing, and each element gets its own field header with Variant wire type,
		/// so no packed block is produced. Example: startContinuous [3, 7] becomes header 2, varint
		/// 3, header 2, varint 7.
		/// </summary>
		private static void Write(global::Corgi.Spec.SpecUnitPatternPhaseInfo instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is written; a derived object is passed to ThrowUnexpectedSubtype
			// instead of being written as this type.
			if (instance.GetType() != typeof(global::Corgi.Spec.SpecUnitPatternPhaseInfo))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Corgi.Spec.SpecUnitPatternPhaseInfo), instance.GetType());
			}
			List<int> list = instance.startContinuous;
			if (list != null)
			{
				List<int> list2 = list;
				using (List<int>.Enumerator enumerator = list2.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
						ProtoWriter.WriteInt32(current, dest);
					}
				}
			}
			// passiveSkill, activeSkill and activeSkillProb below follow the same pattern as
			// startContinuous, with field numbers 3, 4 and 5.
			List<int> list3 = instance.passiveSkill;
			if (list3 != null)
			{
				List<int> list4 = list3;
				using (List<int>.Enumerator enumerator = list4.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current2 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
						ProtoWriter.WriteInt32(current2, dest);
					}
				}
			}
			List<int> list5 = instance.activeSkill;
			if (list5 != null)
			{
				List<int> list6 = list5;
				using (List<int>.Enumerator enumerator = list6.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current3 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
						ProtoWriter.WriteInt32(current3, dest);
					}
				}
			}
			List<int> list7 = instance.activeSkillProb;
			if (list7 != null)
			{
				List<int> list8 = list7;
				using (List<int>.Enumerator enumerator = list8.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current4 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
						ProtoWriter.WriteInt32(current4, dest);
					}
				}
			}
			List<global::Corgi.PatternType> list9 = instance.activeSkillTargetPattern;
			if (list9 != null)
			{
				List<global::Corgi.PatternType> list10 = list9;
				using (List<global::Corgi.PatternType>.Enumerator enumerator = list10.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						global::Corgi.PatternType current5 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
						// Each PatternType is written as a fixed wire number: None is 0, Self is
						// 1, and so on up to LinkedAggro, which is 8. This matches the reverse mapping
						// in Read. A value outside the nine named members throws and is never
						// written.
						switch (current5)
						{
						case global::Corgi.PatternType.None:
							ProtoWriter.WriteInt32(0, dest);
							break;
						case global::Corgi.PatternType.Self:
							ProtoWriter.WriteInt32(1, dest);
							break;
						case global::Corgi.PatternType.Aggro:
							ProtoWriter.WriteInt32(2, dest);
							break;
						case global::Corgi.PatternType.Random:
							ProtoWriter.WriteInt32(3, dest);
							break;
						case global::Corgi.PatternType.RandomButAggro:
							ProtoWriter.WriteInt32(4, dest);
							break;
						case global::Corgi.PatternType.LowestHP:
							ProtoWriter.WriteInt32(5, dest);
							break;
						case global::Corgi.PatternType.LowestAggro:
							ProtoWriter.WriteInt32(6, dest);
							break;
						case global::Corgi.PatternType.TargetLink:
							ProtoWriter.WriteInt32(7, dest);
							break;
						case global::Corgi.PatternType.LinkedAggro:
							ProtoWriter.WriteInt32(8, dest);
							break;
						default:
							ProtoWriter.ThrowEnumException(dest, current5);
							break;
						}
					}
				}
			}
			// activeSkillCondition uses field 7 and writes None, LiveAlone, HpLow and LiveLink as
			// 0 to 3, the inverse of the mapping in its Read; any other value goes to
			// ThrowEnumException.
			List<global::Corgi.PatternConType> list11 = instance.activeSkillCondition;
			if (list11 != null)
			{
				List<global::Corgi.PatternConType> list12 = list11;
				using (List<global::Corgi.PatternConType>.Enumerator enumerator = list12.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						global::Corgi.PatternConType current6 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
						switch (current6)
						{
						case global::Corgi.PatternConType.None:
							ProtoWriter.WriteInt32(0, dest);
							break;
						case global::Corgi.PatternConType.LiveAlone:
							ProtoWriter.WriteInt32(1, dest);
							break;
						case global::Corgi.PatternConType.HpLow:
							ProtoWriter.WriteInt32(2, dest);
							break;
						case global::Corgi.PatternConType.LiveLink:
							ProtoWriter.WriteInt32(3, dest);
							break;
						default:
							ProtoWriter.ThrowEnumException(dest, current6);
							break;
						}
					}
				}
			}
			// activeSkillFirstTurn is the last field written, number 8.
			List<int> list13 = instance.activeSkillFirstTurn;
			if (list13 != null)
			{
				List<int> list14 = list13;
				using (List<int>.Enumerator enumerator = list14.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int current7 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
						ProtoWriter.WriteInt32(current7, dest);
					}
				}
			}
		}

		/// <summary>
		/// Reverses the Write above: fields 2 to 8 fill startContinuous, passiveSkill, activeSkill,
		/// activeSkillProb, activeSkillTargetPattern, activeSkillCondition and
		/// activeSkillFirstTurn. Every member here is a list, so every case appends. Each case
		/// accepts both the unpacked and packed encodings, although the Write only produces the
		/// unpacked one. The returned object is never null.
		/// </summary>
		private static global::Corgi.Spec.SpecUnitPatternPhaseInfo Read(global::Corgi.Spec.SpecUnitPatternPhaseInfo instance, global::ProtoBuf.ProtoReader source)
		{
			// Per-element enum holders for fields 6 and 7, reused across iterations and across
			// both encodings.
			global::Corgi.PatternType item = default(global::Corgi.PatternType);
			global::Corgi.PatternConType item2 = default(global::Corgi.PatternConType);
			int num;
			// Reading stops when ReadFieldHeader returns 0; the order of fields in the stream does
			// not matter.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int num2;
				switch (num)
				{
				case 2:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo, source);
						instance = specUnitPatternPhaseInfo;
					}
					// An existing list on a passed-in object is extended, not replaced; only a
					// newly built list is assigned back after reading.
					List<int> list2 = instance.startContinuous;
					List<int> collection3 = list2;
					if (list2 == null)
					{
						list2 = new List<int>();
					}
					// Unpacked elements: each is preceded by its own field-2 header, which
					// TryReadFieldHeader consumes while the same number keeps repeating.
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list2.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						// Packed elements: varints inside one length-delimited block bounded by
						// StartSubItem and EndSubItem.
						global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list2.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
					}
					// Example: with startContinuous null and packed bytes for 3 and 7, a new list
					// [3, 7] is built and assigned. Had the object held [1], that list would
					// become [1, 3, 7] with no assignment.
					collection3 = ((collection3 == list2) ? null : list2);
					if (collection3 != null)
					{
						instance.startContinuous = collection3;
					}
					continue;
				}
				case 3:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo2 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo2, source);
						instance = specUnitPatternPhaseInfo2;
					}
					// Fields 3, 4, 5 and 8 repeat the field-2 steps, each with its own list.
					List<int> list3 = instance.passiveSkill;
					List<int> collection = list3;
					if (list3 == null)
					{
						list3 = new List<int>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list3.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list3.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
					}
					collection = ((collection == list3) ? null : list3);
					if (collection != null)
					{
						instance.passiveSkill = collection;
					}
					continue;
				}
				case 4:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo3 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo3, source);
						instance = specUnitPatternPhaseInfo3;
					}
					List<int> list4 = instance.activeSkill;
					List<int> collection2 = list4;
					if (list4 == null)
					{
						list4 = new List<int>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list4.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list4.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token5, source);
					}
					collection2 = ((collection2 == list4) ? null : list4);
					if (collection2 != null)
					{
						instance.activeSkill = collection2;
					}
					continue;
				}
				case 5:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo4 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo4, source);
						instance = specUnitPatternPhaseInfo4;
					}
					List<int> list5 = instance.activeSkillProb;
					List<int> collection4 = list5;
					if (list5 == null)
					{
						list5 = new List<int>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list5.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list5.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token6, source);
					}
					collection4 = ((collection4 == list5) ? null : list5);
					if (collection4 != null)
					{
						instance.activeSkillProb = collection4;
					}
					continue;
				}
				case 6:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo5 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo5, source);
						instance = specUnitPatternPhaseInfo5;
					}
					List<global::Corgi.PatternType> list6 = instance.activeSkillTargetPattern;
					List<global::Corgi.PatternType> collection5 = list6;
					if (list6 == null)
					{
						list6 = new List<global::Corgi.PatternType>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							List<global::Corgi.PatternType> list7 = list6;
							int value = source.ReadInt32();
							// Wire numbers 0 to 8 map in order to None, Self, Aggro, Random,
							// RandomButAggro, LowestHP, LowestAggro, TargetLink and LinkedAggro,
							// matching the Write; any other number goes to ThrowEnumException.
							switch (value)
							{
							case 0:
								item = global::Corgi.PatternType.None;
								break;
							case 1:
								item = global::Corgi.PatternType.Self;
								break;
							case 2:
								item = global::Corgi.PatternType.Aggro;
								break;
							case 3:
								item = global::Corgi.PatternType.Random;
								break;
							case 4:
								item = global::Corgi.PatternType.RandomButAggro;
								break;
							case 5:
								item = global::Corgi.PatternType.LowestHP;
								break;
							case 6:
								item = global::Corgi.PatternType.LowestAggro;
								break;
							case 7:
								item = global::Corgi.PatternType.TargetLink;
								break;
							case 8:
								item = global::Corgi.PatternType.LinkedAggro;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PatternType), value);
								break;
							}
							list7.Add(item);
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token7 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							List<global::Corgi.PatternType> list8 = list6;
							int value = source.ReadInt32();
							// Applies the same 0 to 8 mapping to each varint in the packed block.
							switch (value)
							{
							case 0:
								item = global::Corgi.PatternType.None;
								break;
							case 1:
								item = global::Corgi.PatternType.Self;
								break;
							case 2:
								item = global::Corgi.PatternType.Aggro;
								break;
							case 3:
								item = global::Corgi.PatternType.Random;
								break;
							case 4:
								item = global::Corgi.PatternType.RandomButAggro;
								break;
							case 5:
								item = global::Corgi.PatternType.LowestHP;
								break;
							case 6:
								item = global::Corgi.PatternType.LowestAggro;
								break;
							case 7:
								item = global::Corgi.PatternType.TargetLink;
								break;
							case 8:
								item = global::Corgi.PatternType.LinkedAggro;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PatternType), value);
								break;
							}
							list8.Add(item);
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token7, source);
					}
					// activeSkillTargetPattern gets a new list only when it was null before this
					// field was read.
					collection5 = ((collection5 == list6) ? null : list6);
					if (collection5 != null)
					{
						instance.activeSkillTargetPattern = collection5;
					}
					continue;
				}
				case 7:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo6 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo6, source);
						instance = specUnitPatternPhaseInfo6;
					}
					List<global::Corgi.PatternConType> list9 = instance.activeSkillCondition;
					List<global::Corgi.PatternConType> collection = list9;
					if (list9 == null)
					{
						list9 = new List<global::Corgi.PatternConType>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							List<global::Corgi.PatternConType> list10 = list9;
							int value = source.ReadInt32();
							// Wire numbers 0 to 3 map to None, LiveAlone, HpLow and LiveLink; any
							// other number goes to ThrowEnumException.
							switch (value)
							{
							case 0:
								item2 = global::Corgi.PatternConType.None;
								break;
							case 1:
								item2 = global::Corgi.PatternConType.LiveAlone;
								break;
							case 2:
								item2 = global::Corgi.PatternConType.HpLow;
								break;
							case 3:
								item2 = global::Corgi.PatternConType.LiveLink;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PatternConType), value);
								break;
							}
							list10.Add(item2);
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							List<global::Corgi.PatternConType> list11 = list9;
							int value = source.ReadInt32();
							switch (value)
							{
							case 0:
								item2 = global::Corgi.PatternConType.None;
								break;
							case 1:
								item2 = global::Corgi.PatternConType.LiveAlone;
								break;
							case 2:
								item2 = global::Corgi.PatternConType.HpLow;
								break;
							case 3:
								item2 = global::Corgi.PatternConType.LiveLink;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.PatternConType), value);
								break;
							}
							list11.Add(item2);
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
					collection = ((collection == list9) ? null : list9);
					if (collection != null)
					{
						instance.activeSkillCondition = collection;
					}
					continue;
				}
				case 8:
				{
					if (instance == null)
					{
						global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo7 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
						global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo7, source);
						instance = specUnitPatternPhaseInfo7;
					}
					List<int> list = instance.activeSkillFirstTurn;
					List<int> collection2 = list;
					if (list == null)
					{
						list = new List<int>();
					}
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						num2 = source.FieldNumber;
						do
						{
							list.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
					}
					collection2 = ((collection2 == list) ? null : list);
					if (collection2 != null)
					{
						instance.activeSkillFirstTurn = collection2;
					}
					continue;
				}
				}
				// Field 1 and any number above 8 land here. The object is created first so that
				// the result is non-null, and then the value is discarded.
				if (instance == null)
				{
					global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo8 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
					global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo8, source);
					instance = specUnitPatternPhaseInfo8;
				}
				source.SkipField();
			}
			// Reached with instance null only when the message held no fields at all and no object
			// was passed in.
			if (instance == null)
			{
				global::Corgi.Spec.SpecUnitPatternPhaseInfo specUnitPatternPhaseInfo9 = new global::Corgi.Spec.SpecUnitPatternPhaseInfo();
				global::ProtoBuf.ProtoReader.NoteObject(specUnitPatternPhaseInfo9, source);
				instance = specUnitPatternPhaseInfo9;
			}
			return instance;
		}
}

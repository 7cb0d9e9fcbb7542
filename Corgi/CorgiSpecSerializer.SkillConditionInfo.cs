/*
 * Reads two spec record types from protobuf-net wire data and writes one of them back, field
 * number by field number. Each Read loops over field headers until the message ends. On the first
 * field it meets, it creates the target object if the caller passed null and registers it with the
 * reader through NoteObject; it then fills that object in place. Enum members are matched to
 * explicit wire integers in both directions, and numbers outside each switch throw instead of
 * being stored. Write and Read for SpecSkillConditionInfo use the same numbers, fields 2 to 8, so
 * a change to one must be made in the other.
 */
using System;
using ProtoBuf.Meta;
public sealed partial class CorgiSpecSerializer : TypeModel
{
	/// <summary>
	/// Fills obj, or a new instance when obj is null, from the current message and returns it.
	/// Field 2 sets tier, field 3 adds to the enableChar list, and any other field is skipped. The
	/// result is never null.
	/// </summary>
	private static Corgi.Spec.SpecShopTokenTierTextInfo Read(Corgi.Spec.SpecShopTokenTierTextInfo obj, global::ProtoBuf.ProtoReader source)
	{
		// Declared outside the loop because both element readers share it; each path either
		// assigns it or throws before the value is added to the list.
		global::Corgi.CharacterType character = default(global::Corgi.CharacterType);
		int value;
		int fieldHeader;
		// ReadFieldHeader returns 0 at the end of the current message, which ends the loop; the
		// header's value is the field number.
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			switch (fieldHeader)
			{
			case 2:
				// Every case repeats this lazy creation so that obj exists before its first field
				// is stored, whatever field comes first.
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecShopTokenTierTextInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				// A repeated field 2 overwrites the earlier value, so the last tier in the data
				// wins.
				obj.tier = source.ReadInt32();
				break;
			case 3:
				{
					if (obj == null)
					{
						var created = new Corgi.Spec.SpecShopTokenTierTextInfo();
						global::ProtoBuf.ProtoReader.NoteObject(created, source);
						obj = created;
					}
					// The existing list is kept and added to, so elements build up across repeated
					// field 3 occurrences and across reads into an object that already has
					// entries.
					System.Collections.Generic.List<global::Corgi.CharacterType> original = obj.enableChar;
					System.Collections.Generic.List<global::Corgi.CharacterType> list = original;
					if (list == null)
					{
						list = new System.Collections.Generic.List<global::Corgi.CharacterType>();
					}
					// A String wire type means a packed block: one length-prefixed run of varints.
					// Any other wire type means this header carries a single element.
					if (source.WireType == global::ProtoBuf.WireType.String)
					{
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// HasSubValue stays true while bytes remain inside the packed block, so an
						// empty block adds nothing.
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							value = source.ReadInt32();
							switch (value)
							{
							case 0:
								character = global::Corgi.CharacterType.None;
								break;
							case 1:
								character = global::Corgi.CharacterType.Guardian;
								break;
							case 2:
								character = global::Corgi.CharacterType.Assassin;
								break;
							case 3:
								character = global::Corgi.CharacterType.Wizard;
								break;
							case 4:
								character = global::Corgi.CharacterType.Cleric;
								break;
							case 5:
								character = global::Corgi.CharacterType.Ranger;
								break;
							case 6:
								character = global::Corgi.CharacterType.Druid;
								break;
							case 7:
								character = global::Corgi.CharacterType.Paladin;
								break;
							case 8:
								character = global::Corgi.CharacterType.Berserker;
								break;
							case 9:
								character = global::Corgi.CharacterType.Reaver;
								break;
							case 10:
								character = global::Corgi.CharacterType.Warlock;
								break;
							case 11:
								character = global::Corgi.CharacterType.Illusionist;
								break;
							case 12:
								character = global::Corgi.CharacterType.Mystic;
								break;
							case 13:
								character = global::Corgi.CharacterType.Brigand;
								break;
							case 14:
								character = global::Corgi.CharacterType.Bard;
								break;
							case 15:
								character = global::Corgi.CharacterType.Defiler;
								break;
							case 16:
								character = global::Corgi.CharacterType.Monk;
								break;
							// Wire value 99 maps to All, so the count sentinel is
							// accepted as a stored value; values 17 to 98 and anything above 99 or
							// negative are rejected.
							case 99:
								character = global::Corgi.CharacterType.All;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.CharacterType), value);
								break;
							}
							// Elements are added in wire order and duplicates are kept; an unknown
							// number throws before it reaches this line.
							list.Add(character);
						}
						// Closes the packed block with the token from StartSubItem so that reading
						// resumes after the block's length.
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
					}
					else
					{
						// The field number is saved so that TryReadFieldHeader takes the next
						// header only if it repeats field 3. For the headers 3, 3, 2, this branch
						// reads two elements and leaves header 2 for the outer loop.
						int fieldNumber = source.FieldNumber;
						// A do-while is used because the outer loop has already consumed the first
						// element's header.
						do
						{
							// This is the same number-to-member mapping as in the packed branch,
							// including the 99 case.
							value = source.ReadInt32();
							switch (value)
							{
							case 0:
								character = global::Corgi.CharacterType.None;
								break;
							case 1:
								character = global::Corgi.CharacterType.Guardian;
								break;
							case 2:
								character = global::Corgi.CharacterType.Assassin;
								break;
							case 3:
								character = global::Corgi.CharacterType.Wizard;
								break;
							case 4:
								character = global::Corgi.CharacterType.Cleric;
								break;
							case 5:
								character = global::Corgi.CharacterType.Ranger;
								break;
							case 6:
								character = global::Corgi.CharacterType.Druid;
								break;
							case 7:
								character = global::Corgi.CharacterType.Paladin;
								break;
							case 8:
								character = global::Corgi.CharacterType.Berserker;
								break;
							case 9:
								character = global::Corgi.CharacterType.Reaver;
								break;
							case 10:
								character = global::Corgi.CharacterType.Warlock;
								break;
							case 11:
								character = global::Corgi.CharacterType.Illusionist;
								break;
							case 12:
								character = global::Corgi.CharacterType.Mystic;
								break;
							case 13:
								character = global::Corgi.CharacterType.Brigand;
								break;
							case 14:
								character = global::Corgi.CharacterType.Bard;
								break;
							case 15:
								character = global::Corgi.CharacterType.Defiler;
								break;
							case 16:
								character = global::Corgi.CharacterType.Monk;
								break;
							case 99:
								character = global::Corgi.CharacterType.All;
								break;
							default:
								source.ThrowEnumException(typeof(global::Corgi.CharacterType), value);
								break;
							}
							list.Add(character);
						}
						while (source.TryReadFieldHeader(fieldNumber));
					}
					// Only a list created here, because enableChar was null, needs to be stored.
					// For example, a null enableChar and the packed values 1 and 3 give a new list
					// of Guardian and Wizard, which is assigned. An existing list was changed in
					// place and is left as it is.
					original = ReferenceEquals(original, list) ? null : list;
					if (original != null)
					{
						obj.enableChar = original;
					}
				}
				break;
			// Unknown field numbers are created for and then skipped, so data with extra fields
			// still loads.
			default:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecShopTokenTierTextInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				source.SkipField();
				break;
			}
		}
		// A message with no fields still produces an instance, which keeps the non-null return.
		if (obj == null)
		{
			var created = new Corgi.Spec.SpecShopTokenTierTextInfo();
			global::ProtoBuf.ProtoReader.NoteObject(created, source);
			obj = created;
		}
		// The caller gets the same reference it passed when obj was non-null.
		return obj;
	}
	/// <summary>
	/// Writes a SpecSkillConditionInfo. Default values are omitted: null strings, CurHP (0),
	/// Self (0) and zero floats produce no field, and Read leaves such fields at their defaults.
	/// </summary>
	private static void Write(Corgi.Spec.SpecSkillConditionInfo obj, global::ProtoBuf.ProtoWriter dest)
	{
		// The exact type must match, so a subclass is rejected rather than written with only these
		// fields.
		if (((object)obj).GetType() != typeof(Corgi.Spec.SpecSkillConditionInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Corgi.Spec.SpecSkillConditionInfo), ((object)obj).GetType());
		}
		// Fields are written in ascending number order, 2 to 8, the same order Read handles them.
		if (obj.name != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(obj.name, dest);
		}
		// CurHP is wire value 0, the default, so it is never written; the matching case
		// inside the switch is never reached.
		if (obj.skillConditionType != global::Corgi.SkillConditionType.CurHP)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			// Each member is written by its explicit wire number, so changing the numeric values
			// of the C# enum does not change the bytes produced.
			switch (obj.skillConditionType)
			{
			case global::Corgi.SkillConditionType.CurHP:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case global::Corgi.SkillConditionType.PerDamagedHP:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case global::Corgi.SkillConditionType.Aggro:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case global::Corgi.SkillConditionType.Initiative:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case global::Corgi.SkillConditionType.Target:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			case global::Corgi.SkillConditionType.Attacker:
				global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
				break;
			case global::Corgi.SkillConditionType.Immune:
				global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
				break;
			case global::Corgi.SkillConditionType.ContinuousGroupType:
				global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
				break;
			case global::Corgi.SkillConditionType.PerContinuousGroupType:
				global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
				break;
			case global::Corgi.SkillConditionType.Debuff:
				global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
				break;
			case global::Corgi.SkillConditionType.PerDebuff:
				global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
				break;
			case global::Corgi.SkillConditionType.CriticalChance:
				global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
				break;
			case global::Corgi.SkillConditionType.CurPower:
				global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
				break;
			case global::Corgi.SkillConditionType.Mez:
				global::ProtoBuf.ProtoWriter.WriteInt32(13, dest);
				break;
			case global::Corgi.SkillConditionType.NoMez:
				global::ProtoBuf.ProtoWriter.WriteInt32(14, dest);
				break;
			case global::Corgi.SkillConditionType.ActiveSkillComp:
				global::ProtoBuf.ProtoWriter.WriteInt32(15, dest);
				break;
			case global::Corgi.SkillConditionType.CheckSkillOutput:
				global::ProtoBuf.ProtoWriter.WriteInt32(16, dest);
				break;
			case global::Corgi.SkillConditionType.SkillType:
				global::ProtoBuf.ProtoWriter.WriteInt32(17, dest);
				break;
			case global::Corgi.SkillConditionType.Damage:
				global::ProtoBuf.ProtoWriter.WriteInt32(18, dest);
				break;
			case global::Corgi.SkillConditionType.SkillActor:
				global::ProtoBuf.ProtoWriter.WriteInt32(19, dest);
				break;
			case global::Corgi.SkillConditionType.SkillActionType:
				global::ProtoBuf.ProtoWriter.WriteInt32(20, dest);
				break;
			case global::Corgi.SkillConditionType.CheckEnemyAlive:
				global::ProtoBuf.ProtoWriter.WriteInt32(21, dest);
				break;
			case global::Corgi.SkillConditionType.SkillCode:
				global::ProtoBuf.ProtoWriter.WriteInt32(22, dest);
				break;
			case global::Corgi.SkillConditionType.TargetFriend:
				global::ProtoBuf.ProtoWriter.WriteInt32(23, dest);
				break;
			case global::Corgi.SkillConditionType.TargetRelationType:
				global::ProtoBuf.ProtoWriter.WriteInt32(24, dest);
				break;
			case global::Corgi.SkillConditionType.BaseSkillCode:
				global::ProtoBuf.ProtoWriter.WriteInt32(25, dest);
				break;
			default:
				// Reached only by a value that has no case here, such as an undefined integer cast
				// to the enum.
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.skillConditionType);
				break;
			}
		}
		// Self is wire value 0 and is skipped like other defaults.
		if (obj.criteriaType != global::Corgi.CriteriaType.Self)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			// CriteriaType uses wire numbers 0 to 4, which matches Read's field 4 switch.
			switch (obj.criteriaType)
			{
			case global::Corgi.CriteriaType.Self:
				global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
				break;
			case global::Corgi.CriteriaType.Caster:
				global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
				break;
			case global::Corgi.CriteriaType.Target:
				global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
				break;
			case global::Corgi.CriteriaType.Attacker:
				global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
				break;
			case global::Corgi.CriteriaType.AggroTarget:
				global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.criteriaType);
				break;
			}
		}
		// A non-null but empty param0 is still written as a zero-length string.
		if (obj.param0 != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(obj.param0, dest);
		}
		// Floats are written as 4-byte Fixed32 values. NaN compares unequal to 0f and is written,
		// while -0f equals 0f and is omitted, so it reads back as positive zero.
		if (obj.param1 != 0f)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(obj.param1, dest);
		}
		if (obj.param2 != 0f)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(obj.param2, dest);
		}
		// Returning here when param3 is null has the same effect as wrapping the last field in an
		// if.
		if (obj.param3 == null)
		{
			return;
		}
		global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
		global::ProtoBuf.ProtoWriter.WriteString(obj.param3, dest);
	}
	/// <summary>
	/// Mirrors Write: it fills obj, or a new instance when obj is null, from fields 2 to 8 and
	/// skips any other field. It returns a non-null object.
	/// </summary>
	private static Corgi.Spec.SpecSkillConditionInfo Read(Corgi.Spec.SpecSkillConditionInfo obj, global::ProtoBuf.ProtoReader source)
	{
		// These locals hold the mapped enum before it is assigned; every path sets them or throws
		// first.
		global::Corgi.SkillConditionType conditionType = default(global::Corgi.SkillConditionType);
		global::Corgi.CriteriaType criteriaType = default(global::Corgi.CriteriaType);
		string text;
		int value;
		int fieldHeader;
		while ((fieldHeader = source.ReadFieldHeader()) > 0)
		{
			switch (fieldHeader)
			{
			case 2:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				// A null string result leaves the existing name as it is, so the field is not
				// cleared.
				text = source.ReadString();
				if (text != null)
				{
					obj.name = text;
				}
				break;
			case 3:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				value = source.ReadInt32();
				// Wire numbers 0 to 25 map to members, and anything else throws; this is the
				// reverse of the Write switch.
				switch (value)
				{
				case 0:
					conditionType = global::Corgi.SkillConditionType.CurHP;
					break;
				case 1:
					conditionType = global::Corgi.SkillConditionType.PerDamagedHP;
					break;
				case 2:
					conditionType = global::Corgi.SkillConditionType.Aggro;
					break;
				case 3:
					conditionType = global::Corgi.SkillConditionType.Initiative;
					break;
				case 4:
					conditionType = global::Corgi.SkillConditionType.Target;
					break;
				case 5:
					conditionType = global::Corgi.SkillConditionType.Attacker;
					break;
				case 6:
					conditionType = global::Corgi.SkillConditionType.Immune;
					break;
				case 7:
					conditionType = global::Corgi.SkillConditionType.ContinuousGroupType;
					break;
				case 8:
					conditionType = global::Corgi.SkillConditionType.PerContinuousGroupType;
					break;
				case 9:
					conditionType = global::Corgi.SkillConditionType.Debuff;
					break;
				case 10:
					conditionType = global::Corgi.SkillConditionType.PerDebuff;
					break;
				case 11:
					conditionType = global::Corgi.SkillConditionType.CriticalChance;
					break;
				case 12:
					conditionType = global::Corgi.SkillConditionType.CurPower;
					break;
				case 13:
					conditionType = global::Corgi.SkillConditionType.Mez;
					break;
				case 14:
					conditionType = global::Corgi.SkillConditionType.NoMez;
					break;
				case 15:
					conditionType = global::Corgi.SkillConditionType.ActiveSkillComp;
					break;
				case 16:
					conditionType = global::Corgi.SkillConditionType.CheckSkillOutput;
					break;
				case 17:
					conditionType = global::Corgi.SkillConditionType.SkillType;
					break;
				case 18:
					conditionType = global::Corgi.SkillConditionType.Damage;
					break;
				case 19:
					conditionType = global::Corgi.SkillConditionType.SkillActor;
					break;
				case 20:
					conditionType = global::Corgi.SkillConditionType.SkillActionType;
					break;
				case 21:
					conditionType = global::Corgi.SkillConditionType.CheckEnemyAlive;
					break;
				case 22:
					conditionType = global::Corgi.SkillConditionType.SkillCode;
					break;
				case 23:
					conditionType = global::Corgi.SkillConditionType.TargetFriend;
					break;
				case 24:
					conditionType = global::Corgi.SkillConditionType.TargetRelationType;
					break;
				case 25:
					conditionType = global::Corgi.SkillConditionType.BaseSkillCode;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.SkillConditionType), value);
					break;
				}
				// If field 3 appears more than once, the last value wins.
				obj.skillConditionType = conditionType;
				break;
			case 4:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				// Negative or too-large numbers reach the default case and throw.
				value = source.ReadInt32();
				switch (value)
				{
				case 0:
					criteriaType = global::Corgi.CriteriaType.Self;
					break;
				case 1:
					criteriaType = global::Corgi.CriteriaType.Caster;
					break;
				case 2:
					criteriaType = global::Corgi.CriteriaType.Target;
					break;
				case 3:
					criteriaType = global::Corgi.CriteriaType.Attacker;
					break;
				case 4:
					criteriaType = global::Corgi.CriteriaType.AggroTarget;
					break;
				default:
					source.ThrowEnumException(typeof(global::Corgi.CriteriaType), value);
					break;
				}
				obj.criteriaType = criteriaType;
				break;
			case 5:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.param0 = text;
				}
				break;
			case 6:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				// ReadSingle reads the 4-byte Fixed32 value. If field 6 is missing, param1 keeps
				// its current value, which is 0 on a new object.
				obj.param1 = source.ReadSingle();
				break;
			case 7:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				obj.param2 = source.ReadSingle();
				break;
			case 8:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				text = source.ReadString();
				if (text != null)
				{
					obj.param3 = text;
				}
				break;
			// Skips field 1, field numbers above 8, and anything else not listed.
			default:
				if (obj == null)
				{
					var created = new Corgi.Spec.SpecSkillConditionInfo();
					global::ProtoBuf.ProtoReader.NoteObject(created, source);
					obj = created;
				}
				source.SkipField();
				break;
			}
		}
		// An empty message still returns a new object.
		if (obj == null)
		{
			var created = new Corgi.Spec.SpecSkillConditionInfo();
			global::ProtoBuf.ProtoReader.NoteObject(created, source);
			obj = created;
		}
		return obj;
	}
}
